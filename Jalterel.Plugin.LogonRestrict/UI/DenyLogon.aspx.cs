/*
 * Code-behind for the page shown when back-end login is denied; it declares only the form and does
 * nothing on load.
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

    public class DenyLogon : System.Web.UI.Page
    {
        //禁止登录后台

        

        protected HtmlForm form1;
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
