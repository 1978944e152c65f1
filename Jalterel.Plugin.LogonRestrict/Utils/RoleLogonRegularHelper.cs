/*
 * Data access for the links between roles and login rules, with each operation delegating to the
 * inherited Assistant using Criteria filters. Lookups filter by record ID, or by optional role and
 * rule IDs, and return lists ordered by Created. Deletion removes every link that points at a
 * given rule.
 */
namespace Jalterel.Plugin.LogonRestrict.Utils
{
    using System;
	using System.Collections;
	using System.Collections.Generic;
    using Jalterel.Framework;
    using Jalterel.Framework.Config;
    using Jalterel.Framework.Util;
    using Thinkment.Data;
    using System.Web;
    using System.Web.Security;
    using System.Linq;
    using System.Web.UI.WebControls;

    using Jalterel.CMS.Common;
    using Jalterel.Plugin.LogonRestrict.Common;

    [Serializable]
    [HelperAttribute("Jalterel.RoleLogonRegularHelper")]
    public class RoleLogonRegularHelper : BaseHelper
    {

        /// <summary>
        /// 添加角色登录规则
        /// </summary>
        /// <param name="r">类实例</param>
        public void AddRoleLogonRegular(RoleLogonRegular r)
        {

            // The record is inserted as given; no ID or timestamps are set here.
            Assistant.Insert(r);
        }

        /// <summary>
        /// 按照roleLogonRegularID查询角色登录规则
        /// </summary>
        /// <param name="roleLogonRegularID"></param>
        /// <param name="fields"></param>
        /// <returns></returns>
        public RoleLogonRegular GetRoleLogonRegular(string roleLogonRegularID, string[] fields)
        {
            // Counts matches first and lists only when there is at least one, returning the first
            // row or null.
            Criteria criteria = new Criteria(CriteriaType.Equals, "ID", roleLogonRegularID);
            if (Assistant.Count<RoleLogonRegular>(criteria) > 0)
            {
                return Assistant.List<RoleLogonRegular>(criteria, null)[0];
            }
            else return null;

        }
        /// <summary>
        /// GetRoleLogonRegulars
        /// </summary>
        /// <param name="roleID"></param>
        /// * <param name="LogonRegularID"></param>
        /// <param name="fields"></param>
        /// <returns></returns>
        public List<RoleLogonRegular> GetRoleLogonRegulars(string roleID, string LogonRegularID ,bool IsEnabled, string[] fields)
        {
            // Each of roleID and LogonRegularID is added only when non-empty; the IsEnabled filter
            // is always added, so with both IDs empty this returns every link with that enabled
            // state.
            Criteria criteria = new Criteria(CriteriaType.None);

            if (!String.IsNullOrEmpty(roleID))
                criteria.Add(CriteriaType.Equals, "RoleId", roleID);

            if (!String.IsNullOrEmpty(LogonRegularID))
                criteria.Add(CriteriaType.Equals, "LogonRegularId", LogonRegularID);

            criteria.Add(CriteriaType.Equals, "IsEnabled", IsEnabled);

            if (criteria.Criterias.Count == 0)
                criteria = null;


            
                
                    // Results are ordered by the Created column.
                    Order[] order = new Order[]{ new Order("Created") };
                
                    return Assistant.List<RoleLogonRegular>(criteria, order, 0, 0, fields);
        }
        /// <summary>
        /// GetRoleLogonRegulars
        /// </summary>
        /// <param name="roleID"></param>
        /// * <param name="LogonRegularID"></param>
        /// <param name="fields"></param>
        /// <returns></returns>
        public List<RoleLogonRegular> GetRoleLogonRegulars(string roleID, string LogonRegularID, params string[] fields)
        {
            // Same as the overload above but without the IsEnabled filter; with both IDs empty the
            // criteria becomes null.
            Criteria criteria = new Criteria(CriteriaType.None);

            if (!String.IsNullOrEmpty(roleID))
                criteria.Add(CriteriaType.Equals, "RoleId", roleID);

            if (!String.IsNullOrEmpty(LogonRegularID))
                criteria.Add(CriteriaType.Equals, "LogonRegularId", LogonRegularID);          

            if (criteria.Criterias.Count == 0)
                criteria = null;                 
            
                Order[] order = new Order[] { new Order("Created") };

               return Assistant.List<RoleLogonRegular>(criteria, order, 0, 0, fields);
        }

        /// <summary>
        /// 修改
        /// 方法名称:UpdateRoleLogonRegular
        /// </summary>
        /// <param name="rlr">类实例</param>
        /// /// <param name="fields"></param>
        public void UpdateRoleLogonRegular(RoleLogonRegular rlr, string[] fields)
        {
            // Only the listed fields are written.
            Assistant.Update(rlr, fields);
        }
        /// <summary>
        /// 按照LogonRegular删除登录规则
        /// </summary>
        /// <param name="logonRegularID"></param>
        public void DeleteRoleLogonRegular(string logonRegularID)
        {
            // Matches on the rule ID, so one call removes the rule's links to all roles.
            Criteria criteria = new Criteria(CriteriaType.Equals, "LogonRegularId", logonRegularID);

            Assistant.DeleteList<RoleLogonRegular>(criteria);
        }


    }
}
