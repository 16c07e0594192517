/*
 * Serves the shipping endpoint for the fixed provider name "ShipStation". Basic credentials are
 * checked with ShippingApi.AuthorizeShipCredentials. With "action=export", order XML from
 * GetShipStationOrders for a date range is written back. With "action=shipnotify", the posted XML
 * goes to ShipStationUpdateOrder. Any other action answers "200 Success".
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

public partial class ShipStationListener : System.Web.UI.Page
{

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!WebUser.CanXML())
        {
            return;
        }

        HttpContext context = HttpContext.Current;


        ShippingApi shipStationApi = new ShippingApi();

        string authHeader = context.Request.Headers["Authorization"];
        
        // This is the same Basic-auth parsing as the provider listener: the username comes before
        // the first colon and the password after it, checked under "ShipStation".
        if (authHeader != null && authHeader.StartsWith("Basic"))
        {
            string encodedUsernamePassword = authHeader.Substring("Basic ".Length).Trim();
            Encoding encoding = Encoding.GetEncoding("iso-8859-1");
            string usernamePassword = encoding.GetString(Convert.FromBase64String(encodedUsernamePassword));
            string username = usernamePassword.Split(':')[0];
            string password = usernamePassword.Substring(usernamePassword.IndexOf(":") + 1);

            if (!shipStationApi.AuthorizeShipCredentials(username, password, "ShipStation"))
            {
                Response.StatusCode = 401;
                Response.Write("401: Username or Password is Incorrect");
                return;
            }
        }
        else
        {
            // A missing or non-Basic header gets 403; wrong credentials get 401 above.
            Response.StatusCode = 403;
            Response.Write("403: No Basic Auth Found");
            return;
        }



        // ORDERS BEING PULLED FROM PLANWEB
        string action = Request.QueryString["action"];

        if (action == "export")
        {

            // Both start_date and end_date must be in the query for export. Each is URL-decoded
            // and cut at its first space to keep only the date part.
            string sd = HttpUtility.UrlDecode(Request.QueryString["start_date"]).Split(' ')[0];
            string ed = HttpUtility.UrlDecode(Request.QueryString["end_date"]).Split(' ')[0];

            string exportXML = shipStationApi.GetShipStationOrders(sd, ed);
            Response.Write(exportXML);
            return;
        }

        //  SHIP NOTIFICATIONS BEING SENT INTO PLANWEB
        else if (action == "shipnotify")
        {
            // A body that is not well-formed XML makes XDocument.Load throw.
            XDocument Updatexml = XDocument.Load(Request.InputStream);

            if (shipStationApi.ShipStationUpdateOrder(Updatexml))
            {
                Response.Write("200 Success");
                return;
            }
            // A failed update gets status 500 and no body text.
            Response.StatusCode = 500;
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
