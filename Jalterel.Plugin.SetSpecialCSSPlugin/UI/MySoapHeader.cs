/*
 * A SOAP header with two public string fields, a user name and a password, for callers to fill.
 */
using System.Web.Services.Protocols;

namespace Jalterel.Plugin.SetSpecialCSSPlugin.UI
{
    /// <summary>
    /// 远程调用的身份信息：后台管理员的用户名和密码
    /// </summary>
    public class MySoapHeader : SoapHeader
    {
        public string UserName;

        public string PassWord;
    }
}
