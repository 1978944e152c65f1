/*
 * Admin page for a stylesheet and its on/off flag. Initialize reads the flag through GetConfig
 * into two radio buttons and loads the stylesheet text into a text box. SaveButton_Click stores
 * the flag through ResetConfig and then writes the text back to the file. The static LoadConfig,
 * ResetConfig and GetConfig share one XML file whose root element holds one child element per
 * setting.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.IO;
using Jalterel.Plugin.SetSpecialCSSPlugin.Utils;
using System.Xml;

namespace Jalterel.Plugin.SetSpecialCSSPlugin.UI
{
    public partial class SpecialCSS : Jalterel.CMS.BasePage
    {
        /// <summary>
        /// Being static, this is set once, when the class is first used, from the request running
        /// then; every later call reuses that physical path.
        /// </summary>
        private static string configPath = HttpContext.Current.Server.MapPath("~/Plugins/SetSpecialCSSPlugin/UI/SpecialCSS.xml");

        protected void Page_Load(object sender, EventArgs e)
        {

        }

        protected override void Initialize()
        {
            // Only the exact, case-sensitive text "true" selects IsUsedTrue. A missing node gives
            // "false" and a read error gives "", and both select IsUsedFalse.
            if (GetConfig("IsUsed").Equals("true"))
            {
                IsUsedTrue.Checked = true;
            }
            else
            {
                IsUsedFalse.Checked = true;
            }
            string css = "";
            string line = "";
            StreamReader myReader = new StreamReader(SetSpecialCSSPluginHelper.csspath, System.Text.Encoding.UTF8);
            // The loop ends when ReadLine returns null, so the last null adds nothing; a line
            // break goes back between two lines, so the text keeps the file's lines.
            while (line != null)
            {
                line = myReader.ReadLine();
                css += line;
                if (myReader.Peek() >= 0)
                {
                    css += Environment.NewLine;
                }
            }
            myReader.Close();
            cssTextBox.Text = css;
        }

        protected void SaveButton_Click(object sender, EventArgs e)
        {
            // If neither radio button is checked, the flag is stored as "false".
            if (IsUsedTrue.Checked)
            {
                ResetConfig("IsUsed", "true");
            }
            else
            {
                ResetConfig("IsUsed", "false");
            }

            // Saves whatever text is in the box, overwriting the whole file; the flag above is
            // stored first, and an error there stops the save before this.
            using (StreamWriter sw = new StreamWriter(SetSpecialCSSPluginHelper.csspath, false, System.Text.Encoding.UTF8))
            {
                sw.Write(cssTextBox.Text);
                sw.Flush();
                sw.Close();
            }
            Messages.ShowMessage("设置成功！");
        }

        public static System.Xml.XmlDocument LoadConfig()
        {
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            // A missing file is created with an empty configuration root, so callers always find a
            // root element, and even a read through GetConfig creates the file.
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

        /// <summary>
        /// An error while loading or saving is not caught, so the page does not report success.
        /// </summary>
        public static void ResetConfig(string name, string value)
        {
            System.Xml.XmlDocument doc = LoadConfig();
            // The name is an XPath relative to the root, so "IsUsed" matches a direct child
            // element. On a new file, ResetConfig("IsUsed", "true") leaves
            // <configuration><IsUsed>true</IsUsed></configuration>.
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
            doc.Save(configPath);
        }

        public static string GetConfig(string name)
        {
            try
            {
                System.Xml.XmlDocument doc = LoadConfig();
                System.Xml.XmlNode xn = doc.DocumentElement.SelectSingleNode(name);
                // A missing setting reads as "false"; the element is added only to the in-memory
                // document, which is not saved here.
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
                return "";
            }
        }
    }        
}
