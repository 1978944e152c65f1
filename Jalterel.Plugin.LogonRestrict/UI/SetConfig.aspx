<%@ Page Language="C#" AutoEventWireup="true" Inherits="Jalterel.Plugin.LogonRestrict.UI.SetConfig" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>登录限制设置</title></head>
<body>
<form id="form1" runat="server">
    <jc:MessagePanel ID="Messages" runat="server" />
    <p>禁止所有用户登录：<asp:RadioButton ID="IsDenyAll" runat="server" GroupName="DenyAll" Text="是" />
       <asp:RadioButton ID="IsDenyAll2" runat="server" GroupName="DenyAll" Text="否" /></p>
    <p>允许所有用户登录：<asp:RadioButton ID="IsAllowAll" runat="server" GroupName="AllowAll" Text="是" />
       <asp:RadioButton ID="IsAllowAll2" runat="server" GroupName="AllowAll" Text="否" /></p>
    <p>启用登录规则：<asp:RadioButton ID="IsEnabled" runat="server" GroupName="Enabled" Text="是" />
       <asp:RadioButton ID="IsEnabled2" runat="server" GroupName="Enabled" Text="否" /></p>
    <p>规则方式：<asp:RadioButton ID="IsForbidden" runat="server" GroupName="Forbidden" Text="按禁止规则拒登" />
       <asp:RadioButton ID="IsForbidden2" runat="server" GroupName="Forbidden" Text="按允许规则放行" /></p>
    <asp:Button ID="submit" runat="server" Text="提交" OnClick="submit_Click" />
</form>
</body>
</html>
