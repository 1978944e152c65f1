namespace Jalterel.Plugin.SetSpecialCSSPlugin.UI
{
    public partial class SpecialCSS
    {
        protected global::System.Web.UI.WebControls.Button SaveButton;

        protected global::Jalterel.CMS.Controls.MessagePanel Messages;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.RadioButton IsUsedTrue;

        protected global::System.Web.UI.WebControls.RadioButton IsUsedFalse;

        protected global::System.Web.UI.WebControls.TextBox cssTextBox;
    }
}
