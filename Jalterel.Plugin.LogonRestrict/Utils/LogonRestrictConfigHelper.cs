/*
 * Reads and writes single named values in the plugin's XML file, each kept as the text of a child
 * element under the root. ResetLogonRestrictConfig loads the file, updates or adds the element and
 * saves the whole document; GetLogonRestrictConfig loads and returns the text without saving.
 */
namespace Jalterel.Plugin.LogonRestrict.Utils
{
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Xml;
    using System.IO;
    /// <summary>
    /// 修改配置文件帮助类
    /// </summary>
    public class LogonRestrictConfigHelper 
    {
        /// <summary>
        /// Resolved once when the class is first used and needs HttpContext.Current, so first use
        /// must happen during a request.
        /// </summary>
        private static string configPath = HttpContext.Current.Server.MapPath("~/Plugins/LogonRestrict/UI/LogonRestrict.xml");
        
        /// <summary>
        /// 加载配置文件
        /// </summary>
        /// <returns></returns>
        public static XmlDocument LoadLogonRestrictConfig()
        {
            // A missing file gives null, not an empty document.
            if (File.Exists(configPath) == false)
            {
                return null;
            }

            XmlDocument XmlDoc = new XmlDocument();
            // With no resolver, loading does not fetch external resources such as a referenced
            // DTD.
            XmlDoc.XmlResolver = null;
            XmlDoc.Load(configPath);
            return XmlDoc;
        }

        /// <summary>
        /// 重置登录配置文件
        /// </summary>
        /// <param name="name"></param>
        /// <param name="value"></param>
        /// <remarks>A missing file or a failed save is not caught, so the caller does not report success.</remarks>
        public static void ResetLogonRestrictConfig(string name, string value)
        {
            XmlDocument XmlDoc = LoadLogonRestrictConfig();
            // The name is evaluated as an XPath relative to the root, so a plain name matches the
            // first child element of that name.
            XmlNode node = XmlDoc.DocumentElement.SelectSingleNode(name);               
            if (node == null)
            {
                XmlElement el = XmlDoc.CreateElement(name);
                el.InnerText = value;
                XmlDoc.DocumentElement.AppendChild(el);
            }                
            else
            {
                node.InnerText = value;
            }

            XmlDoc.Save(configPath);
        }

        /// <summary>
        /// 内容请求登录配置文件
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static string GetLogonRestrictConfig(string name)
        {
            try
            {



                XmlDocument XmlDoc = LoadLogonRestrictConfig();
                XmlNode node = XmlDoc.DocumentElement.SelectSingleNode(name);

                if (node == null)
                {
                    // The default element is added only to this in-memory copy and is never saved,
                    // so the file still lacks it on the next read.
                    XmlElement el1 = XmlDoc.CreateElement(name);
                    el1.InnerText = "false";
                    XmlDoc.DocumentElement.AppendChild(el1);

                    return "false";
                }

                return node.InnerText;
            }
            catch
            {
                // Any failure, including a missing file whose null document is dereferenced above,
                // gives the empty string, which callers comparing with "true" treat as false.
                return "";
            }
        }
    }
}
