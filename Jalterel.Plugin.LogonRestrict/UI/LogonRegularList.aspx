<%@ Page Language="C#" AutoEventWireup="true" Inherits="Jalterel.Plugin.LogonRestrict.UI.LogonRegularList" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>登录规则</title></head>
<body>
<form id="form1" runat="server">
    <h2><asp:Label ID="NameLabel" runat="server" Text="规则管理" /></h2>
    <p><asp:Label ID="SummaryLabel" runat="server" Text="登录限制规则与角色的关联" /></p>
    <p><asp:Label ID="FullPathLabel" runat="server" /></p>
    <p><asp:HyperLink ID="RefreshHyperLink" runat="server" Text="刷新" /> | <asp:HyperLink ID="NewLogonRegularHyperLink" runat="server" Text="新建规则" /></p>
    <jc:MessagePanel ID="Messages" runat="server" />
    <p>规则ID：<asp:TextBox ID="IDTextBox" runat="server" />
       <asp:Button ID="deleteRoleLogonRegularButton" runat="server" Text="删除规则的角色关联" OnClick="deleteRoleLogonRegularButtonClick" /></p>
</form>
</body>
</html>
