/*
 * Renders a role's logon rules as nested HTML list markup and saves which rules that role is
 * linked to. On the first, non-postback load, Initialize calls BuildRegularTreeString, which reads
 * the role's rule links once and then every rule, grouped under a forbidden branch and an allowed
 * branch and, inside each, by day, week, month, day-month and specific-date type, with each rule
 * marked checked or unchecked. Both building and saving take the role from the "id" request value.
 * On save, the click handler reads semicolon-separated rule IDs from AddsTextBox, disables every
 * existing link for the role, re-enables or creates a link for each submitted ID, and rebuilds the
 * markup so the page shows the saved state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using Jalterel.CMS.Common;
using Jalterel.CMS.Common.Enum;
using Jalterel.CMS.Config;
using Jalterel.CMS.Accounts;
using Jalterel.Framework;
using Jalterel.Framework.Config;
using Jalterel.Framework.Util;
using Jalterel.CMS.Controls;
using Jalterel.Plugin.LogonRestrict.Common;
using Jalterel.Plugin.LogonRestrict.Utils;
using System.Text;

namespace Jalterel.Plugin.LogonRestrict.UI
{
    public class Role_LogonRegulars : Jalterel.CMS.BaseUserControl
    {
        private string ownerType;
        private string objectID;
        private string ownerID;
        private string entityID;

        protected MessagePanel Messages;
        protected System.Web.UI.HtmlControls.HtmlGenericControl tipTitle;
        protected System.Web.UI.HtmlControls.HtmlGenericControl tipValue;
        protected CheckBox ApplyPermissionToSubChannelsCheckBox;
        /// <summary>
        /// Holds the rule IDs to link, separated by semicolons; the save handler drops empty
        /// entries and treats the literal text "null" like an empty box.
        /// </summary>
        protected TextBox AddsTextBox;
        protected Button SaveButton;

        #region Helpers
        /// <summary>
        /// Resolved from the factory on every access; nothing in this class keeps the instance.
        /// </summary>
        protected MenuHelper MenuHelper
        {
            get { return this.HelperFactory.GetHelper<MenuHelper>(); }
        }
        #endregion
        #region event
        /// <summary>
        /// Builds the tree only on the first request. On a postback the save handler rebuilds it
        /// itself, because RegularTreeHtml is a plain property and does not survive from one
        /// request to the next.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.IsPostBack)
            {
                Initialize();
            }

        }
        public string OwnerType
        {
            get { return this.ownerType; }
            set
            {
                this.ownerType = value;
            }
        }
         public string ObjectID
        {
            get { return this.objectID; }
            set
            {
                this.objectID = value;
            }
        }
         public string OwnerID
         {
             get { return this.ownerID; }
             set
             {
                 this.ownerID = value;
             }
         }
         public string EntityID
         {
             get { return this.entityID; }
             set
             {
                 this.entityID = value;
             }
         }
        /// <summary>
        /// Falls back to 1 when "tab" is absent or fails We7Helper.IsNumber, so "?tab=3" gives 3
        /// while a missing or "abc" value gives 1.
        /// </summary>
        public int TabID
        {
            get
            {
                string tabIDStr = Request["tab"];
                return tabIDStr != null && We7Helper.IsNumber(tabIDStr) ? int.Parse(tabIDStr) : 1;
            }
        }

        /// <summary>
        /// Filled by Initialize with list-item markup; it stays null for any request in which
        /// Initialize has not run.
        /// </summary>
        public string RegularTreeHtml
        {
            get;
            set;
        }
        #endregion
        #region util
        void Initialize()
        {           
            RegularTreeHtml = BuildRegularTreeString();
        }
         /// <summary>
         /// Both rule helpers come from HelperFactory.Instance on each use, so every query in the
         /// tree builder and the save handler goes back to the factory.
         /// </summary>
         LogonRegularHelper logonRegularHelper
        {
            get
            {
                return HelperFactory.Instance.GetHelper<LogonRegularHelper>();
            }
        }
         RoleLogonRegularHelper roleLogonRegularHelper
        {
            get
            {
                return HelperFactory.Instance.GetHelper<RoleLogonRegularHelper>();
            }
        }
        /// <summary>
        /// Scans the whole list without stopping early and returns "checked" if any link's
        /// LogonRegularId equals id, otherwise "unchecked". An empty list or a duplicate link gives
        /// the same answer as a single scan would. The returned word becomes the anchor's CSS
        /// class.
        /// </summary>
        string IsChecked(List<RoleLogonRegular> r, string id) 
        {
            string ischecked = "unchecked";

            foreach (RoleLogonRegular item in r) 
            {
                if (item.LogonRegularId.Equals(id))
                {   
                    ischecked = "checked";
                }
            }
            return ischecked; 
        }
        /// <summary>
        /// Emits only list items and their nested lists, not an outer list element. Each of the ten
        /// rule queries is followed by the same leaf loop, so a change to the leaf layout has to be
        /// repeated in every loop.
        /// </summary>
        string BuildRegularTreeString() 
        {
            StringBuilder sb = new StringBuilder();
            string branchOpenClass="open";

            // Placeholders 3 and 4 are filled by string.Format in the leaf loops, so a rule titled
            // "Night" with FromTime "22:00" and ToTime "06:00" shows as "Night【22:00-06:00】".
            string regularTitle = "【{3}-{4}】";
            // Fetched once and reused by IsChecked for every leaf. The arguments match the list
            // the save handler disables, so checked marks follow the same set of links.
            List<RoleLogonRegular> roleRegularList = roleLogonRegularHelper.GetRoleLogonRegulars(We7Helper.FormatToGUID(Request["id"]), String.Empty, true, new string[] { "ID", "RoleId", "LogonRegularId","IsEnabled" });
            // Opens the forbidden-rules branch and, inside it, the day-rules heading, whose item
            // is closed only after its rules are written.
            sb.Append("<li id=\"\" class=\"" + branchOpenClass + "\"><a href=\"#\"  class=\" \"><ins>&nbsp;</ins>" + "禁止规则" + "</a><ul>" +
            "<li id=\"\" class=\"" + branchOpenClass + " \"><a href=\"#\"  class=\" \"><ins>&nbsp;</ins>" + "日规则" + "</a>");
           
            // Under the forbidden heading every query passes true as the first argument; the
            // allowed branch repeats the same five type keys with false.
            List<LogonRegular> dayRegularList = logonRegularHelper.GetLogonRegulars(true, "day", new string[] { "ID", "Title", "IsForbidden", "RegularType", "FromTime", "ToTime" });           
            // An empty group still gets its heading item, just with no nested list under it.
            if (dayRegularList.Count > 0)
            {
                sb.Append("<ul>");
                foreach (LogonRegular item in dayRegularList)
                {
                    // Index 0 becomes the element id, which is the only place a rule's ID appears
                    // in the markup; 1 is the title, 2 the checked class, and 3 and 4 the times.
                    // Every value except the class word is HTML-encoded first.
                    sb.Append(string.Format("<li id=\"{0}\" class=\"\"><a href=\"#\"  class=\"{2}\"><ins>&nbsp;</ins>{1}"+regularTitle+"</a></li>",HttpUtility.HtmlEncode(item.ID),HttpUtility.HtmlEncode(item.Title),IsChecked(roleRegularList,item.ID),HttpUtility.HtmlEncode(item.FromTime), HttpUtility.HtmlEncode(item.ToTime)));

                }
                sb.Append("</ul>");
            }
            // Closes the day heading item and opens the week heading; each later group follows
            // this close-then-open pattern.
            sb.Append("</li><li id=\"\" class=\"" + branchOpenClass + "\"><a href=\"#\"  class=\" \"><ins>&nbsp;</ins>" + "周规则" + "</a>");
           
            List<LogonRegular> weekRegularList = logonRegularHelper.GetLogonRegulars(true, "week", new string[] { "ID", "Title", "IsForbidden", "RegularType", "FromTime", "ToTime" });           
            if (weekRegularList.Count > 0)
            {
                sb.Append("<ul>");
                foreach (LogonRegular item in weekRegularList)
                {
                    sb.Append(string.Format("<li id=\"{0}\" class=\" \"><a href=\"#\"  class=\"{2}\"><ins>&nbsp;</ins>{1}" + regularTitle + "</a></li>", HttpUtility.HtmlEncode(item.ID), HttpUtility.HtmlEncode(item.Title), IsChecked(roleRegularList, item.ID),HttpUtility.HtmlEncode(item.FromTime),HttpUtility.HtmlEncode(item.ToTime)));

                }
                sb.Append("</ul>");
            }
           
                sb.Append("</li>\r\n        <li id=\"\" class=\"" + branchOpenClass + " \"><a href=\"#\"  class=\" \"><ins>&nbsp;</ins>" + "月规则" + "</a>");
            List<LogonRegular> monthRegularList = logonRegularHelper.GetLogonRegulars(true, "month", new string[] { "ID", "Title", "IsForbidden", "RegularType", "FromTime", "ToTime" });           
            if (monthRegularList.Count > 0)
            {
                sb.Append("<ul>");
                foreach (LogonRegular item in monthRegularList)
                {
                    sb.Append(string.Format("<li id=\"{0}\" class=\" \"><a href=\"#\"  class=\"{2}\"><ins>&nbsp;</ins>{1}" + regularTitle + "</a></li>", HttpUtility.HtmlEncode(item.ID), HttpUtility.HtmlEncode(item.Title), IsChecked(roleRegularList, item.ID), HttpUtility.HtmlEncode(item.FromTime),HttpUtility.HtmlEncode(item.ToTime)));

                }
                sb.Append("</ul>");
            }
                sb.Append("</li>\r\n        <li id=\"\" class=\"" + branchOpenClass + " \"><a href=\"#\"  class=\" \"><ins>&nbsp;</ins>" + "日月规则" + "</a>");
            List<LogonRegular> daymonthRegularList = logonRegularHelper.GetLogonRegulars(true, "daymonth", new string[] { "ID", "Title", "IsForbidden", "RegularType", "FromTime", "ToTime" });           
            if (daymonthRegularList.Count > 0)
            {
                sb.Append("<ul>");
                foreach (LogonRegular item in daymonthRegularList)
                {
                    sb.Append(string.Format("<li id=\"{0}\" class=\" \"><a href=\"#\"  class=\"{2}\"><ins>&nbsp;</ins>{1}" + regularTitle + "</a></li>", HttpUtility.HtmlEncode(item.ID), HttpUtility.HtmlEncode(item.Title), IsChecked(roleRegularList, item.ID), HttpUtility.HtmlEncode(item.FromTime),HttpUtility.HtmlEncode(item.ToTime)));

                }
                sb.Append("</ul>");
            }
                sb.Append("\r\n        </li>\r\n        <li id=\"\" class=\" " + branchOpenClass + "\"><a href=\"#\"  class=\" \"><ins>&nbsp;</ins>" + "特定日期" + "</a>");           
            List<LogonRegular> somedayRegularList = logonRegularHelper.GetLogonRegulars(true, "someday", new string[] { "ID", "Title", "IsForbidden", "RegularType", "FromTime", "ToTime" });           
            if (somedayRegularList.Count > 0)
            {
                sb.Append("<ul>");
                foreach (LogonRegular item in somedayRegularList)
                {
                    sb.Append(string.Format("<li id=\"{0}\" class=\" \"><a href=\"#\"  class=\"{2}\"><ins>&nbsp;</ins>{1}" + regularTitle + "</a></li>", HttpUtility.HtmlEncode(item.ID), HttpUtility.HtmlEncode(item.Title), IsChecked(roleRegularList, item.ID), HttpUtility.HtmlEncode(item.FromTime),HttpUtility.HtmlEncode(item.ToTime)));

                }
                sb.Append("</ul>");
            }
                // Closes the last forbidden group and the forbidden branch, then opens the allowed
                // branch and its day heading.
                sb.Append("\r\n        </li>\r\n    `   </ul>\r\n    </li>\r\n    <li id=\"\" class=\"" + branchOpenClass + " \"><a href=\"#\"  class=\"{1} \"><ins>&nbsp;</ins>" + "允许规则" + "</a>\r\n        <ul><li id=\"\" class=\"" + branchOpenClass + " \"><a href=\"#\"  class=\"{1} \"><ins>&nbsp;</ins>" + "日规则" + "</a>");
            // From here the queries pass false, filling the allowed branch with the same five rule
            // types in the same order.
            List<LogonRegular> dayRegular1List = logonRegularHelper.GetLogonRegulars(false, "day", new string[] { "ID", "Title", "IsForbidden", "RegularType", "FromTime", "ToTime" });
            if (dayRegular1List.Count > 0)
            {
                sb.Append("<ul>");
                foreach (LogonRegular item in dayRegular1List)
                {
                    sb.Append(string.Format("<li id=\"{0}\" class=\" \"><a href=\"#\"  class=\"{2}\"><ins>&nbsp;</ins>{1}" + regularTitle + "</a></li>", HttpUtility.HtmlEncode(item.ID), HttpUtility.HtmlEncode(item.Title), IsChecked(roleRegularList, item.ID),HttpUtility.HtmlEncode(item.FromTime),HttpUtility.HtmlEncode(item.ToTime)));

                }
                sb.Append("</ul>");
            }
                sb.Append("\r\n        </li>\r\n        <li id=\"\" class=\""+  branchOpenClass + " \"><a href=\"#\"  class=\"{1} \"><ins>&nbsp;</ins>" + "周规则" + "</a>");
             List<LogonRegular> weekRegular1List = logonRegularHelper.GetLogonRegulars(false, "week", new string[] { "ID", "Title", "IsForbidden", "RegularType", "FromTime", "ToTime" });
            if (weekRegular1List.Count > 0)
            {
                sb.Append("<ul>");
                foreach (LogonRegular item in weekRegular1List)
                {
                    sb.Append(string.Format("<li id=\"{0}\" class=\" \"><a href=\"#\"  class=\"{2}\"><ins>&nbsp;</ins>{1}" + regularTitle + "</a></li>", HttpUtility.HtmlEncode(item.ID), HttpUtility.HtmlEncode(item.Title), IsChecked(roleRegularList, item.ID),HttpUtility.HtmlEncode(item.FromTime),HttpUtility.HtmlEncode(item.ToTime)));

                }
                sb.Append("</ul>");
            }
                sb.Append("\r\n        </li>\r\n        <li id=\"\" class=\"" + branchOpenClass + " \"><a href=\"#\"  class=\"{1} \"><ins>&nbsp;</ins>" + "月规则" + "</a>");
            List<LogonRegular> monthRegular1List = logonRegularHelper.GetLogonRegulars(false, "month", new string[] { "ID", "Title", "IsForbidden", "RegularType", "FromTime", "ToTime" });
            if (monthRegular1List.Count > 0)
            {
                sb.Append("<ul>");
                foreach (LogonRegular item in monthRegular1List)
                {
                    sb.Append(string.Format("<li id=\"{0}\" class=\" \"><a href=\"#\"  class=\"{2}\"><ins>&nbsp;</ins>{1}" + regularTitle + "</a></li>", HttpUtility.HtmlEncode(item.ID), HttpUtility.HtmlEncode(item.Title), IsChecked(roleRegularList, item.ID),HttpUtility.HtmlEncode(item.FromTime),HttpUtility.HtmlEncode(item.ToTime)));

                }
                sb.Append("</ul>");
            }
                sb.Append("</li>\r\n        <li id=\"\" class=\"" + branchOpenClass + " \"><a href=\"#\"  class=\" \"><ins>&nbsp;</ins>" + "日月规则" + "</a>");
            List<LogonRegular> daymonthRegular1List = logonRegularHelper.GetLogonRegulars(false, "daymonth", new string[] { "ID", "Title", "IsForbidden", "RegularType", "FromTime", "ToTime" });
            if (daymonthRegular1List.Count > 0)
            {
                sb.Append("<ul>");
                foreach (LogonRegular item in daymonthRegular1List)
                {
                    sb.Append(string.Format("<li id=\"{0}\" class=\" \"><a href=\"#\"  class=\"{2}\"><ins>&nbsp;</ins>{1}" + regularTitle + "</a></li>", HttpUtility.HtmlEncode(item.ID), HttpUtility.HtmlEncode(item.Title), IsChecked(roleRegularList, item.ID),HttpUtility.HtmlEncode(item.FromTime),HttpUtility.HtmlEncode(item.ToTime)));

                }
                sb.Append("</ul>");
            }
                sb.Append("\r\n        </li>\r\n        <li id=\"\" class=\"" + branchOpenClass + " \"><a href=\"#\"  class=\"{1} \"><ins>&nbsp;</ins>" + "特定日期" + "</a>");
            List<LogonRegular> someday1List = logonRegularHelper.GetLogonRegulars(false, "someday", new string[] { "ID", "Title", "IsForbidden", "RegularType", "FromTime", "ToTime" });
            if (someday1List.Count > 0)
            {
                sb.Append("<ul>");
                foreach (LogonRegular item in someday1List)
                {
                    sb.Append(string.Format("<li id=\"{0}\" class=\" \"><a href=\"#\"  class=\"{2}\"><ins>&nbsp;</ins>{1}" + regularTitle + "</a></li>", HttpUtility.HtmlEncode(item.ID), HttpUtility.HtmlEncode(item.Title), IsChecked(roleRegularList, item.ID),HttpUtility.HtmlEncode(item.FromTime) , HttpUtility.HtmlEncode(item.ToTime)));

                }
                sb.Append("</ul>");
            }
            // Closes the last allowed group and the allowed branch, which leaves the markup
            // balanced for the two top-level items.
            sb.Append("\r\n        </li>\r\n    `   </ul>    \r\n    </li>");
            return sb.ToString();
        }
        #endregion
        #region set
        /// <summary>
        /// Rewrites the role's links so that, among the links the disabling query returns, the
        /// enabled ones match the submitted IDs. Disabling must come before re-enabling: otherwise
        /// rules that were unticked would stay enabled.
        /// </summary>
        protected void SaveButton_Click(object sender, EventArgs e)
        {
            //增量添加
            string[] ids = null;
            // Any of these three checks failing leaves ids null, so the save only disables the
            // current links.
            if (AddsTextBox.Text != "null" && AddsTextBox.Text != null && AddsTextBox.Text != string.Empty)
            {                
                // RemoveEmptyEntries turns "a;;b;" into the two entries "a" and "b".
                ids=AddsTextBox.Text.Split(new string[]{";"},StringSplitOptions.RemoveEmptyEntries);                                
            }
            string roleId = We7Helper.FormatToGUID(Request["id"]);
            // Only the ID column is requested, since each link is rewritten below with nothing but
            // its ID and the IsEnabled flag.
            List<RoleLogonRegular> currList = roleLogonRegularHelper.GetRoleLogonRegulars(We7Helper.FormatToGUID(Request["id"]), String.Empty, true, new string[] { "ID" });
            foreach (RoleLogonRegular item in currList)
            {
                // The update is limited to the IsEnabled field, so the other columns of the stored
                // row are left as they were, even though this object only has ID and IsEnabled
                // set.
                RoleLogonRegular entity = new RoleLogonRegular() { ID = item.ID, IsEnabled = false };
                roleLogonRegularHelper.UpdateRoleLogonRegular(entity, new string[] { "IsEnabled" });
            }
            if (ids != null && ids.Length > 0)
            {
                for (int i = 0; i < ids.Length; i++)
                {
                    // Normalized in place with FormatToGUID, the same call used for the role ID,
                    // so lookups and new rows use the formatted form.
                    ids[i] = We7Helper.FormatToGUID(ids[i]);
                    // Looks up the link for this role and rule. When one exists the same query
                    // runs again to take its first row and enable it, so an existing link is
                    // reused rather than duplicated.
                    if (roleLogonRegularHelper.GetRoleLogonRegulars(roleId, ids[i], "ID", "IsEnabled").Count > 0)
                    {
                        RoleLogonRegular roleLogonRegular = roleLogonRegularHelper.GetRoleLogonRegulars(roleId, ids[i], "ID", "IsEnabled")[0];
                        roleLogonRegular.IsEnabled = true;
                        roleLogonRegularHelper.UpdateRoleLogonRegular(roleLogonRegular, new string[] { "IsEnabled" });
                    }
                    else 
                    {
                        // No link yet for this pair, so a new row is created with a fresh ID, both
                        // timestamps set to now, and IsEnabled true.
                        RoleLogonRegular role = new RoleLogonRegular()
                        {
                            ID = We7Helper.CreateNewID(),
                            RoleId = roleId,
                            LogonRegularId = ids[i],
                            Created = DateTime.Now,
                            Updated = DateTime.Now,
                            IsEnabled = true
                        };
                        roleLogonRegularHelper.AddRoleLogonRegular(role);
                    }
                }
            }
            Messages.ShowMessage("设置成功！");
            // Rebuilds the markup from the stored links. Page_Load skips Initialize on postbacks,
            // so without this call the page would show no tree after saving.
            Initialize();
        } 
        #endregion

    }
    
}
