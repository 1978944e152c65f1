// Stand-in for the host CMS (not part of this project): its base page and control, helpers,
// enums, plug-in descriptor and message control, with only the members that the parts call.
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Xml.Linq;
using Jalterel.CMS.Accounts;
using Jalterel.Framework;
using Thinkment.Data;

namespace Jalterel.CMS
{
    /// <summary>Calls Initialize() on the first load of the page, not on a postback.</summary>
    public class BasePage : Page
    {
        protected HelperFactory HelperFactory
        {
            get { return HelperFactory.Instance; }
        }

        protected IAccountHelper AccountHelper
        {
            get { return AccountFactory.CreateInstance(); }
        }

        protected virtual void Initialize()
        {
        }

        protected override void OnLoad(EventArgs e)
        {
            if (!IsPostBack)
            {
                Initialize();
            }
            base.OnLoad(e);
        }
    }

    public class BaseUserControl : UserControl
    {
        protected HelperFactory HelperFactory
        {
            get { return HelperFactory.Instance; }
        }
    }

    public static class AccountFactory
    {
        public static IAccountHelper CreateInstance()
        {
            return new Jalterel.CMS.AccountPlugins.XmlAccountHelper();
        }
    }
}

namespace Jalterel.CMS.Common
{
    public class BaseHelper
    {
        public ObjectAssistant Assistant
        {
            get { return HelperFactory.Instance.Assistant; }
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class HelperAttribute : Attribute
    {
        public HelperAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }
}

namespace Jalterel.CMS.Common.Enum
{
    public enum OwnerRank
    {
        Admin = 0,
        Normal = 1,
        All = 100
    }
}

namespace Jalterel.CMS.Common.PluginManager
{
    /// <summary>A plug-in's descriptor, Plugin.xml: &lt;Plugin IsInstalled="true" /&gt;.</summary>
    public class PluginInfo
    {
        public PluginInfo(string path)
        {
            IsInstalled = (bool?)XDocument.Load(path).Root.Attribute("IsInstalled") == true;
        }

        public bool IsInstalled { get; }
    }
}

namespace Jalterel.CMS.Controls
{
    public class MessagePanel : Label
    {
        public void ShowMessage(string message)
        {
            Text = message;
        }
    }
}
