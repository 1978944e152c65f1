<%@ Page Language="C#" AutoEventWireup="true" Inherits="Jalterel.Plugin.LogonRestrict.UI.DenyLogon" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>禁止登录</title></head>
<body>
<form id="form1" runat="server">
    <p>禁止登录：按照登录限制规则，您现在不能登录。</p>
</form>
</body>
</html>
