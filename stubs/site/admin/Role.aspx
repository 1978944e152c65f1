<%@ Page Language="C#" %>
<%-- Stand-in for the host CMS's role page (not part of this project): holds the role's logon rules. --%>
<%@ Register TagPrefix="lr" TagName="RoleLogonRegulars" Src="~/Plugins/LogonRestrict/UI/Role_LogonRegulars.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>角色</title></head>
<body>
<form id="form1" runat="server">
    <lr:RoleLogonRegulars ID="LogonRegulars" runat="server" />
</form>
</body>
</html>
