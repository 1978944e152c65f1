using System;
using System.Web;
using System.Web.Services;
using System.Web.Services.Protocols;
using Jalterel.Framework.Util;
using System.IO;
using System.Security.Cryptography;
using Jalterel.Framework.Config;
using Jalterel.CMS.Accounts;
using Jalterel.Framework;
using System.Xml;
using Jalterel.Plugin.SetSpecialCSSPlugin.Utils;

namespace Jalterel.Plugin.SetSpecialCSSPlugin.UI
{
    /// <summary>
    /// 远程设置特殊样式的 Web 服务
    /// </summary>
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.ComponentModel.ToolboxItem(false)]
    public class RemoteSetSpecialCSS : System.Web.Services.WebService
    {
        /// <summary>
        /// Resolved when the service instance is created, so it needs a live HttpContext; the page
        /// and the helper map the same file.
        /// </summary>
        private string configPath = HttpContext.Current.Server.MapPath("~/Plugins/SetSpecialCSSPlugin/UI/SpecialCSS.xml");

        public MySoapHeader header;
        
        [WebMethod]
        public string HelloWorld()
        {
            return "Hello World";
        }

        /// <summary>
        /// 把客户端的样式上传到服务器
        /// </summary>
        /// <returns>true:上传成功 false:上传失败</returns>
        [WebMethod]
        [SoapHeader("header")]
        public bool UploadFile(string css, bool IsEnabled)
        {
            // Credentials come only from the SOAP header; a call without it or that fails the
            // check returns false and changes neither the flag nor the stylesheet.
            if (header == null || !CheckAdmin(header.UserName, header.PassWord))
            {
                return false;
            }
            // The flag is saved before the CSS is written, so a failed write below still leaves
            // the new on/off state in place; a flag that cannot be saved returns false.
            bool saved;
            if (IsEnabled)
            {
                saved = ResetConfig("IsUsed", "true");
            }
            else
            {
                saved = ResetConfig("IsUsed", "false");
            }
            if (!saved)
            {
                return false;
            }
            try
            {
                // false means overwrite: the uploaded text replaces the whole stylesheet rather
                // than being appended. using closes the file when a write fails too.
                using (StreamWriter writer = new StreamWriter(SetSpecialCSSPluginHelper.csspath, false, System.Text.Encoding.UTF8))
                {
                    writer.Write(css);
                    writer.Flush();
                    writer.Close();
                }

                return true;
            }
            catch (Exception)
            {
                // Any write error is reported to the caller only as false, with no detail.
                return false;
            }
        }

        /// <summary>
        /// 验证后台用户信息
        /// </summary>
        /// <returns></returns>
        private bool CheckAdmin(string loginName, string password)
        {
            string configKey = SiteConfigs.GetConfig().AdministratorKey;

            // The login name is matched ignoring case, while the password must match the
            // configured key exactly, case included.
            return (String.Compare(loginName, SiteConfigs.GetConfig().AdministratorName, true) == 0 &&
                String.Compare(password, configKey, false) == 0);
        }

        protected MenuHelper MenuHelper
        {
            get
            {
                return HelperFactory.Instance.GetHelper<MenuHelper>();
            }
        }

        /// <summary>
        /// 用户操作对象
        /// </summary>
        protected IAccountHelper AccountHelper
        {
            get
            {
                return Jalterel.CMS.AccountFactory.CreateInstance();
            }
        }

        /// <summary>
        /// Creates an empty &lt;configuration&gt; file on first use, so callers can always rely on
        /// a DocumentElement.
        /// </summary>
        public System.Xml.XmlDocument LoadConfig()
        {
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            if (!System.IO.File.Exists(configPath))
            {
                System.Xml.XmlNode root = doc.CreateElement("configuration");
                doc.AppendChild(root);
                doc.Save(configPath);
            }
            else
                doc.Load(configPath);
            return doc;
        }

        public bool ResetConfig(string name,string value)
        {
            try
            {
                System.Xml.XmlDocument doc = LoadConfig();
                // name is used as an XPath expression relative to the root, so it must be a plain
                // element name such as "IsUsed".
                System.Xml.XmlNode xn = doc.DocumentElement.SelectSingleNode(name);
                if (xn == null)
                {
                    XmlElement xe1 = doc.CreateElement(name);
                    xe1.InnerText = value;
                    doc.DocumentElement.AppendChild(xe1);
                }
                else
                {
                    xn.InnerText = value;
                }
                // An error while loading or saving gives false, and the old value stays.
                doc.Save(configPath);
                return true;
            }
            catch
            {
                return false;
            }
        }

        public string GetConfig(string name)
        {
            try
            {
                System.Xml.XmlDocument doc = LoadConfig();
                System.Xml.XmlNode xn = doc.DocumentElement.SelectSingleNode(name);
                // The default element is added only in memory and never saved; a missing setting
                // reads as "false" each time.
                if (xn == null)
                {
                    XmlElement xe1 = doc.CreateElement(name);
                    xe1.InnerText = "false";
                    doc.DocumentElement.AppendChild(xe1);
                    return "false";
                }
                return xn.InnerText;
            }
            catch
            {
                // An empty string, not "false", signals a read error; callers comparing with
                // "true" treat both as off.
                return "";
            }
        }
    }
}
