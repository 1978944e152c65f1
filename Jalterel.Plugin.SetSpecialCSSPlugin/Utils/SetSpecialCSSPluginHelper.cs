/*
 * Adds a link to the edited stylesheet to a page head when the flag in the XML file used by the
 * settings pages is "true". csspath is the same stylesheet file that those pages read and write.
 */
using System;
using Jalterel.Framework;
using System.Web.SessionState;
using System.Web;
using System.Web.UI.HtmlControls;
using System.Web.UI;
using System.IO;
using System.Xml;
using Jalterel.CMS.Common;
using Jalterel.CMS;

namespace Jalterel.Plugin.SetSpecialCSSPlugin.Utils
{
    [Serializable]
    [Helper("Jalterel.SetSpecialCSSPluginHelper")]
    public class SetSpecialCSSPluginHelper : BaseHelper
    {
        /// <summary>
        /// Set once, when the class is first used, from the request that is active at that time.
        /// </summary>
        public static string csspath = HttpContext.Current.Server.MapPath("~/Plugins/SetSpecialCSSPlugin/UI/special.css");

        public static void SetSpecialCss(HtmlHead header)
        {
            string path = HttpContext.Current.Server.MapPath("~/Plugins/SetSpecialCSSPlugin/UI/SpecialCSS.xml");
            // With no settings file yet, the page gets no link.
            if (!File.Exists(path))
            {
                return;
            }
            XmlDocument xDoc = new XmlDocument();

            xDoc.Load(path);

            string isUsed = "";
            XmlNode isUsedNode = xDoc.DocumentElement.SelectSingleNode("IsUsed");
            if (isUsedNode == null)
            {
                XmlElement xe1 = xDoc.CreateElement("IsUsed");
                xe1.InnerText = "false";
                xDoc.DocumentElement.AppendChild(xe1);
                isUsed = "false";
            }
            else
            {
                isUsed = isUsedNode.InnerText;
            }
            if (isUsed.Equals("true"))
            {
                HtmlLink link = new HtmlLink();
                link.Attributes.Add("type", "text/css");
                link.Attributes.Add("rel", "stylesheet");
                // The href is resolved against the application root; for example, an application
                // at /site gets /site/Plugins/SetSpecialCSSPlugin/UI/special.css.
                link.Attributes.Add("href", VirtualPathUtility.ToAbsolute("~/Plugins/SetSpecialCSSPlugin/UI/special.css"));
                header.Controls.Add(link);
            }
        }
    }
}
