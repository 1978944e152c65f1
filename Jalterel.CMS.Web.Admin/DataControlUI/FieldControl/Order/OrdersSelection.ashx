<%@ WebHandler Language="C#" Class="Jalterel.CMS.Web.Admin.DataControlUI.FieldControl.Order.OrdersSelection" %>
