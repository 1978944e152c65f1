<%@ Page Language="C#" AutoEventWireup="true" Inherits="Jalterel.Plugin.SetSpecialCSSPlugin.UI.SpecialCSS" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>特殊样式设置</title></head>
<body>
<form id="form1" runat="server">
    <jc:MessagePanel ID="Messages" runat="server" />
    <p>启用特殊样式：<asp:RadioButton ID="IsUsedTrue" runat="server" GroupName="IsUsed" Text="启用" />
       <asp:RadioButton ID="IsUsedFalse" runat="server" GroupName="IsUsed" Text="关闭" /></p>
    <p><asp:TextBox ID="cssTextBox" runat="server" TextMode="MultiLine" Rows="20" Columns="80" /></p>
    <asp:Button ID="SaveButton" runat="server" Text="保存" OnClick="SaveButton_Click" />
</form>
</body>
</html>
