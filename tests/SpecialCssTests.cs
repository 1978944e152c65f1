/*
 * Drives the special-CSS plugin of a running site end to end: Save posts the settings page, Call
 * and Upload post to the SOAP service, and each test reads the page back to check the stored flag
 * and text. Each test instance gets its own HttpClient from the shared site fixture, and each test
 * calls Save before it reads the page.
 */
using System.IO;
using System.Net.Http;
using System.Text;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The collection attribute makes xUnit share one SiteFixture with these tests and run them one
    /// at a time, which matters because every test changes the same stored setting.
    /// </summary>
    [Collection("site")]
    public class SpecialCssTests
    {
        const string Page = "Plugins/SetSpecialCSSPlugin/UI/SpecialCSS.aspx";
        readonly SiteFixture site;
        readonly HttpClient browser;

        public SpecialCssTests(SiteFixture site)
        {
            this.site = site;
            browser = site.NewClient();
        }

        void Save(bool on, string css)
        {
            // Asserting on the success message here makes a save that the page rejects fail at
            // this step, not at a later read.
            Assert.Contains("设置成功！", browser.Post(Page, "IsUsed", on ? "IsUsedTrue" : "IsUsedFalse", "cssTextBox", css, "SaveButton", "保存"));
        }

        string Call(string action, string header, string body)
        {
            var request = new HttpRequestMessage(HttpMethod.Post, "Plugins/SetSpecialCSSPlugin/UI/RemoteSetSpecialCSS.asmx")
            {
                Content = new StringContent("<soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Header>" + header
                    + "</soap:Header><soap:Body>" + body + "</soap:Body></soap:Envelope>", Encoding.UTF8, "text/xml")
            };
            // SOAP 1.1 routes the call by this quoted action URI, so it must match the namespace
            // used in the body.
            request.Headers.Add("SOAPAction", "\"http://tempuri.org/" + action + "\"");
            return browser.SendAsync(request).Result.Content.ReadAsStringAsync().Result;
        }

        string Upload(string name, string key, string css)
        {
            return Call("UploadFile", "<MySoapHeader xmlns=\"http://tempuri.org/\"><UserName>" + name + "</UserName><PassWord>" + key + "</PassWord></MySoapHeader>",
                "<UploadFile xmlns=\"http://tempuri.org/\"><css>" + css + "</css><IsEnabled>true</IsEnabled></UploadFile>");
        }

        [Fact]
        public void PageSavesTheTextAndTheFlagAndShowsThemAgain()
        {
            Save(true, "body { color: red; }");
            string page = browser.Get(Page);
            Assert.Contains("value=\"IsUsedTrue\" checked=\"checked\"", page);
            Assert.Contains("body { color: red; }</textarea>", page);

            Save(false, "p { margin: 0; }");
            page = browser.Get(Page);
            Assert.Contains("value=\"IsUsedFalse\" checked=\"checked\"", page);
            Assert.Contains("p { margin: 0; }</textarea>", page);

            // The regex accepts either line ending, since the textarea may send CRLF back as LF.
            Save(false, "a { color: red; }\r\nb { color: blue; }");
            Assert.Matches("a \\{ color: red; \\}\r?\nb \\{ color: blue; \\}</textarea>", browser.Get(Page));
        }

        [Fact]
        public void UploadFileNeedsTheAdministratorsNameAndKey()
        {
            Assert.Contains("Hello World", Call("HelloWorld", "", "<HelloWorld xmlns=\"http://tempuri.org/\" />"));
            Save(false, "p { margin: 0; }");

            // The lower-case name with the upper-case key is refused, and the flag saved just
            // before stays off, so a refused upload changes nothing.
            Assert.Contains("<UploadFileResult>false</UploadFileResult>", Upload("admin", "ADMIN-KEY", "h1 { color: blue; }"));
            Assert.Contains("value=\"IsUsedFalse\" checked=\"checked\"", browser.Get(Page));

            Assert.Contains("<UploadFileResult>true</UploadFileResult>", Upload("Admin", "admin-key", "h1 { color: blue; }"));
            Assert.Contains("value=\"IsUsedTrue\" checked=\"checked\"", browser.Get(Page));
            // An accepted upload also writes the text to special.css on disk, read here through
            // the fixture's path.
            Assert.Equal("h1 { color: blue; }", File.ReadAllText(site.FilePath("Plugins/SetSpecialCSSPlugin/UI/special.css")));
        }

        [Fact]
        public void FrontPageLinksTheStylesheetOnlyWhileItIsOn()
        {
            Save(true, "body { color: red; }");
            Assert.Contains("href=\"/Plugins/SetSpecialCSSPlugin/UI/special.css\"", browser.Get("Default.aspx"));
            Save(false, "body { color: red; }");
            Assert.DoesNotContain("special.css", browser.Get("Default.aspx"));
        }
    }
}
