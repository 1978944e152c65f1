/*
 * Code-behind for the plugin settings page, which shows and saves four yes/no options held in the
 * plugin's XML file through LogonRestrictConfigHelper. Each option is a pair of radio buttons: the
 * first means "true" and the second "false". The first load reads each key into its pair;
 * submit_Click writes each key back from the first button's state.
 */
namespace Jalterel.Plugin.LogonRestrict.UI
{
    using System;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using Jalterel.Plugin.LogonRestrict.Utils;

    using Jalterel.CMS.Controls;

    public class SetConfig : System.Web.UI.Page
    {
        protected MessagePanel Messages;
        protected RadioButton IsDenyAll;
        protected RadioButton IsDenyAll2;
        protected RadioButton IsAllowAll;
        protected RadioButton IsAllowAll2;
        protected RadioButton IsEnabled;
        protected RadioButton IsEnabled2;
        protected RadioButton IsForbidden;
        protected RadioButton IsForbidden2;
        protected Button submit;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Only on first load, so a postback keeps the user's selection instead of reloading it
            // from the file.
            if (!IsPostBack)
            {
                //登录设置
                if (LogonRestrictConfigHelper.GetLogonRestrictConfig("IsDenyAll") == "true")
                {
                    // Only the exact text "true" selects the first button; "false", a missing key
                    // (read as "false") and "" from a failed read all select the second.
                    IsDenyAll.Checked = true;
                }
                else
                {
                    IsDenyAll2.Checked = true;
                }

                ////后台操作禁止
                if (LogonRestrictConfigHelper.GetLogonRestrictConfig("IsForbiddenRegular") == "true")
                {
                    IsForbidden.Checked = true;
                }
                else
                {
                    IsForbidden2.Checked = true;
                }

                ////验证设置
                if (LogonRestrictConfigHelper.GetLogonRestrictConfig("IsEnabled") == "true")
                {
                    IsEnabled.Checked = true;
                }
                else
                {
                    IsEnabled2.Checked = true;
                }

                ////详细设置
                if (LogonRestrictConfigHelper.GetLogonRestrictConfig("IsAllowAll") == "true")
                {
                    IsAllowAll.Checked = true;
                }
                else
                {
                    IsAllowAll2.Checked = true;
                }
            }
        }
        protected void submit_Click(object sender, EventArgs e)
        {            
            // Each ResetLogonRestrictConfig call loads and saves the file on its own, so this
            // makes four writes; if one throws, keys written before it stay changed and the
            // success message is skipped.
            if (IsDenyAll.Checked == true)
            {
                LogonRestrictConfigHelper.ResetLogonRestrictConfig("IsDenyAll", "true");
            }
            else
            {
                LogonRestrictConfigHelper.ResetLogonRestrictConfig("IsDenyAll", "false");
            }

            if (IsForbidden.Checked == true)
            {
                LogonRestrictConfigHelper.ResetLogonRestrictConfig("IsForbiddenRegular", "true");
            }
            else
            {
                LogonRestrictConfigHelper.ResetLogonRestrictConfig("IsForbiddenRegular", "false");
            }

            if (IsEnabled.Checked == true)
            {
                LogonRestrictConfigHelper.ResetLogonRestrictConfig("IsEnabled", "true");
            }
            else
            {
                LogonRestrictConfigHelper.ResetLogonRestrictConfig("IsEnabled", "false");
            }

            if (IsAllowAll.Checked == true)
            {
                LogonRestrictConfigHelper.ResetLogonRestrictConfig("IsAllowAll", "true");
            }
            else
            {
                LogonRestrictConfigHelper.ResetLogonRestrictConfig("IsAllowAll", "false");
            }
            
            // Reached only if all four writes completed without an exception.
            Messages.ShowMessage("设置成功！");  //提示成功

        }
    }
}
