/*
 * Handles a payment webhook. A POST body holding JSON is parsed, and the invoice number, amount,
 * gateway transaction id and merchant id are pulled from it. The merchant id must be one of
 * WebUser.GetMerchantIDs(). The payment is then recorded through
 * DataBase.ElsaVexPayInvoicePaidOld, and the outcome becomes the HTTP status. Each rejection,
 * success and database error writes a timestamped line to the "_ElsaVexPayWebhookLog" log.
 * Requests other than POST get the plain text "200 Success".
 */
using System;
using System.IO;
using System.Web;
using System.Security.Cryptography;
using System.Net;
using System.Net.Http;
using System.Web.Profile;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Xml.Linq;
using System.Web.SessionState;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public partial class ElsaVexPayListener : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // When WebUser.CanXML() is false the request ends here with an empty response and no
        // logging.
        if (!WebUser.CanXML())
        {
            return;
        }
        if (Request.HttpMethod == "POST")
        {


            string requestBody = string.Empty;
            using (var reader = new StreamReader(Request.InputStream))
            {
                // Rewinds the input stream so the whole body is read from its first byte.
                Request.InputStream.Position = 0;
                requestBody = reader.ReadToEnd();
            }
           


            string jsonStr = "";
            JObject jsonObj = new JObject();
            try
            {
                // The body may arrive form-encoded as "json=<payload>". URL-decoding comes first,
                // and when "json=" appears, the first five characters (the length of "json=") are
                // removed, leaving raw JSON for JObject.Parse.
                jsonStr = Server.UrlDecode(requestBody);
                if (jsonStr.Contains("json="))
                {
                    jsonStr = jsonStr.Remove(0, 5);
                }
                jsonObj = JObject.Parse(jsonStr);
            }
            catch (Exception)
            {
                try
                {
                    // A second attempt appends a closing brace, for bodies that arrive with their
                    // last "}" missing. If this also fails, jsonObj stays the empty JObject from
                    // above, so every field read below comes back null.
                    jsonStr += "}";
                    jsonObj = JObject.Parse(jsonStr);
                }
                catch (Exception ex1)
                {
                    Files.WriteErrorLog(DateTime.Now.ToString("MM/dd/yyyy h:mm tt") + "JSon Parse Exception: " + ex1.Message, "_ElsaVexPayWebhookLog");
                }
            }

            // The ?. operators yield null instead of throwing when "requestDetails" or
            // "gatewayResponse" is absent.
            string payInvID = (string)jsonObj["requestDetails"]?["invoiceNumber"];
            string amountStr = (string)jsonObj["requestDetails"]?["paymentAmount"];
            string transID = (string)jsonObj["gatewayResponse"]?["transactionID"];
            string merchantID = (string)jsonObj["requestDetails"]?["merchantId"];
            // The merchant id is checked first; an empty, missing or unlisted id returns 400
            // before any other field is looked at.
            if ((merchantID == "") || (merchantID == null) || (!WebUser.GetMerchantIDs().Contains(merchantID)))
            {
                Files.WriteErrorLog(DateTime.Now.ToString("MM/dd/yyyy h:mm tt") + " - ElsaVex Pay Payment Failure: MerchantID is Blank or Incorrect" + " /n Json: " + jsonStr, "_ElsaVexPayWebhookLog");
                Response.StatusCode = 400;
                // Response.Write(object) writes the message object's ToString() text; the status
                // sent is the 400 set on the line above.
                Response.Write(new System.Net.Http.HttpResponseMessage(System.Net.HttpStatusCode.BadRequest));
                return;
            }
            // This compares only with the empty string; a missing invoice number reads as null and
            // goes on to the database call.
            if (payInvID == "")
            {
                Files.WriteErrorLog(DateTime.Now.ToString("MM/dd/yyyy h:mm tt") + " - ElsaVex Pay Payment Failure: InvoiceID is Blank" + " /n Json: " + jsonStr, "_ElsaVexPayWebhookLog");
                Response.StatusCode = 400;
                Response.Write(new System.Net.Http.HttpResponseMessage(System.Net.HttpStatusCode.BadRequest));
                return;
            }
            if (transID == "")
            {
                Files.WriteErrorLog(DateTime.Now.ToString("MM/dd/yyyy h:mm tt") + " - ElsaVex Pay Payment Failure: GatewayTransactionID is Blank" + " /n Json: " + jsonStr, "_ElsaVexPayWebhookLog");
                Response.StatusCode = 400;
                Response.Write(new System.Net.Http.HttpResponseMessage(System.Net.HttpStatusCode.BadRequest));
                return;
            }
            // An empty return string means the invoice was marked paid. Any other string is
            // treated as an error text and sent back with status 500.
            var result = DataBase.ElsaVexPayInvoicePaidOld(payInvID, amountStr, transID);
            if (result == "")
            {
                Files.WriteErrorLog(DateTime.Now.ToString("MM/dd/yyyy h:mm tt ") + payInvID + " invoice paid" + " - Amount: " + amountStr, "_ElsaVexPayWebhookLog");
                Response.Write(new System.Net.Http.HttpResponseMessage(HttpStatusCode.OK));
                return;
            }
            else
            {
                Response.StatusCode = 500;
                Response.Write(result);
                Files.WriteErrorLog(DateTime.Now.ToString("MM/dd/yyyy h:mm tt") + " - ElsaVex Pay Payment Failure: Internal Server error" + "/n Json: " + jsonStr, "_ElsaVexPayWebhookLog");
                return;
            }

        }
        // Reached only by non-POST requests, since every POST branch above returns.
        Response.Write("200 Success");
    }
}
