/*
 * Stores and looks up logon restriction rules (LogonRegular) through the base helper's Assistant,
 * and decides whether a login name is refused sign-in right now. IsDenySignin runs its checks in a
 * fixed order: plugin install state, the configured administrator name, the global deny-all and
 * allow-all switches, then either forbidding rules or allowing rules, picked by a config switch.
 * For rules, it maps the account's roles to role-rule links through RoleLogonRegularHelper and
 * loads each linked rule with GetLogonRegular. It then compares each rule's date value and time
 * window with DateTime.Now, and the first match decides the result.
 */
using System;
using System.Collections.Generic;
using Jalterel.Plugin.LogonRestrict.Common;
using Jalterel.Framework;
using Thinkment.Data;
using Jalterel.CMS;
using System.Web;
using Jalterel.CMS.Common.Enum;
using Jalterel.Framework.Config;
using Jalterel.CMS.AccountPlugins;
using Jalterel.CMS.Accounts;
using Jalterel.CMS.Common;
using Jalterel.CMS.Common.PluginManager;

namespace Jalterel.Plugin.LogonRestrict.Utils
{
    /// <summary>
    /// 登陆限制的辅助类。
    /// </summary>
    [Serializable]
    [HelperAttribute("Jalterel.LogonRegularHelper")]
    public class LogonRegularHelper : BaseHelper
    {
        /// <summary>
        /// 定制限制数据对象。
        /// </summary>
        /// <param name="l"></param>
        public void AddLogonRegular(LogonRegular l)
        {
            // The object goes straight to the data assistant; no check for existing or duplicate
            // rules is made here.
            this.Assistant.Insert(l);
        }
        private RoleLogonRegularHelper roleLogonRegularHelper
        {
            // Looked up from HelperFactory on every access, so this class keeps no field for the
            // role-rule helper.
            get { return HelperFactory.Instance.GetHelper<RoleLogonRegularHelper>(); }
        }

        private bool CheckLocalAdministrator(string loginName)
        {
            // The comparison ignores case, so "Admin" and "admin" both count as the configured
            // administrator; Compare returns 0 when they are equal.
            return string.Compare(loginName, SiteConfigs.GetConfig().AdministratorName, true)==0;
         
        }

        /// <summary>
        /// 获取帐户限制策略
        /// </summary>
        /// <param name="IsForbidden">策略类型(true：拒登，false：允许)</param>
        /// <param name="regularType">策略范围</param>
        /// <param name="fields">需要获取的字段</param>
        public List<LogonRegular> GetLogonRegulars(bool IsForbidden, string regularType, string[] fields)
        {
            Criteria c = new Criteria(CriteriaType.Equals);
            c.Add(CriteriaType.Equals, "IsForbidden", IsForbidden);
            // A null or empty regularType adds no type condition, so rules of every type with the
            // given IsForbidden value come back.
            if (!string.IsNullOrEmpty(regularType))
                c.Add(CriteriaType.Equals, "RegularType", regularType);
            if (c.Criterias.Count == 0)
                c = null;
            // Results are sorted by creation time. The fields array limits which columns are
            // loaded, so other properties of the returned objects are left unfilled.
            Order[] orders = new Order[] { new Order("Created") };
            return this.Assistant.List<LogonRegular>(c, orders, 0, 0, fields);
        }

        /// <summary>
        /// 通过ID获取一个登陆限制
        /// </summary>
        /// <param name="id">要获取的主键ID</param>
        /// <param name="fields">需要获取的字段</param>
        public LogonRegular GetLogonRegular(string id, string[] fields)
        {
            Criteria c = new Criteria(CriteriaType.Equals);
            c.Add(CriteriaType.Equals, "ID", id);
            Order[] orders = new Order[] { new Order("Created") };
            List<LogonRegular> lrList = this.Assistant.List<LogonRegular>(c, orders, 0, 0, fields);
            // Returns null when no row has this ID; if several rows matched, the one created
            // earliest would be returned.
            return lrList.Count > 0 ? lrList[0] : null;
        }
        /// <summary>
        /// 通过ID，以及限制状态，限制契约获取一个登陆限制
        /// </summary>
        /// <param name="id">要获取的主键ID</param>
        /// <param name="IsForbidden">限制状态</param>
        /// <param name="IsEnabled">契约状态</param>
        /// <param name="fields">需要获取的字段</param>
        public LogonRegular GetLogonRegular(string id,bool IsForbidden,bool IsEnabled, string[] fields)
        {
            // All three conditions must hold. A rule that exists but is disabled, or is of the
            // other kind, gives null, and IsDenySignin treats that as a rule that does not apply.
            Criteria c = new Criteria(CriteriaType.Equals);
            c.Add(CriteriaType.Equals, "ID", id);
            c.Add(CriteriaType.Equals, "IsForbidden", IsForbidden);
            c.Add(CriteriaType.Equals, "IsEnabled", IsEnabled);
            Order[] orders = new Order[] { new Order("Created") };
            List<LogonRegular> lrList = this.Assistant.List<LogonRegular>(c, orders, 0, 0, fields);
            return lrList.Count > 0 ? lrList[0] : null;
        }

