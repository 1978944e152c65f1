<%@ Page Language="C#" %>
<%-- Stand-in for the host CMS's front page (not part of this project). --%>
<%@ Import Namespace="Jalterel.Plugin.SetSpecialCSSPlugin.Utils" %>
<script runat="server">
    void Page_Load(object sender, EventArgs e)
    {
        SetSpecialCSSPluginHelper.SetSpecialCss(Page.Header);
    }
</script>
<!DOCTYPE html>
<html>
<head runat="server"><title>首页</title></head>
<body><p>首页</p></body>
</html>
