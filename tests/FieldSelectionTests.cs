/*
 * Checks an admin handler that takes a table name inside a JSON query value and answers with a
 * JSON body holding a code and that table's fields with their sizes. Each test uses a client
 * signed in as the administrator. The sign-in test uses a fresh client with no cookies instead.
 */
using System.Net.Http;
using Xunit;

namespace Security.Tests
{
    [Collection("site")]
    public class FieldSelectionTests
    {
        const string Handler = "admin/DataControlUI/FieldControl/Order/OrdersSelection.ashx";
        readonly HttpClient admin;
        readonly SiteFixture site;

        public FieldSelectionTests(SiteFixture site)
        {
            this.site = site;
            admin = site.NewClient();
            // xUnit builds a new instance for every test, so each test gets its own freshly
            // signed-in client against the shared site.
            admin.SignIn("admin", "admin-key");
        }

        [Fact]
        public void NotSignedInGivesCode301()
        {
            // Get reads the body through GetStringAsync, which throws on a failing status. So the
            // refusal comes back as a successful response with code 301 in its JSON body.
            Assert.Contains("\"code\":301", site.NewClient().Get(Handler + "?act=orderInfo&orders={\"TableName\":\"LogonRegular\"}"));
        }

        [Fact]
        public void OrderInfoGivesTheTablesFieldsUpToTheSize()
        {
            string all = admin.Get(Handler + "?act=orderInfo&orders=" + System.Uri.EscapeDataString("{\"TableName\":\"LogonRegular\"}"));
            Assert.Contains("\"code\":200", all);
            Assert.Contains("\"Title\":{\"Size\":200}", all);
            Assert.Contains("\"FromTime\":{\"Size\":20}", all);

            // With size=20, Title (size 200) drops out and FromTime (size 20) stays. The limit
            // therefore keeps fields whose size is at most the given value.
            string small = admin.Get(Handler + "?act=orderInfo&size=20&orders=" + System.Uri.EscapeDataString("{\"TableName\":\"LogonRegular\"}"));
            Assert.DoesNotContain("\"Title\"", small);
            Assert.Contains("\"FromTime\":{\"Size\":20}", small);
        }

        [Fact]
        public void SearchInfoGivesTheCriteriaTablesFields()
        {
            string fields = admin.Get(Handler + "?act=searchInfo&criteria=" + System.Uri.EscapeDataString("{\"TableName\":\"RoleLogonRegular\"}"));
            Assert.Contains("\"code\":200", fields);
            Assert.Contains("\"LogonRegularId\":{\"Size\":40}", fields);
        }

        [Fact]
        public void UnknownTableOrUnreadableJsonGivesCode500()
        {
            Assert.Contains("\"code\":500", admin.Get(Handler + "?act=orderInfo&orders=" + System.Uri.EscapeDataString("{\"TableName\":\"Nothing\"}")));
            // "{TableName" is not valid JSON. Both an unknown table and unreadable JSON end in
            // code 500 rather than an HTTP error.
            Assert.Contains("\"code\":500", admin.Get(Handler + "?act=searchInfo&criteria=" + System.Uri.EscapeDataString("{TableName")));
        }
    }
}
