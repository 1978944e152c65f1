<%@ Page Language="C#" %>
<%-- Stand-in for the host CMS's sign-in page (not part of this project): checks the name and
     password, then asks the logon-restriction plug-in whether the sign-in is denied. --%>
<%@ Import Namespace="Jalterel.CMS" %>
<%@ Import Namespace="Jalterel.CMS.Accounts" %>
<%@ Import Namespace="Jalterel.Framework" %>
<%@ Import Namespace="Jalterel.Framework.Config" %>
<%@ Import Namespace="Jalterel.Plugin.LogonRestrict.Utils" %>
<script runat="server">
    void SignIn(object sender, EventArgs e)
    {
        var config = SiteConfigs.GetConfig();
        Account account = AccountFactory.CreateInstance().GetAccountByLoginName(UserName.Text);
        bool valid = string.Compare(UserName.Text, config.AdministratorName, true) == 0
            ? Password.Text == config.AdministratorKey
            : account != null && account.Password == Password.Text;
        if (!valid)
        {
            Message.Text = "用户名或密码错误";
        }
        else if (HelperFactory.Instance.GetHelper<LogonRegularHelper>().IsDenySignin(UserName.Text))
        {
            Response.Redirect("/Plugins/LogonRestrict/UI/DenyLogon.aspx");
        }
        else
        {
            FormsAuthentication.RedirectFromLoginPage(UserName.Text, false);
        }
    }
</script>
<!DOCTYPE html>
<html>
<head><title>登录</title></head>
<body>
<form id="form1" runat="server">
    <asp:Label ID="Message" runat="server" />
    <p>用户名：<asp:TextBox ID="UserName" runat="server" /></p>
    <p>密码：<asp:TextBox ID="Password" runat="server" TextMode="Password" /></p>
    <asp:Button ID="SignInButton" runat="server" Text="登录" OnClick="SignIn" />
</form>
</body>
</html>
