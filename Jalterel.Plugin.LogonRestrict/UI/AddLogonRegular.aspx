<%@ Page Language="C#" AutoEventWireup="true" Inherits="Jalterel.Plugin.LogonRestrict.UI.AddLogonRegular" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>增加登录规则</title></head>
<body>
<form id="form1" runat="server">
    <jc:MessagePanel ID="Messages" runat="server" />
    <p>规则名称：<asp:TextBox ID="TitleTextBox" runat="server" /></p>
    <div>规则类型：<asp:DropDownList ID="RegularTypeDropDownList" runat="server" AutoPostBack="true" OnSelectedIndexChanged="RegularTypeDropDownListChanged">
        <asp:ListItem Value="day">每天</asp:ListItem>
        <asp:ListItem Value="week">每周</asp:ListItem>
        <asp:ListItem Value="month">每月</asp:ListItem>
        <asp:ListItem Value="someday">特定日期</asp:ListItem>
        <asp:ListItem Value="daymonth">每年某日</asp:ListItem>
    </asp:DropDownList>
    <asp:DropDownList ID="WeekDropDownList" runat="server" Visible="false">
        <asp:ListItem Value="1">星期一</asp:ListItem>
        <asp:ListItem Value="2">星期二</asp:ListItem>
        <asp:ListItem Value="3">星期三</asp:ListItem>
        <asp:ListItem Value="4">星期四</asp:ListItem>
        <asp:ListItem Value="5">星期五</asp:ListItem>
        <asp:ListItem Value="6">星期六</asp:ListItem>
        <asp:ListItem Value="7">星期日</asp:ListItem>
    </asp:DropDownList>
    <asp:DropDownList ID="MonthDropDownList" runat="server" Visible="false">
        <asp:ListItem>1</asp:ListItem><asp:ListItem>2</asp:ListItem><asp:ListItem>3</asp:ListItem><asp:ListItem>4</asp:ListItem><asp:ListItem>5</asp:ListItem>
        <asp:ListItem>6</asp:ListItem><asp:ListItem>7</asp:ListItem><asp:ListItem>8</asp:ListItem><asp:ListItem>9</asp:ListItem><asp:ListItem>10</asp:ListItem>
        <asp:ListItem>11</asp:ListItem><asp:ListItem>12</asp:ListItem><asp:ListItem>13</asp:ListItem><asp:ListItem>14</asp:ListItem><asp:ListItem>15</asp:ListItem>
        <asp:ListItem>16</asp:ListItem><asp:ListItem>17</asp:ListItem><asp:ListItem>18</asp:ListItem><asp:ListItem>19</asp:ListItem><asp:ListItem>20</asp:ListItem>
        <asp:ListItem>21</asp:ListItem><asp:ListItem>22</asp:ListItem><asp:ListItem>23</asp:ListItem><asp:ListItem>24</asp:ListItem><asp:ListItem>25</asp:ListItem>
        <asp:ListItem>26</asp:ListItem><asp:ListItem>27</asp:ListItem><asp:ListItem>28</asp:ListItem><asp:ListItem>29</asp:ListItem><asp:ListItem>30</asp:ListItem>
        <asp:ListItem>31</asp:ListItem>
    </asp:DropDownList>
    <asp:Calendar ID="Calendar" runat="server" Visible="false" />
    <asp:Calendar ID="CalendarDayMonth" runat="server" Visible="false" />
    </div>
    <p><asp:RadioButton ID="IsForbidden" runat="server" GroupName="Forbidden" Text="禁止登录" Checked="true" />
       <asp:RadioButton ID="IsForbidden2" runat="server" GroupName="Forbidden" Text="允许登录" /></p>
    <p>时间：<asp:TextBox ID="FromTimeTextBox" runat="server" /> - <asp:TextBox ID="ToTimeTextBox" runat="server" /> (如 08:00)</p>
    <asp:Button ID="Button1" runat="server" Text="保存" OnClick="Button1_Click" />
</form>
</body>
</html>
