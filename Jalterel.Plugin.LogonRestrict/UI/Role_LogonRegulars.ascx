<%@ Control Language="C#" AutoEventWireup="true" Inherits="Jalterel.Plugin.LogonRestrict.UI.Role_LogonRegulars" %>
<style>#regularTree a.checked { font-weight: bold; } #regularTree a.checked:before { content: "✔ "; }</style>
<h3 id="tipTitle" runat="server">登录规则</h3>
<p id="tipValue" runat="server">点击规则选中或取消，然后保存。</p>
<jc:MessagePanel ID="Messages" runat="server" />
<ul id="regularTree"><%= RegularTreeHtml %></ul>
<asp:CheckBox ID="ApplyPermissionToSubChannelsCheckBox" runat="server" Visible="false" />
<asp:TextBox ID="AddsTextBox" runat="server" style="display:none" />
<asp:Button ID="SaveButton" runat="server" Text="保存" OnClick="SaveButton_Click" OnClientClick="collectRegulars();" />
<script>
    // A rule is an <a> whose <li> carries the rule's id; a click switches it between checked and unchecked.
    document.getElementById('regularTree').onclick = function (e) {
        var a = e.target.closest('a');
        if (a && a.parentNode.id) {
            a.className = a.className == 'checked' ? 'unchecked' : 'checked';
        }
        return false;
    };
    function collectRegulars() {
        var ids = [], checkedLinks = document.querySelectorAll('#regularTree a.checked');
        for (var i = 0; i < checkedLinks.length; i++) {
            if (checkedLinks[i].parentNode.id) ids.push(checkedLinks[i].parentNode.id);
        }
        document.getElementById('<%= AddsTextBox.ClientID %>').value = ids.join(';');
    }
</script>
