/*
 * Code-behind for the login rule list page, scoped to a department taken from the "id" request
 * value. Initialize points the refresh and new-rule links at that department and builds a
 * breadcrumb that walks the department's parent chain. The page also exposes request-derived
 * state, keyword and page number, and can build user-type filter links with account counts. Its
 * delete button removes the role-to-rule links for the rule ID typed into IDTextBox.
 */
namespace Jalterel.Plugin.LogonRestrict.UI
{
    using System;
    using System.Linq;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using Jalterel.CMS;
    using Jalterel.CMS.Accounts;
    using Jalterel.CMS.Common;
    using Jalterel.CMS.Common.Enum;
    using Jalterel.CMS.Config;
    using Jalterel.Framework;
    using Jalterel.Plugin.LogonRestrict.Utils;
    using Jalterel.Framework.Config;

    public class LogonRegularList : Jalterel.CMS.BasePage
    {
        //规则列表

        protected TextBox IDTextBox;
        protected Button deleteRoleLogonRegularButton;
        protected Image LogoImage;
        protected Label NameLabel;
        protected Label SummaryLabel;
        protected Label FullPathLabel;
        protected HyperLink NewLogonRegularHyperLink;
        protected HyperLink RefreshHyperLink;

        private string departmentID;
        /// <summary>
        /// 当前选中部门的ID
        /// </summary>
        /// <value>The department ID.</value>
        private string DepartmentID
        {
            get
            {
                // The HttpRequest indexer searches query string, form, cookies and server
                // variables; with no "id" anywhere the empty GUID stands for no department.
                return Request["id"] ?? We7Helper.EmptyGUID;
            }
            set
            {
                departmentID = value;
            }
        }

        private string siteID;
        public string SiteID
        {
            get
            {
                // Caches the site ID; when site groups are off the cached value is the empty
                // string, which counts as unset, so the config is read again on each access.
                if (string.IsNullOrEmpty(siteID))
                {
                    siteID = SiteConfigs.GetConfig().SiteGroupEnabled ? SiteConfigs.GetConfig().SiteID : string.Empty;
                }
                return siteID;
            }
        }
        public OwnerRank CurrentState
        {
            get
            {
                OwnerRank state = OwnerRank.All;
                // Only a numeric "state" is used, and the int is cast without a range check, so
                // any number becomes an OwnerRank value; otherwise the result is All.
                if (Request["state"] != null)
                    if (We7Helper.IsNumber(Request["state"]))
                        state = (OwnerRank)int.Parse(Request["state"]);
                return state;
            }
        }
        private string Keyword
        {
            get
            {
                return Request["keyword"];
            }
        }
        public int PageNumber
        {
            get
            {
                // Convert.ToInt32 throws on a non-numeric "pg"; without the parameter the page
                // number stays 1.
                if (Request.QueryString["pg"] != null) _resultsPageNumber = System.Convert.ToInt32(Request.QueryString["pg"]);
                return _resultsPageNumber;
            }
        }
        private int _resultsPageNumber = 1;

        protected Jalterel.CMS.Controls.MessagePanel Messages;

        private RoleLogonRegularHelper roleLogonRegularHelper
        {
            get
            {
                return HelperFactory.GetHelper<RoleLogonRegularHelper>();
            }
        }

        protected override void Initialize()
        {
            // The new-rule link passes the department as "d", while the refresh link uses "id".
            RefreshHyperLink.NavigateUrl = string.Format("LogonRegularList.aspx?id={0}", DepartmentID);
            NewLogonRegularHyperLink.NavigateUrl = string.Format("/Plugins/LogonRestrict/UI/AddLogonRegular.aspx?d={0}", DepartmentID);

            

            FullPathLabel.Text = BuildPagePath();
        }

        /// <summary>
        /// Fills six placeholders in pairs: a class="current" marker for the selected state, then
        /// that state's account count; e.g. with CurrentState Normal, {2} gets the marker and {0}
        /// and {4} stay empty.
        /// </summary>
        private string BuildStateLinks()
        {
            string strStateLinks = @"<li> <a href='LogonRegularList.aspx?state=100'   {0} >全部用户<span class=""count"">({1})</span></a> |</li>
            <li><a href='LogonRegularList.aspx?state=1'  {2} >普通用户<span class=""count"">({3})</span></a> |</li>
            <li><a href='LogonRegularList.aspx?state=0'  {4}  >管理员用户<span class=""count"">({5})</span></a></li>
";

            string all = "", normal = "", admin = "";
            if (CurrentState == OwnerRank.All) all = "class=\"current\"";
            if (CurrentState == OwnerRank.Normal) normal = "class=\"current\"";
            if (CurrentState == OwnerRank.Admin) admin = "class=\"current\"";

            AccountQuery query = new AccountQuery();
            string siteID = SiteConfigs.GetConfig().SiteGroupEnabled ? SiteConfigs.GetConfig().SiteID : string.Empty;
            query.SiteID = siteID;
            // One query object is reused, changing only UserType between the three count calls, so
            // all counts share the same site filter.
            query.UserType = (int)OwnerRank.All;

            int allCount = AccountHelper.QueryAccountCountByQuery(query);

            query.UserType = (int)OwnerRank.Normal;
            int normalCount = AccountHelper.QueryAccountCountByQuery(query);
            query.UserType = (int)OwnerRank.Admin;
            int adminCount = AccountHelper.QueryAccountCountByQuery(query);

            strStateLinks = string.Format(strStateLinks, all, allCount, normal, normalCount, admin, adminCount);
            return strStateLinks;
        }
        private string BuildPagePath()
        {
            string path = "<a href='/admin/'>控制台</a> > <a >登录限制</a> >  <a href='LogonRegularList.aspx'>规则管理</a>  {0} ";
            return string.Format(path, DepartMappath(DepartmentID));
        }

        /// <summary>
        /// 创建部门路径导航
        /// </summary>
        /// <param name="departID"></param>
        /// <returns></returns>
        private string DepartMappath(string departID)
        {
            // Recursion goes parent-first until an empty ID, so for department B under A the
            // result is " > [A link] > [B link]", always starting with the separator.
            if (We7Helper.IsEmptyID(departID))
            {
                return "";
            }
            const string strDepart = "<a href='../Departments.aspx?id={0}'>部门 <b>{1}</b></a>";
            // Only Name, Description and ParentID are requested, while the link also reads ID.
            Department depart = AccountHelper.GetDepartment(departID, new string[] { "Name", "Description", "ParentID" });
            string haveDepart = string.Format(strDepart, depart.ID, depart.Name);
            return DepartMappath(depart.ParentID) + " > " + haveDepart;
        }

        protected void deleteRoleLogonRegularButtonClick(object sender, EventArgs e)
        {
            // Deletes every role-to-rule link for this rule ID through RoleLogonRegularHelper; the
            // LogonRegular record itself is not touched here and no message is shown.
            string regularID = We7Helper.FormatToGUID(IDTextBox.Text);

            roleLogonRegularHelper.DeleteRoleLogonRegular(regularID);

        }


    }
}
