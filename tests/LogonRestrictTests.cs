/*
 * Drives the LogonRestrict plug-in through one browser-like client. It adds day, week or month
 * sign-in rules, links them to the Editors or Writers role on the role page, and sets the four
 * switches on the settings page. Then it signs in as editor or writer with a fresh client and
 * checks whether the redirect leads to the deny page or the home page. Rules, links and switches
 * live in the shared site. So each test sets the switches it relies on before signing in, and
 * links rules with LinkRules, which replaces the role's whole set.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

namespace Security.Tests
{
    [Collection("site")]
    public class LogonRestrictTests
    {
        /// <summary>
        /// The tests pair Editors with the editor account and Writers with the writer account.
        /// </summary>
        const string Editors = "b0000000-0000-0000-0000-000000000001";
        const string Writers = "b0000000-0000-0000-0000-000000000002";
        const string AddPage = "Plugins/LogonRestrict/UI/AddLogonRegular.aspx";
        const string ConfigPage = "Plugins/LogonRestrict/UI/SetConfig.aspx";
        const string ListPage = "Plugins/LogonRestrict/UI/LogonRegularList.aspx";
        const string Denied = "/Plugins/LogonRestrict/UI/DenyLogon.aspx";
        const string Allowed = "/Default.aspx";
        readonly SiteFixture site;
        readonly HttpClient browser;

        public LogonRestrictTests(SiteFixture site)
        {
            this.site = site;
            browser = site.NewClient();
        }

        /// <summary>Chooses a rule type on the add page and gives the page that comes back.</summary>
        string ChooseType(string type)
        {
            // Setting __EVENTTARGET to the drop-down imitates its automatic postback. The page
            // comes back showing only the selector for that type, and that page is what the save
            // post is built on.
            return browser.PostBack(AddPage, null, "__EVENTTARGET", "RegularTypeDropDownList", "RegularTypeDropDownList", type, "Forbidden", "IsForbidden").Content.ReadAsStringAsync().Result;
        }

        /// <summary>Adds a rule on its page and gives its ID, read from a role page's tree.</summary>
        string AddRule(bool forbid, string from, string to, string type = "day", params string[] selector)
        {
            // A unique title lets the regex below find this rule among those left by earlier
            // tests.
            string title = "rule-" + Guid.NewGuid().ToString("N");
            string page = ChooseType(type);
            // Each radio pair posts one of two values; the one ending in 2 means allow here. Types
            // that need a date add their selector pair, such as "MonthDropDownList", "31".
            var fields = new List<string> { "RegularTypeDropDownList", type, "TitleTextBox", title, "Forbidden", forbid ? "IsForbidden" : "IsForbidden2", "FromTimeTextBox", from, "ToTimeTextBox", to, "Button1", "保存" };
            fields.AddRange(selector);
            Assert.Contains("成功增加登录规则！", browser.PostBack(AddPage, page, fields.ToArray()).Content.ReadAsStringAsync().Result);
            // The role page's tree writes each rule as an li whose id is the rule ID, followed by
            // its title. So the capture is the new rule's ID, or an empty string if the title is
            // not found.
            return Regex.Match(browser.Get("admin/Role.aspx?id=" + Editors), "<li id=\"([^\"]+)\"[^>]*><a[^>]*><ins>&nbsp;</ins>" + title).Groups[1].Value;
        }

        string LinkRules(string role, params string[] ids)
        {
            // The IDs go into the adds box joined by semicolons. Saving makes exactly these the
            // role's linked rules, so an empty list unlinks them all.
            string page = browser.Post("admin/Role.aspx?id=" + role, "LogonRegulars$AddsTextBox", string.Join(";", ids), "LogonRegulars$SaveButton", "保存");
            Assert.Contains("设置成功！", page);
            return page;
        }

        static bool IsChecked(string page, string id)
        {
            // A linked rule's link carries class checked. The pattern, including its double space,
            // must match the tree's markup exactly.
            return Regex.IsMatch(page, "<li id=\"" + Regex.Escape(id) + "\"[^>]*><a href=\"#\"  class=\"checked\"");
        }

        void Configure(bool denyAll, bool allowAll, bool enabled, bool forbidden)
        {
            // Each switch posts one of two radio values, and the one ending in 2 switches it off.
            // The order of arguments is deny-all, allow-all, enabled, forbid mode.
            Assert.Contains("设置成功！", browser.Post(ConfigPage, "DenyAll", denyAll ? "IsDenyAll" : "IsDenyAll2", "AllowAll", allowAll ? "IsAllowAll" : "IsAllowAll2",
                "Enabled", enabled ? "IsEnabled" : "IsEnabled2", "Forbidden", forbidden ? "IsForbidden" : "IsForbidden2", "submit", "提交"));
        }

        string SignIn(string name)
        {
            // The test accounts' passwords are the name plus "-pass". The result is the Location
            // the sign-in redirects to.
            return site.NewClient().SignIn(name, name + "-pass");
        }

        [Fact]
        public void AddPageShowsOnlyTheChosenTypesSelectorAndSavesTheRule()
        {
            string page = ChooseType("month");
            Assert.Contains("name=\"MonthDropDownList\"", page);
            // Only the month selector is rendered; the week drop-down and the calendar are left
            // out.
            Assert.DoesNotContain("WeekDropDownList", page);
            Assert.DoesNotContain("Calendar", page);

            string id = AddRule(false, "08:00", "09:30", "month", "MonthDropDownList", "31");
            string tree = browser.Get("admin/Role.aspx?id=" + Editors);
            // Newlines are removed because . does not match them. This lets the pattern span the
            // tree's lines: the allow heading, then the rule with its window in brackets.
            Assert.Matches("允许规则.*" + Regex.Escape(id) + ".*【08:00-09:30】", tree.Replace("\n", ""));

            // A daymonth rule posted without a date is refused with a message, and nothing is
            // saved.
            string noDate = browser.PostBack(AddPage, ChooseType("daymonth"), "RegularTypeDropDownList", "daymonth", "TitleTextBox", "no-date", "Forbidden", "IsForbidden", "Button1", "保存").Content.ReadAsStringAsync().Result;
            Assert.Contains("请选择日期！", noDate);
            Assert.DoesNotContain("成功增加登录规则！", noDate);
        }

        [Fact]
        public void WeekRuleForTodayFromTheWeekListDeniesSignIn()
        {
            // DayOfWeek counts Sunday as 0, matching the array's order. The option value for today
            // is read from the page rather than assumed.
            string name = new[] { "星期日", "星期一", "星期二", "星期三", "星期四", "星期五", "星期六" }[(int)DateTime.Now.DayOfWeek];
            string page = ChooseType("week");
            string today = Regex.Match(page, "<option value=\"(\\w+)\">" + name + "</option>").Groups[1].Value;
            // A window from 00:00 to 23:59:59 covers the whole day, so the denial does not depend
            // on when the test runs.
            LinkRules(Editors, AddRule(true, "00:00", "23:59:59", "week", "WeekDropDownList", today));
            // Forbid mode with the restriction enabled and neither deny-all nor allow-all set.
            Configure(false, false, true, true);
            Assert.Equal(Denied, SignIn("editor"));
        }

        [Fact]
        public void SettingsPageShowsAndSavesTheFourSwitches()
        {
            Configure(true, false, true, false);
            string page = browser.Get(ConfigPage);
            foreach (string on in new[] { "IsDenyAll", "IsAllowAll2", "IsEnabled", "IsForbidden2" })
            {
                Assert.Contains("value=\"" + on + "\" checked=\"checked\"", page);
            }
            // All four switches are turned off again because every test on the site shares them.
            Configure(false, false, false, false);
        }

        [Fact]
        public void RuleListShowsTheDepartmentPathAndItsLinks()
        {
            string page = browser.Get(ListPage + "?id=c0000000-0000-0000-0000-000000000002");
            Assert.Matches("规则管理</a>.*部门 <b>总部</b>.*部门 <b>新闻部</b>", page);
            Assert.Contains("href=\"LogonRegularList.aspx?id=c0000000-0000-0000-0000-000000000002\"", page);
            Assert.Contains("href=\"/Plugins/LogonRestrict/UI/AddLogonRegular.aspx?d=c0000000-0000-0000-0000-000000000002\"", page);
            // Without an id the list shows no department path.
            Assert.DoesNotContain("部门", browser.Get(ListPage));
        }

        [Fact]
        public void DeleteButtonRemovesEveryRoleLinkOfTheRule()
        {
            string id = AddRule(true, "00:00", "23:59:59");
            Assert.True(IsChecked(LinkRules(Editors, id), id));
            Assert.True(IsChecked(LinkRules(Writers, id), id));
            // The box takes the ID without its braces. The button removes the rule's links from
            // every role, which both checks below confirm.
            browser.Post(ListPage, "IDTextBox", id.Trim('{', '}'), "deleteRoleLogonRegularButton", "删除规则的角色关联");
            Assert.False(IsChecked(browser.Get("admin/Role.aspx?id=" + Editors), id));
            Assert.False(IsChecked(browser.Get("admin/Role.aspx?id=" + Writers), id));
        }

        [Fact]
        public void RolePageListsRulesByKindAndSavingEnablesCreatesAndDisablesLinks()
        {
            string forbid = AddRule(true, "00:00", "23:59:59"), allow = AddRule(false, "00:00", "23:59:59");
            string page = LinkRules(Editors, forbid);
            // Forbid rules are listed before the allow heading, so the forbid rule's ID comes
            // first in the page.
            Assert.Matches(Regex.Escape(forbid) + ".*允许规则.*" + Regex.Escape(allow), page.Replace("\n", ""));
            Assert.True(IsChecked(page, forbid));
            Assert.False(IsChecked(page, allow));

            page = LinkRules(Editors, allow);
            Assert.False(IsChecked(page, forbid));
            Assert.True(IsChecked(page, allow));

            // Both rules can be linked in one save.
            Assert.True(IsChecked(LinkRules(Editors, forbid, allow), forbid));
        }

        [Fact]
        public void AdministratorAlwaysPassesAndDenyAllComesBeforeAllowAll()
        {
            // Deny-all and allow-all are both set while enabled is off. The administrator still
            // gets in, but the editor is denied, so deny-all wins and applies even with the
            // restriction disabled.
            Configure(true, true, false, false);
            Assert.Equal(Allowed, site.NewClient().SignIn("admin", "admin-key"));
            Assert.Equal(Denied, SignIn("editor"));
            Assert.Contains("禁止登录", browser.Get(Denied));

            // With allow-all alone and the restriction enabled, the editor passes with no allow
            // rule linked.
            Configure(false, true, true, false);
            Assert.Equal(Allowed, SignIn("editor"));
        }

        [Fact]
        public void ForbidModeDeniesOnlyInsideAnEnabledLinkedForbidRulesWindow()
        {
            // The outside rule's window runs from 00:00 to 00:00, so the sign-in time never falls
            // inside it.
            string inside = AddRule(true, "00:00", "23:59:59"), outside = AddRule(true, "00:00", "00:00");
            LinkRules(Editors, inside);
            // Writers ends up with no linked rules, so the writer has nothing to be denied by.
            LinkRules(Writers);
            Configure(false, false, true, true);
            Assert.Equal(Denied, SignIn("editor"));
            Assert.Equal(Allowed, SignIn("writer"));

            // Unlinking the whole-day rule lets the editor in again.
            LinkRules(Editors);
            Assert.Equal(Allowed, SignIn("editor"));

            LinkRules(Editors, outside);
            Assert.Equal(Allowed, SignIn("editor"));
        }

        [Fact]
        public void AllowModeDeniesOutsideEveryLinkedAllowRulesWindow()
        {
            LinkRules(Editors, AddRule(false, "00:00", "23:59:59"));
            // The writer's only allow rule has the 00:00 to 00:00 window, so allow mode denies the
            // writer at any time.
            LinkRules(Writers, AddRule(false, "00:00", "00:00"));
            Configure(false, false, true, false);
            Assert.Equal(Allowed, SignIn("editor"));
            Assert.Equal(Denied, SignIn("writer"));
        }
    }
}
