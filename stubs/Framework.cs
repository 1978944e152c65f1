// Stand-in for the host CMS's framework (not part of this project): helpers, IDs, site config and
// the order and criteria descriptions, with only the members that the parts call.
using System;
using System.IO;
using System.Web;
using System.Xml.Serialization;
using Thinkment.Data;
using Jalterel.CMS.Common;

namespace Jalterel.Framework
{
    public class HelperFactory
    {
        public static readonly HelperFactory Instance = new HelperFactory();

        public ObjectAssistant Assistant { get; } = new ObjectAssistant();

        public T GetHelper<T>() where T : new()
        {
            return new T();
        }
    }

    public static class We7Helper
    {
        public static readonly string EmptyGUID = Guid.Empty.ToString("B");

        public static string CreateNewID()
        {
            return Guid.NewGuid().ToString("B");
        }

        /// <summary>Writes a GUID as {xxxxxxxx-...}; anything else is returned as it is.</summary>
        public static string FormatToGUID(string id)
        {
            Guid g;
            return Guid.TryParse(id, out g) ? g.ToString("B") : id;
        }

        public static bool IsEmptyID(string id)
        {
            return string.IsNullOrEmpty(id) || FormatToGUID(id) == EmptyGUID;
        }

        public static bool IsNumber(string s)
        {
            int n;
            return int.TryParse(s, out n);
        }
    }
}

namespace Jalterel.Framework.Config
{
    public static class SiteConfigs
    {
        /// <summary>Reads ~/Config/site.config.</summary>
        public static Jalterel.CMS.Config.SiteConfig GetConfig()
        {
            using (var stream = File.OpenRead(Path.Combine(HttpRuntime.AppDomainAppPath, "Config", "site.config")))
            {
                return (Jalterel.CMS.Config.SiteConfig)new XmlSerializer(typeof(Jalterel.CMS.Config.SiteConfig)).Deserialize(stream);
            }
        }
    }
}

namespace Jalterel.CMS.Config
{
    public class SiteConfig
    {
        public bool SiteGroupEnabled { get; set; }
        public string SiteID { get; set; }
        public string AdministratorName { get; set; }
        public string AdministratorKey { get; set; }
    }
}

namespace Jalterel.Framework.Util
{
    public class MenuHelper : BaseHelper
    {
    }
}

namespace Jalterel.Framework.Orders
{
    public class OrderDescription
    {
        public string TableName { get; set; }
        public string TableDesc { get; set; }
    }

    public class CriteriaDescription
    {
        public string TableName { get; set; }
    }
}
