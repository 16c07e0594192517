/*
 * Serves a shipping-integration endpoint for the provider named in the "Provider" query value.
 * Requests must carry Basic credentials, which ShippingApi.AuthorizeShipCredentials checks for
 * that provider. With "action=export", order XML from ShippingApi.GetOrders is written back,
 * filtered by optional job number, shipment number and date range. With "action=shipnotify", the
 * posted XML goes to ShippingApi.UpdateOrder. Only "alneto" and "shipleap" (case-insensitive) are
 * served; any other action answers "200 Success".
 */
using System;
using System.Data;
using System.Web;
using System.Security.Cryptography;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Web.Profile;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Xml.Linq;
using System.Web.SessionState;

public partial class ShipApiListener : System.Web.UI.Page
{

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!WebUser.CanXML())
        {
            return;
        }

        HttpContext context = HttpContext.Current;
        ShippingApi shipApi = new ShippingApi();

        // The provider must be present before authentication, because credentials are checked per
        // provider.
        if (Request.QueryString["Provider"] == null)
        {
            Response.Write("No Provider Found");

            return;
        }

        string provider = HttpUtility.UrlDecode(Request.QueryString["Provider"]);

        string authHeader = context.Request.Headers["Authorization"];

        // The header must begin with "Basic". The text after "Basic " is base64 of
        // "user:password", decoded as ISO-8859-1.
        if (authHeader != null && authHeader.StartsWith("Basic"))
        {
            string encodedUsernamePassword = authHeader.Substring("Basic ".Length).Trim();
            Encoding encoding = Encoding.GetEncoding("iso-8859-1");
            string usernamePassword = encoding.GetString(Convert.FromBase64String(encodedUsernamePassword));
            // The username is the text before the first colon and the password is everything after
            // it, so "ops:a:b" gives user "ops" and password "a:b". With no colon, IndexOf returns
            // -1 and both parts become the whole string.
            string username = usernamePassword.Split(':')[0];
            string password = usernamePassword.Substring(usernamePassword.IndexOf(":") + 1);

            if (!shipApi.AuthorizeShipCredentials(username, password, provider))
            {
                Response.StatusCode = 401;
                Response.Write("401: Username or Password is Incorrect");
                return;
            }
        }
        else
        {
            // A missing or non-Basic header gets 403, while wrong credentials get 401 above.
            Response.StatusCode = 403;
            Response.Write("403: No Basic Auth Found");
            return;
        }

        string action = Request.QueryString["action"];

        //Orders belng pulled from PlanWeb
        if (action == "export")
        {
            int shipment_number = 0;
            // Keeps the decoded text up to its first space and parses that, so "1234 X" gives
            // 1234. Anything non-numeric falls back to 0, as does an absent value.
            if (Request.QueryString["ShipmentNumber"] != null)
                shipment_number = Int32.TryParse(HttpUtility.UrlDecode(Request.QueryString["ShipmentNumber"]).Split(' ')[0], out shipment_number) ? shipment_number : 0;
            int order_number = 0;
            if (Request.QueryString["JobNumber"] != null)
                order_number = Int32.TryParse(HttpUtility.UrlDecode(Request.QueryString["JobNumber"]).Split(' ')[0], out order_number) ? order_number : 0;
            string sd = "";
            string ed = "";

            // end_date is read only when start_date is present. Both are cut at their first space,
            // so a value with a time part keeps only the date part.
            if (Request.QueryString["start_date"] != null)
            {
                sd = HttpUtility.UrlDecode(Request.QueryString["start_date"]).Split(' ')[0];
                ed = HttpUtility.UrlDecode(Request.QueryString["end_date"]).Split(' ')[0];
            }

            string exportXML = "";
            switch (provider.ToLower())
            {
                case "alneto":
                case "shipleap":
                    exportXML = shipApi.GetOrders(sd, ed, order_number, shipment_number, provider);
                    break;
                default:
                    // Only the body text says 405; the HTTP status stays at its default of 200.
                    Response.Write("405 Provider Not Supported");
                    return;
            }

            Response.Write(exportXML);
            return;
        }

        //  Ship notifications being sent in to PlanWeb
        else if (action == "shipnotify")
        {
            // The body is loaded as XML straight from the request stream; a body that is not
            // well-formed XML makes XDocument.Load throw.
            XDocument Updatexml = XDocument.Load(Request.InputStream);

            switch (provider.ToLower())
            {
                case "alneto":
                case "shipleap":
                    if (shipApi.UpdateOrder(Updatexml, provider))
                    {
                        Response.Write("200 Success");
                        return;
                    }
                    // A failed update ends with status 500 and no body text once the switch exits.
                    Response.StatusCode = 500;
                    break;
                default:
                    Response.Write("405 Provider Not Supported");
                    return;
            }
        }
        else
        {
            // A missing or unknown action is answered as success.
            Response.StatusCode = 200;
            Response.Write("200 Success");
            return;
        }

    }
}
