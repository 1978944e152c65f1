/*
 * Serves a logged-in admin HTTP request by returning, in a JSON envelope, the field properties of
 * a table the client picks. The "act" value chooses between the ordering description and the
 * criteria description. Each description is a JSON string taken from the query string, URL-decoded
 * and deserialized on first use. Its TableName selects the ObjectManager whose property dictionary
 * is serialized. An optional "size" query value drops properties larger than it. SearchInfo and
 * OrderInfos write through the Response field, so they depend on ProcessRequest having stored it
 * first.
 */
using System;
using System.Web;
using Newtonsoft.Json;
using System.Collections.Generic;
using Jalterel.Framework;
using Thinkment.Data;
using Jalterel.Framework.Orders;
using Jalterel.CMS.Accounts;

namespace Jalterel.CMS.Web.Admin.DataControlUI.FieldControl.Order
{
    /// <summary>
    /// OrdersSelection 的摘要说明
    /// </summary>
    public class OrdersSelection : IHttpHandler
    {

        /// <summary>
        /// Set by ProcessRequest and used by the writers; because the handler is not reusable,
        /// these fields and the caches below never outlive one request.
        /// </summary>
        HttpResponse Response;
        HttpRequest Request;
        private OrderDescription _orderDescription;
        private CriteriaDescription _criteriaDescription;
        private string _tableName;
        private string _orders;
        private string _criteria;

        public void ProcessRequest(HttpContext context)
        {
            // Callers who are not logged in get code 301; the content type is not set and no
            // parameters are read.
            if (!Security.IsAuthenticated())
            {
                context.Response.Write("{\"code\":301,\"message\":\"未登录\",\"result\":{}}");
                return;
            }
            context.Response.ContentType = "text/plain";
            Response = context.Response;
            Request = context.Request;
            string reqType = Request.RequestType.ToUpper();
            string act = string.Empty;

            try
            {
                // Only POST and GET supply an act. Any other verb leaves it empty, which matches
                // no case below, so no body is written.
                switch (reqType)
                {
                    case "POST":
                        act = Request.Form["act"];
                        break;
                    case "GET":
                        act = Request.QueryString["act"];
                        break;
                    default: break;
                }

                // An unknown or missing act also falls to the default, and the response body stays
                // empty.
                switch (act)
                {
                    //排序的字段
                    case "orderInfo":
                        this.OrderInfos();
                        break;
                    //查询的条件
                    case "searchInfo":
                        this.SearchInfo();
                        break;
                    default: break;
                }
                return;
            }
            catch (Exception)
            {
                // Any exception raised while reading the descriptions, resolving the table or
                // serializing ends here as a code 500 reply.
                Response.Write("{\"code\":500,\"message\":\"不能验证其参数\",\"result\":{}}");
                return;
            }
        }

        public OrderDescription OrderDescription
        {
            get
            {
                if (_orderDescription == null)
                {
                    _orderDescription = JsonConvert.DeserializeObject<OrderDescription>(this.Orders);
                }
                return _orderDescription;

            }
        }

        public CriteriaDescription CriteriaDescription
        {
            get
            {
                if (_criteriaDescription == null)
                {
                    _criteriaDescription = JsonConvert.DeserializeObject<CriteriaDescription>(this.Criteria);
                }
                return _criteriaDescription;
            }
        }

        /// <summary>
        /// Both branches share _tableName, so whichever description is read first fixes the name
        /// for the rest of the request. Any other descType returns the cached value, or null if
        /// nothing has been read yet.
        /// </summary>
        public string TableName(string descType)
        {
            switch (descType)
            {
                case "order":
                    if (string.IsNullOrEmpty(_tableName))
                    {
                        _tableName = this.OrderDescription.TableName;
                    }
                    break;
                case "criteria":
                    if (string.IsNullOrEmpty(_tableName))
                    {
                        _tableName = this.CriteriaDescription.TableName;
                    }
                    break;
                default: break;
            }
            return _tableName;
        }

        public string TableDesc
        {
            get
            {
                return this.OrderDescription.TableDesc;
            }
        }

        public string Orders
        {
            get
            {
                if (string.IsNullOrEmpty(_orders))
                {
                    // This is always read from the query string, even when act arrives in a POST
                    // form.
                    _orders = HttpUtility.UrlDecode(HttpContext.Current.Request.QueryString["orders"]);
                }
                return _orders;
            }
        }

        public string Criteria
        {
            get
            {
                if (string.IsNullOrEmpty(_criteria))
                {
                    _criteria = HttpUtility.UrlDecode(HttpContext.Current.Request.QueryString["criteria"]);
                }
                return _criteria;
            }
        }

        public int MaxSize
        {
            get
            {
                int size;
                // A missing or non-numeric "size" gives 0, which GetFieldObject treats as no size
                // limit.
                if (!int.TryParse(HttpContext.Current.Request.QueryString["size"], out size))
                {
                    return 0;
                }
                return size;
            }
        }

        public ObjectAssistant ObjectAssistant
        {
            get
            {
                return HelperFactory.Instance.Assistant;
            }
        }

        private void SearchInfo()
        {
            // The serialized result is spliced into a hand-built envelope string, so it must form
            // valid JSON on its own.
            Response.Write("{\"code\":200,\"message\":\"success\",\"result\":" + JsonConvert.SerializeObject(this.GetFieldObject(TableName("criteria"))) + "}");
        }

        private void OrderInfos()
        {
            Response.Write("{\"code\":200,\"message\":\"success\",\"result\":" + JsonConvert.SerializeObject(this.GetFieldObject(TableName("order"))) + "}");
        }

        /// <summary>
        /// Returns the whole property dictionary when MaxSize is 0. Otherwise it returns a new
        /// dictionary of the properties whose Size is at most MaxSize. For example, with size=50, a
        /// property of Size 20 is kept and one of Size 255 is dropped.
        /// </summary>
        private Dictionary<string, Property> GetFieldObject(string tablename)
        {
            ObjectManager odm = this.ObjectAssistant.DicForTable()[tablename];
            if (MaxSize == 0)
            {
                return odm.CurObject.PropertyDict;
            }

            if (odm != null)
            {
                Dictionary<string, Property> dic = new Dictionary<string, Property>();
                foreach (KeyValuePair<string, Property> fl in odm.CurObject.PropertyDict)
                {
                    // MaxSize re-parses the query string on each access, so the limit is read
                    // again for every property.
                    if (fl.Value.Size <= MaxSize)
                    {
                        dic.Add(fl.Key, fl.Value);
                    }
                }
                return dic;
            }
            else
            {
                return null;
            }

        }

        private string GetOrderJSON(Thinkment.Data.Order order)
        {
            //序列化为JSON
            return JsonConvert.SerializeObject(order);
        }

        /// <summary>
        /// Returning false makes ASP.NET create a new handler for each request, which the
        /// per-request fields and caches rely on.
        /// </summary>
        public bool IsReusable
        {
            get
            {
                return false;
            }
        }
    }
}
