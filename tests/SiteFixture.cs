/*
 * Starts one copy of the site shared by every test in the site collection, and gives tests
 * separate HTTP clients and form helpers for it. The constructor climbs from the test binary's
 * folder to the folder holding Security.slnx, copies site/ there, and starts the server script. It
 * then polls Login.aspx until it answers. Dispose ends the server's process group and deletes the
 * copy. Pages posts forms the way ASP.NET expects, by sending the page's hidden inputs back with
 * the named fields overridden.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// Serves a fresh temporary copy of the built site/ with stubs/serve.sh on free ports, and ends
    /// the processes it started when the tests end.
    /// </summary>
    public sealed class SiteFixture : IDisposable
    {
        readonly string root = Path.Combine(Path.GetTempPath(), "security-site-" + Guid.NewGuid().ToString("N"));
        readonly Process server;
        public readonly string BaseUrl;

        public SiteFixture()
        {
            string repo = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(repo, "Security.slnx")))
            {
                // Trimming the trailing slash makes GetDirectoryName climb one folder instead of
                // only dropping the slash.
                repo = Path.GetDirectoryName(repo.TrimEnd('/'));
            }
            Process.Start("cp", $"-r \"{repo}/site\" \"{root}\"").WaitForExit();
            int port = FreePort();
            BaseUrl = "http://127.0.0.1:" + port + "/";
            // setsid runs the script in a new session, whose process group Dispose signals by this
            // process's ID.
            server = Process.Start(new ProcessStartInfo("setsid", $"bash \"{repo}/stubs/serve.sh\" {port} \"{root}\"") { UseShellExecute = false });
            // Up to 120 tries one second apart. Refused connections surface from .Result as
            // AggregateException and are ignored, and after the last try the constructor returns
            // either way.
            for (int i = 0; i < 120; i++)
            {
                try
                {
                    if (NewClient().GetAsync("Login.aspx").Result.StatusCode == HttpStatusCode.OK) break;
                }
                catch (AggregateException)
                {
                }
                Thread.Sleep(1000);
            }
        }

        static int FreePort()
        {
            while (true)
            {
                // Port 0 lets the system pick a free port.
                var first = new TcpListener(IPAddress.Loopback, 0);
                first.Start();
                int port = ((IPEndPoint)first.LocalEndpoint).Port;
                try
                {
                    // The port above it must be free too, or the loop tries again. So both the
                    // port and the port plus one were free when this returns.
                    var next = new TcpListener(IPAddress.Loopback, port + 1);
                    next.Start();
                    next.Stop();
                    return port;
                }
                catch (SocketException)
                {
                }
                finally
                {
                    // The first listener is released even on success, so the server can bind the
                    // port it returns.
                    first.Stop();
                }
            }
        }

        public HttpClient NewClient()
        {
            // Each client has its own cookies, so sign-ins stay apart. Redirects are not followed,
            // so SignIn can read the Location header.
            var handler = new HttpClientHandler { CookieContainer = new CookieContainer(), AllowAutoRedirect = false };
            return new HttpClient(handler) { BaseAddress = new Uri(BaseUrl) };
        }

        public string FilePath(string path)
        {
            return Path.Combine(root, path);
        }

        public void Dispose()
        {
            // kill reads a negative number as a process group. The -- keeps it from being taken
            // for an option.
            Process.Start("kill", "-TERM -- -" + server.Id).WaitForExit();
            server.WaitForExit(30000);
            Directory.Delete(root, true);
        }
    }

    /// <summary>
    /// Every test class marked Collection("site") shares one SiteFixture, and xUnit runs the tests
    /// of one collection one at a time.
    /// </summary>
    [CollectionDefinition("site")]
    public class SiteCollection : ICollectionFixture<SiteFixture>
    {
    }

    /// <summary>Pages as a browser uses them: a GET, then a postback with the page's hidden fields.</summary>
    public static class Pages
    {
        public static string Get(this HttpClient client, string path)
        {
            return client.GetStringAsync(path).Result;
        }

        /// <summary>Posts the form of page (fetched from path when null) with the given name, value pairs.</summary>
        public static HttpResponseMessage PostBack(this HttpClient client, string path, string page, params string[] fields)
        {
            // The pattern needs name, id and value in that order, as the page writes its hidden
            // inputs. Two inputs with the same name would make ToDictionary throw.
            var form = Regex.Matches(page ?? client.Get(path), "<input type=\"hidden\" name=\"([^\"]+)\" id=\"[^\"]*\" value=\"([^\"]*)\"")
                .Cast<Match>().ToDictionary(m => m.Groups[1].Value, m => m.Groups[2].Value);
            // Fields come as name, value pairs. A given name replaces the page's hidden value or
            // adds a new field.
            for (int i = 0; i < fields.Length; i += 2)
            {
                form[fields[i]] = fields[i + 1];
            }
            HttpResponseMessage response = client.PostAsync(path, new FormUrlEncodedContent(form)).Result;
            // Both 200 and a 302 redirect count as success. On anything else the assertion message
            // shows the response body.
            Assert.True(response.StatusCode == HttpStatusCode.OK || response.StatusCode == HttpStatusCode.Found, response.Content.ReadAsStringAsync().Result);
            return response;
        }

        public static string Post(this HttpClient client, string path, params string[] fields)
        {
            return client.PostBack(path, null, fields).Content.ReadAsStringAsync().Result;
        }

        /// <summary>Signs in at Login.aspx and gives where the sign-in leads.</summary>
        public static string SignIn(this HttpClient client, string name, string password)
        {
            // The sign-in answers with a redirect whose Location is the page it leads to. Without
            // a redirect, Location is null and this line throws.
            return client.PostBack("Login.aspx", null, "UserName", name, "Password", password, "SignInButton", "登录").Headers.Location.OriginalString;
        }
    }
}