        /// <summary>
        /// 禁用前台登录
        /// </summary>
        /// <returns></returns>
        public bool IsDenySignin(string username)
        {
            // flag starts true and is returned only when allow mode finds no matching window. In
            // that mode a user is denied by default, and this includes a user with no roles.
            bool flag = true;
            try
            {
                // Install state is read from the plugin's Plugin.xml, mapped through the current
                // HTTP request's server, so a request context is needed here.
                if (!(new PluginInfo(HttpContext.Current.Server.MapPath("/Plugins/LogonRestrict/Plugin.xml")).IsInstalled))
                {
                    return false;
                }
            }
            catch (Exception)
            {               
                // Any failure while reading install state, such as no current HTTP context, is
                // treated as not installed, and sign-in is not restricted.
                return false;
            }
            // The administrator check comes before every switch, so not even IsDenyAll can lock
            // this account out.
            if (CheckLocalAdministrator(username))
            {
                return false;
            }
            // Config values must equal the exact string "true", so "True" or "1" do not switch
            // anything on. Deny-all is tested before allow-all, so when both are "true" the user
            // is denied.
            if (LogonRestrictConfigHelper.GetLogonRestrictConfig("IsDenyAll") == "true")
            {
                flag = true;
                return flag;
            }
            if (LogonRestrictConfigHelper.GetLogonRestrictConfig("IsAllowAll") == "true")
            {
                return false;
            }
            // When restriction is not enabled, the else branch below allows sign-in no matter what
            // rules exist.
            if (LogonRestrictConfigHelper.GetLogonRestrictConfig("IsEnabled") == "true")
            { 
                #region 拒登
                // IsForbiddenRegular picks which kind of rule is evaluated. Only forbidding rules
                // or only allowing rules are checked on a call, never both.
                if (LogonRestrictConfigHelper.GetLogonRestrictConfig("IsForbiddenRegular") == "true")
                {
                    IAccountHelper accountHelper = AccountFactory.CreateInstance();
                    Account account = accountHelper.GetAccountByLoginName(username);
                    // The roles gathered here are the only link between the user and the rules;
                    // rules are never looked up for the account itself.
                    List<string> rolelist = accountHelper.GetRolesOfAccount(account.ID);

                    List<RoleLogonRegular> rlrList = new List<RoleLogonRegular>();
                    foreach (string r in rolelist)
                    {
                        // Each role ID is formatted as a GUID before the lookup, and only the
                        // link's ID and rule ID are loaded. When two roles point to the same rule,
                        // it is loaded twice, which does not change the result because the first
                        // match returns.
                        rlrList.AddRange(roleLogonRegularHelper.GetRoleLogonRegulars(We7Helper.FormatToGUID(r), string.Empty, true, new string[] { "ID", "LogonRegularId" }));
                    }
                    List<LogonRegular> lrList = new List<LogonRegular>();
                    foreach (RoleLogonRegular rlr in rlrList)
                    {                          
                        // Only rules that are forbidding and enabled are kept; links to missing,
                        // disabled or allowing rules give null and are skipped.
                        LogonRegular lr = GetLogonRegular(rlr.LogonRegularId,true,true,new string[] { "ID", "Title", "IsForbidden", "LogonRegularValue","FromTime","ToTime","RegularType" });
                        if (lr != null)
                        {
                            lrList.Add(lr);
                        }
                    }
                    foreach (LogonRegular lr in lrList)
                    {
                        // RegularType decides how LogonRegularValue is matched against today. An
                        // unrecognised type falls to default and never matches.
                        switch (lr.RegularType)
                        {
                            case "day":
                                // The window is today's date joined to FromTime and ToTime. For
                                // example, "08:00" and "12:00" give today 08:00 to 12:00. Both
                                // bounds are exclusive, so exactly 08:00 does not match, and a
                                // ToTime earlier than FromTime never matches.
                                DateTime daystartTime = DateTime.Parse(DateTime.Now.ToString("yyyy-MM-dd") + " " + lr.FromTime);
                                DateTime dayendTime = DateTime.Parse(DateTime.Now.ToString("yyyy-MM-dd") + " " + lr.ToTime);
                                if ((daystartTime < DateTime.Now && DateTime.Now < dayendTime))
                                {
                                    return true;
                                }
                                break;
                            case "week":
                                // Days are numbered Monday "1" through Sunday "7", unlike
                                // DayOfWeek's numeric values, so a stored "7" matches Sunday.
                                string week = "";
                                if (DateTime.Now.DayOfWeek.ToString().Equals("Monday")) { week = "1"; }
                                if (DateTime.Now.DayOfWeek.ToString().Equals("Tuesday")) { week = "2"; }
                                if (DateTime.Now.DayOfWeek.ToString().Equals("Wednesday")) { week = "3"; }
                                if (DateTime.Now.DayOfWeek.ToString().Equals("Thursday")) { week = "4"; }
                                if (DateTime.Now.DayOfWeek.ToString().Equals("Friday")) { week = "5"; }
                                if (DateTime.Now.DayOfWeek.ToString().Equals("Saturday")) { week = "6"; }
                                if (DateTime.Now.DayOfWeek.ToString().Equals("Sunday")) { week = "7"; }
                                if (lr.LogonRegularValue.Equals(week))
                                {
                                    DateTime startTime = DateTime.Parse(DateTime.Now.ToString("yyyy-MM-dd") + " " + lr.FromTime);
                                    DateTime endTime = DateTime.Parse(DateTime.Now.ToString("yyyy-MM-dd") + " " + lr.ToTime);
                                    if ((startTime < DateTime.Now && DateTime.Now < endTime))
                                    {
                                        return true;
                                    }
                                }
                                break;
                            case "month":
                                // The day of month has no zero padding: "5" matches the 5th, and
                                // "05" never matches.
                                if (lr.LogonRegularValue==DateTime.Now.Day.ToString())
                                {
                                    DateTime startTime = DateTime.Parse(DateTime.Now.ToString("yyyy-MM-dd") + " " + lr.FromTime);
                                    DateTime endTime = DateTime.Parse(DateTime.Now.ToString("yyyy-MM-dd") + " " + lr.ToTime);
                                    if ((startTime < DateTime.Now && DateTime.Now < endTime))
                                    {
                                        return true;
                                    }
                                }
                                break;

                            case "daymonth":
                                // The "/" in the "MM/dd" pattern is the current culture's date
                                // separator, so March 5 gives "03/05" only where that separator is
                                // "/".
                                if (lr.LogonRegularValue==DateTime.Now.ToString("MM/dd"))
                                {
                                    DateTime startTime = DateTime.Parse(DateTime.Now.ToString("yyyy-MM-dd") + " " + lr.FromTime);
                                    DateTime endTime = DateTime.Parse(DateTime.Now.ToString("yyyy-MM-dd") + " " + lr.ToTime);
                                    if ((startTime < DateTime.Now && DateTime.Now < endTime))
                                    {
                                        return true;
                                    }
                                }
                                break;
                            case "someday":
                                // ToShortDateString follows the current culture's short date
                                // pattern, so the stored value must be written in that same form
                                // to match.
                                if (lr.LogonRegularValue==DateTime.Now.ToShortDateString())
                                {
                                    DateTime startTime = DateTime.Parse(DateTime.Now.ToString("yyyy-MM-dd") + " " + lr.FromTime);
                                    DateTime endTime = DateTime.Parse(DateTime.Now.ToString("yyyy-MM-dd") + " " + lr.ToTime);
                                    if ((startTime < DateTime.Now && DateTime.Now < endTime))
                                    {
                                        return true;
                                    }
                                }
                                break;                          
                            default:
                                break;
                        }
                    }
                    // No forbidding rule covers the current moment, so sign-in is allowed.
                    return false;
                }
                #endregion
                else
                #region 允许登录
                {
                    // Allow mode repeats the lookup from the forbidding branch, but it loads rules
                    // with IsForbidden false and returns false (allowed) at the first window that
                    // covers now.
                    IAccountHelper accountHelper = AccountFactory.CreateInstance();
                    Account account = accountHelper.GetAccountByLoginName(username);
                    List<string> rolelist = accountHelper.GetRolesOfAccount(account.ID);

                    List<RoleLogonRegular> rlrList = new List<RoleLogonRegular>();
                    foreach (string r in rolelist)
                    {
                        rlrList.AddRange(roleLogonRegularHelper.GetRoleLogonRegulars(We7Helper.FormatToGUID(r), string.Empty, true, new string[] { "ID", "LogonRegularId" }));
                    }
                    List<LogonRegular> lrList = new List<LogonRegular>();
                    foreach (RoleLogonRegular rlr in rlrList)
                    {
                        // Only allowing rules that are enabled are kept; the same null-skip rule
                        // as in the forbidding branch applies.
                        LogonRegular lr = GetLogonRegular(rlr.LogonRegularId, false, true, new string[] { "ID", "Title", "IsForbidden", "LogonRegularValue", "FromTime", "ToTime", "RegularType" });
                        if (lr != null)
                        {
                            lrList.Add(lr);
                        }
                    }
                    foreach (LogonRegular lr in lrList)
                    {
                        // The matching of each type here is the same as in the forbidding branch;
                        // only the returned value is reversed.
                        switch (lr.RegularType)
                        {
                            case "day":
                                DateTime daystartTime = DateTime.Parse(DateTime.Now.ToString("yyyy-MM-dd") + " " + lr.FromTime);
                                DateTime dayendTime = DateTime.Parse(DateTime.Now.ToString("yyyy-MM-dd") + " " + lr.ToTime);
                                if ((daystartTime < DateTime.Now && DateTime.Now < dayendTime))
                                {
                                    return false;
                                }
                                break;
                            case "week":
                                string week = "";
                                if (DateTime.Now.DayOfWeek.ToString().Equals("Monday")) { week = "1"; }
                                if (DateTime.Now.DayOfWeek.ToString().Equals("Tuesday")) { week = "2"; }
                                if (DateTime.Now.DayOfWeek.ToString().Equals("Wednesday")) { week = "3"; }
                                if (DateTime.Now.DayOfWeek.ToString().Equals("Thursday")) { week = "4"; }
                                if (DateTime.Now.DayOfWeek.ToString().Equals("Friday")) { week = "5"; }
                                if (DateTime.Now.DayOfWeek.ToString().Equals("Saturday")) { week = "6"; }
                                if (DateTime.Now.DayOfWeek.ToString().Equals("Sunday")) { week = "7"; }
                                if (lr.LogonRegularValue.Equals(week))
                                {
                                    DateTime startTime = DateTime.Parse(DateTime.Now.ToString("yyyy-MM-dd") + " " + lr.FromTime);
                                    DateTime endTime = DateTime.Parse(DateTime.Now.ToString("yyyy-MM-dd") + " " + lr.ToTime);
                                    if ((startTime < DateTime.Now && DateTime.Now < endTime))
                                    {
                                        return false;
                                    }
                                }
                                break;
                            case "month":
                                if (lr.LogonRegularValue == DateTime.Now.Day.ToString())
                                {
                                    DateTime startTime = DateTime.Parse(DateTime.Now.ToString("yyyy-MM-dd") + " " + lr.FromTime);
                                    DateTime endTime = DateTime.Parse(DateTime.Now.ToString("yyyy-MM-dd") + " " + lr.ToTime);
                                    if ((startTime < DateTime.Now && DateTime.Now < endTime))
                                    {
                                        return false;
                                    }
                                }
                                break;
                            case "daymonth":
                                if (lr.LogonRegularValue == DateTime.Now.ToString("MM/dd"))
                                {
                                    DateTime startTime = DateTime.Parse(DateTime.Now.ToString("yyyy-MM-dd") + " " + lr.FromTime);
                                    DateTime endTime = DateTime.Parse(DateTime.Now.ToString("yyyy-MM-dd") + " " + lr.ToTime);
                                    if ((startTime < DateTime.Now && DateTime.Now < endTime))
                                    {
                                        return false;
                                    }
                                }
                                break;
                            case "someday":
                                if (lr.LogonRegularValue == DateTime.Now.ToShortDateString())
                                {
                                    DateTime startTime = DateTime.Parse(DateTime.Now.ToString("yyyy-MM-dd") + " " + lr.FromTime);
                                    DateTime endTime = DateTime.Parse(DateTime.Now.ToString("yyyy-MM-dd") + " " + lr.ToTime);
                                    if ((startTime < DateTime.Now && DateTime.Now < endTime))
                                    {
                                        return false;
                                    }
                                }
                                break;
                            default:
                                break;
                        }
                    }
                }
                #endregion 
            }
            else
            {
                // Restriction is disabled in config, so sign-in is allowed.
                return false;
            }
            // Reached only from allow mode when no allowing rule covers the current time, so flag
            // is still true and sign-in is denied.
            return flag;
        }
    }
}
