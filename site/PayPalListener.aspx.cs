/*
 * Receives PayPal webhook posts and records a paid invoice once for each event id. It first
 * requires WebUser.CanXML, then builds a PayPal SDK configuration from the first row of the Paypal
 * table. It gets an access token and reads the raw request body. In live mode it validates the
 * event's signature. It then fetches the event from PayPal by id and acts only on
 * INVOICING.INVOICE.PAID, checking Payments for an existing Reference before calling
 * DataBase.PaypalInvoicePaid. Numbered steps go to the JSON log and outcomes to the PayPal log, so
 * a request's progress can be traced by how far the numbers reach.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data;

// PayPal SDK
using PayPal.Api;
using Newtonsoft.Json;
using PayPal;
using System.Data.OleDb;
using Newtonsoft.Json.Linq;
using System.Net;
using System.Net.Http;

public partial class PayPalListener : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {        
        if (!WebUser.CanXML()) { return; }        // no one logged in or allowed

        // The numbers 1 to 7 mark the stages in order; a missing number shows where a request
        // stopped.
        Files.WritePayPalLogJson("1. " + DateTime.Now.ToString() + ":Receieved Request---------------------------");
        if (Request.HttpMethod == "POST")
        {
            Files.WritePayPalLogJson("2. " + DateTime.Now.ToString() + ": Receieved Post");
            DataSet dataset = new DataSet("dataset");
            OleDbConnection myConnection = new OleDbConnection(DataBase.GetConnectionString());
            DataTable table = DataBase.GetDataTable("SELECT * FROM Paypal", "dataset");
            // Only the first row of Paypal is used. With no rows this indexer throws, and no
            // handler in this method catches it.
            DataRow paypalRow = table.Rows[0];
            string restClientId = paypalRow["RestClientID"].ToString();
            string restClientSecret = paypalRow["RestSecret"].ToString();
            string webhookID = paypalRow["WebhookID"].ToString();
            string sandboxMode = paypalRow["SandboxMode"].ToString();
            Dictionary<string, string> sdkConfig = new Dictionary<string, string>();
            // Only the exact text "1" selects sandbox; any other value, empty included, selects
            // live.
            if (sandboxMode == "1")
            {
                sdkConfig.Add("mode", "sandbox");
            }
            else
            {
                sdkConfig.Add("mode", "live");
            }
            sdkConfig.Add("clientId", restClientId);
            sdkConfig.Add("clientSecret", restClientSecret);
            sdkConfig.Add("webhook.id", webhookID);

            Files.WritePayPalLogJson("3. " + DateTime.Now.ToString() + ":Config created");
            //Get Access Token

            string accessToken;
            APIContext apiContext;
            try
            {
                // A new token is fetched on every post. Only PayPalException is caught here, with
                // a 500 status.
                accessToken = new OAuthTokenCredential(sdkConfig).GetAccessToken();
                apiContext = new APIContext(accessToken);
                apiContext.Config = sdkConfig;
                Files.WritePayPalLogJson("4. " + DateTime.Now.ToString() + ":Created Access Token");
            }
            catch (PayPal.PayPalException exception)
            {
                Files.WritePayPalLogJson("General Exception in OAuthToken");
                Files.WritePayPalLogJson(exception.Message);
                Files.WritePayPalLogJson(exception.InnerException?.Message);
                Response.StatusCode = 500;
                Response.Write(new HttpResponseMessage(HttpStatusCode.InternalServerError));
                return;
            }
            // Extract webhook headers

            var headers = Request.Headers;
            Files.WritePayPalLogJson("Request Headers: " + Request.Headers.ToString());
            // Extract event body from request stream

            string requestBody = string.Empty;
            Files.WritePayPalLogJson("...Attempting to load input stream");
            using (StreamReader reader = new StreamReader(Request.InputStream))
            {
                // Rewinds the stream so the whole body is read, even if something else read from
                // it earlier.
                Request.InputStream.Position = 0;
                requestBody = reader.ReadToEnd();
            }
            Files.WritePayPalLogJson(requestBody);
            // Validate event signature

            try
            {
                bool isValidEvent;
                if (sdkConfig["mode"] == "sandbox")
                {
                    isValidEvent = true;
                }
                else
                {
                    isValidEvent = WebhookEvent.ValidateReceivedEvent(apiContext, headers, requestBody, "");
                }
                if (isValidEvent)
                {
                    //Event is valid

                    Files.WritePayPalLogJson("5. " + DateTime.Now.ToString() + ":Webhook Event Validated");
                        JObject jObject = JObject.Parse(requestBody);
                        // The body must hold resource.invoice.payments. If any of these keys is
                        // missing, the indexers give null and the next steps throw a non-PayPal
                        // exception that this handler does not catch.
                        JArray array = (JArray)jObject["resource"]["invoice"]["payments"];
                        // The newest payment is taken as the last entry; with three payments the
                        // index is 2.
                        var lastPayment = array.Count - 1;
                        string id = jObject["id"].ToString();
                        // The event type comes from PayPal's own copy of the event, fetched by id,
                        // not from the posted body.
                        WebhookEvent webhookEvent = WebhookEvent.Get(apiContext, id);
                        // Other event types are not recorded but still get the OK text below.
                        switch (webhookEvent.event_type)
                        {
                            case "INVOICING.INVOICE.PAID":
                                Files.WritePayPalLogJson("6. " + DateTime.Now.ToString() + ":Adding to Database");
                                string invoiceID = (string)jObject["resource"]["invoice"]["id"];
                                string amount = (string)jObject["resource"]["invoice"]["payments"][lastPayment]["amount"]["value"];
                                string referenceID = (string)jObject["id"];

                                DataTable dt = new DataTable("dataset");
                                // The event id is the duplicate key, so a resent event is recorded
                                // once. The connection is left closed; Fill opens and closes it by
                                // itself.
                                using (OleDbCommand cmd = new OleDbCommand("SELECT * FROM Payments WHERE Reference = ?", myConnection))
                                {
                                    // A null id becomes DBNull, and Reference = NULL matches no
                                    // row, so such an event would be treated as new.
                                    cmd.Parameters.AddWithValue("@Reference", (object)referenceID ?? DBNull.Value);
                                    using (OleDbDataAdapter adapter = new OleDbDataAdapter(cmd))
                                    {
                                        adapter.Fill(dt);
                                    }
                                }
                                if (dt.Rows.Count < 1) {  // didn't find a matching reference so add
                                    DataBase.PaypalInvoicePaid(invoiceID, amount, referenceID);
                                    Files.WritePayPalLogJson("7. " + DateTime.Now.ToString() + ":ID ADDED: " + referenceID);
                                    string sLogMsg = "{0}\t{1}\t{2}\t{3}";
                                    string sMsg = String.Format(sLogMsg, DateTime.Now.ToString(), "Paypal Webhook", "InvoiceID:" + invoiceID, "Paid:" + amount);
                                    Files.WritePayPalLog(sMsg);
                                }
                                else {
                                    Files.WritePayPalLogJson("7. " + DateTime.Now.ToString() + ":ID NOT ADDED(Duplicate): " + referenceID);
                                    string sLogMsg = "{0}\t{1}\t{2}\t{3}";
                                    string sMsg = String.Format(sLogMsg, DateTime.Now.ToString(), "Paypal Webhook", "InvoiceID:" + invoiceID, "Duplicate Event Received and not processed.");
                                    Files.WritePayPalLog(sMsg);

                                }
                                break;
                        }
                        // Response.Write of an object writes its ToString text. The status stays
                        // at the default 200.
                        Response.Write(new HttpResponseMessage(HttpStatusCode.OK));
                }
                else
                {
                    // Event is not validated
                    string sLogMsg = "{0}\t{1}\t{2}";
                    string sMsg = String.Format(sLogMsg, DateTime.Now.ToString(), "Paypal Webhook", "FAILED: Validation failed");
                    Files.WritePayPalLog(sMsg);
                    Response.StatusCode = 401;
                    Response.Write(new HttpResponseMessage(HttpStatusCode.Unauthorized));
                    Response.Write("Response validation has failed");
                }
            }
            catch (PayPal.PayPalException exception)
            {
                var errorMessage = exception.ToString();
                string sLogMsg = "{0}\t{1}\t{2}";
                string sMsg = String.Format(sLogMsg, DateTime.Now.ToString(), "Paypal Webhook", "FAILED: " + errorMessage);
                Files.WritePayPalLog(sMsg);
                Response.StatusCode = 500;
                Response.Write(new HttpResponseMessage(HttpStatusCode.InternalServerError));
            }
        }
        else
        {
            // Handle non-POST requests
            Response.Write("200 Success");
        }
    }
}
