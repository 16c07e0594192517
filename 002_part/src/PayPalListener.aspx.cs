using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

// PayPal SDK
using PayPal.Api;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PayPal;
using System.IO;
using System.Net.Http;
using System.Net;

using System.Data;
using System.Data.OleDb;

public partial class PayPalListener : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!WebUser.CanXML())
        {
            return;
        }

        if (Request.HttpMethod == "POST")
        {
            DataSet ds = new DataSet("dataset");
            OleDbConnection conn = new OleDbConnection(DataBase.GetConnectionString());
            DataTable dt = DataBase.GetDataTable("SELECT * FROM Paypal", "dataset");
            DataRow dr = dt.Rows[0];
            string RestClientID = dr["RestClientID"].ToString();
            string RestSecret = dr["RestSecret"].ToString();
            string WebhookID = dr["WebhookID"].ToString();
            string SandboxMode = dr["SandboxMode"].ToString();

            Dictionary<string, string> sdkConfig = new Dictionary<string, string>();

            if (SandboxMode == "1")
            {
                sdkConfig.Add("mode", "sandbox");
            }
            else
            {
                sdkConfig.Add("mode", "live");
            }

            sdkConfig.Add("clientId", RestClientID);
            sdkConfig.Add("clientSecret", RestSecret);
            sdkConfig.Add("webhook.id", WebhookID);

            //Get Access Token

            String accessToken;

            try
            {
                accessToken = new OAuthTokenCredential(sdkConfig).GetAccessToken();
            }    
            
            catch (PayPalException pp)
            {
                Files.WritePayPalLog("General Exception in OAuthToken");
                Files.WritePayPalLog(pp.Message);
                Files.WritePayPalLog(pp.InnerException.Message);

                Response.Write(new HttpResponseMessage(HttpStatusCode.InternalServerError));
                return;
            }

            var apiContext = new APIContext(accessToken);
            apiContext.Config = sdkConfig;

            // Extract webhook headers

            var headers = Request.Headers;

            // Extract event body from request stream

            String requestBody = string.Empty;

            using (StreamReader reader = new StreamReader(Request.InputStream))
            {
                Request.InputStream.Position = 0;
                requestBody = reader.ReadToEnd();
            }

            Files.WritePayPalLogJson(requestBody);

            // Validate event signature

            try
            {
                bool isValid = WebhookEvent.ValidateReceivedEvent(apiContext, headers, requestBody, "");

                if (isValid)
                {
                    //Event is valid

                    JObject reqEvent = JObject.Parse(requestBody);

                    JArray payments = (JArray)reqEvent["resource"]["invoice"]["payments"];

                    int count = payments.Count-1;

                    var eventId = reqEvent["id"].ToString();
                    WebhookEvent evt = WebhookEvent.Get(apiContext, eventId);

                    switch (evt.event_type)
                    {
                        case "INVOICING.INVOICE.PAID":

                            string Reference = (string)reqEvent["resource"]["invoice"]["id"];
                            string PaidAmount1 = (string)reqEvent["resource"]["invoice"]["payments"][count]["amount"]["value"];
                            string PaypalPaymentReference = (string)reqEvent["id"];
                            string PaidAmount = PaidAmount1;

                        DataTable temp = new DataTable("dataset");
                        using (OleDbCommand cmd = new OleDbCommand("SELECT * FROM Payments WHERE Reference = ?", conn))
                        {
                            cmd.Parameters.AddWithValue("@Reference", (object)PaypalPaymentReference ?? DBNull.Value);
                            using (OleDbDataAdapter adapter = new OleDbDataAdapter(cmd))
                            {
                                adapter.Fill(temp);
                            }
                        }

                        if (temp.Rows.Count < 1)
                        {
                            DataBase.PaypalInvoicePaid(Reference, PaidAmount, PaypalPaymentReference);

                            string str = string.Format("{0}\t{1}\t{2}\t{3}", DateTime.Now.ToString(), "Paypal Webhook", "InvoiceID:" + Reference, "Paid:" + PaidAmount);
                            Files.WritePayPalLog(str);
                        }
                        else
                        {
                            string str = string.Format("{0}\t{1}\t{2}\t{3}", DateTime.Now.ToString(), "Paypal Webhook", "InvoiceID:" + Reference, "Duplicate Event Received and not processed.");
                            Files.WritePayPalLog(str);
                        }
                        break;                            


                    }

                    Response.Write(new HttpResponseMessage(HttpStatusCode.OK));

                }
                else
                {
                    // Event is not validated
                    Files.WritePayPalLog(string.Format("{0}\t{1}\t{2}", DateTime.Now.ToString(), "Paypal Webhook", "FAILED: Validation failed"));

                    Response.Write(new HttpResponseMessage(HttpStatusCode.Unauthorized));
                    Response.Write("Response validation has failed");
                }
            }
            catch (PayPalException pp)
            {
                String error = pp.ToString();
                String reason = string.Format("{0}\t{1}\t{2}", DateTime.Now.ToString(), "Paypal Webhook", "FAILED: " + error);
                Files.WritePayPalLog(reason);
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
