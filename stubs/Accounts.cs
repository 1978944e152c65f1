// Stand-in for the host CMS's accounts (not part of this project): accounts, their roles and
// departments in ~/App_Data/Accounts.xml, and the forms sign-in.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Xml.Linq;

namespace Jalterel.CMS.Accounts
{
    public interface IAccountHelper
    {
        Account GetAccountByLoginName(string loginName);
        List<string> GetRolesOfAccount(string accountID);
        int QueryAccountCountByQuery(AccountQuery query);
        Department GetDepartment(string id, string[] fields);
    }

    public class Account
    {
        public string ID { get; set; }
        public string LoginName { get; set; }
        public string Password { get; set; }
    }

    public class AccountQuery
    {
        public string SiteID { get; set; }
        public int UserType { get; set; }
    }

    public class Department
    {
        public string ID { get; set; }
        public string Name { get; set; }
        public string ParentID { get; set; }
    }

    public static class Security
    {
        public static bool IsAuthenticated()
        {
            return HttpContext.Current.Request.IsAuthenticated;
        }
    }
}

namespace Jalterel.CMS.AccountPlugins
{
    using Jalterel.CMS.Accounts;
    using Jalterel.CMS.Common.Enum;
    using Jalterel.Framework;

    /// <summary>
    /// Reads &lt;account id loginName password userType&gt; elements with &lt;role id&gt; children,
    /// and &lt;department id name parentID&gt; elements.
    /// </summary>
    public class XmlAccountHelper : IAccountHelper
    {
        static IEnumerable<XElement> Elements(string name)
        {
            return XDocument.Load(Path.Combine(HttpRuntime.AppDomainAppPath, "App_Data", "Accounts.xml")).Root.Elements(name);
        }

        public Account GetAccountByLoginName(string loginName)
        {
            return Elements("account").Where(a => (string)a.Attribute("loginName") == loginName)
                .Select(a => new Account { ID = (string)a.Attribute("id"), LoginName = loginName, Password = (string)a.Attribute("password") })
                .FirstOrDefault();
        }

        public List<string> GetRolesOfAccount(string accountID)
        {
            return Elements("account").Where(a => (string)a.Attribute("id") == accountID)
                .SelectMany(a => a.Elements("role")).Select(r => (string)r.Attribute("id")).ToList();
        }

        public int QueryAccountCountByQuery(AccountQuery query)
        {
            return Elements("account").Count(a => query.UserType == (int)OwnerRank.All || (int)a.Attribute("userType") == query.UserType);
        }

        public Department GetDepartment(string id, string[] fields)
        {
            return Elements("department").Where(d => We7Helper.FormatToGUID((string)d.Attribute("id")) == We7Helper.FormatToGUID(id))
                .Select(d => new Department { ID = (string)d.Attribute("id"), Name = (string)d.Attribute("name"), ParentID = (string)d.Attribute("parentID") })
                .FirstOrDefault();
        }
    }
}
