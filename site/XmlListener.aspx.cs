/*
 * Accepts a cXML order request posted in the body and answers with a cXML Response carrying a
 * Status element, a PlanJobID and a JobLinkID. The sender's shared secret is compared with the
 * SecretKey in the first Web2Print row, but only when the version held by the CustomerAlerts row
 * with AlertType 99 is 2019 or higher. On a match, DataXml.AddJobFromXML creates the job,
 * ItemPrice reprices it, and the request XML is saved under Files.JobRequestPath() as "<id>.xml".
 * Any exception turns the reply into a 500 Status. After the CanXML check, Files.WriteReqLog runs
 * on every path.
 */
using System;
using System.IO;
using System.Data;
using System.Web;
using System.Security.Cryptography;
using System.Net.Http;
using System.Web.Profile;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Xml.Linq;
using System.Web.SessionState;

public partial class XmlListener : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Only the first, non-postback request is processed; a postback gets an empty response.
        if (!IsPostBack)
        {
            if (!WebUser.CanXML())
            {
                return;
            }

            string path = Files.JobRequestPath();

            // The default Status echoes the response's current code and description, normally 200
            // and "OK", and is replaced below on a secret mismatch or an exception.
            string statusxml = @"<Status code=""" + Response.StatusCode + @""" text=""" + Response.StatusDescription + @"""" + " />";
            string logxml = "";
            string id = "";
            string RetQuoteNo = "";

            try
            {
                StreamReader getreader = new System.IO.StreamReader(Request.InputStream);
                string xmlstring = getreader.ReadToEnd();
                XDocument xml = XDocument.Parse(xmlstring);

                XElement orderRequestHeader = DataXml.GetElement(xml, "OrderRequestHeader", "cXML");
                // JobLinkID comes from the orderID attribute of OrderRequestHeader; when that
                // attribute is empty, the header's ID element is used instead.
                RetQuoteNo = DataXml.GetAttrVal(orderRequestHeader, "orderID");

                if (RetQuoteNo == "")
                {
                    RetQuoteNo = DataXml.GetElemVal(orderRequestHeader, "ID") ;
                }

                XElement header = DataXml.GetElement(xml, "Header", "cXML");
                DataRow dr;
                string stringVersion = "";
                double versionNumber = 0;
                DataTable custAlert = DataBase.GetDataTable("SELECT * FROM CustomerAlerts");
                foreach (DataRow drRow in custAlert.Rows)
                {
                    if (drRow["AlertType"].ToString() == "99")
                    {
                        stringVersion = drRow["AlertText"].ToString();
                        // Convert.ToDouble method will convert this string to an double data type.
                        versionNumber = Convert.ToDouble(stringVersion);
                        break;
                    }
                }
                string sendsharedsecret = DataXml.GetElemVal(header, "Sender|Credential|SharedSecret");
                string actualsharedsecret = "";
                // if version is less than 2019 - then we turn off security
                if (versionNumber < 2019)
                {
                    // Blanking both sides makes the comparison below always equal; for example,
                    // version 2018 gives "" == "".
                    sendsharedsecret = "";
                    actualsharedsecret = "";
                }
                else
                {
                    // tells us to read the shared secret from the web2print table
                    DataTable shared = DataBase.GetDataTable("SELECT * FROM Web2Print");
                    // The expected secret is read from the first Web2Print row. An empty table
                    // makes Rows[0] throw, which ends in the 500 reply.
                    dr = shared.Rows[0];
                    actualsharedsecret = dr["SecretKey"].ToString();
                    // if the shared secret not filled out on the server - allow to go through
                    if (actualsharedsecret == "")
                    {
                        actualsharedsecret = sendsharedsecret;
                    }
                }


                // On a mismatch no job is created. Only the XML Status element carries 401; the
                // HTTP status is left unchanged.
                if (sendsharedsecret != actualsharedsecret)
                {
                    statusxml = @"<Status code=""" + 401 + @""" text=""" + "Invalid Shared Secret" + @"""" + " />";
                    id = "Failed";
                }
                else
                {
                    int newjobtype = WebConfig.GetNewJobType();
                    // id and logxml are filled through ref. id names the saved XML file and fills
                    // PlanJobID, while the returned orderid drives repricing.
                    int orderid = DataXml.AddJobFromXML(xml, newjobtype, Files.JobDocumentPath(), WebConfig.GetDefCSRNo(), ref id, ref logxml);

                    ItemPrice pc = new ItemPrice();
                    pc.RepriceJob(orderid);

                    // Saving the job.
                    xml.Save(Path.Combine(path, id + ".xml"));
                }
            }
            catch (Exception ex)
            {
                id = "Failed";

                // The log entry is eight tab-separated fields: the message, the failing method and
                // six empty columns.
                logxml = string.Format("{0}\t{1}\t{2}\t{3}\t{4}\t{5}\t{6}\t{7}", ex.Message, ex.TargetSite, "", "", "", "", "", "");
                // Escaping the message keeps quotes and angle brackets from breaking the text
                // attribute.
                statusxml = @"<Status code=""" + 500 + @""" text=""" + System.Security.SecurityElement.Escape(ex.Message) + @"""" + " />";
            }

            Files.WriteReqLog(logxml, Request);

            // A failed id also replaces JobLinkID, so both ids in the reply read "Failed".
            if (id == "Failed") // this results a fail for the return response
            {
                RetQuoteNo = "Failed";

            }
            string payloadid = "PlanWeb";
            string now = DateTime.Now.ToString();
            string finalxmlstring;
            string RetPlanJobID = DataXml.FormatTag("PlanJobID", id);

            // The reply is built by string concatenation. Only RetQuoteNo is escaped here;
            // statusxml and the PlanJobID part go in as built. The timestamp is DateTime.Now in
            // the server's default format.
            finalxmlstring =
                @"<?xml version=""1.0"" encoding=""utf-8""?><!DOCTYPE cXML SYSTEM ""http://xml.cXML.org/schemas/cXML/1.1.009/cXML.dtd""><cXML payloadID="""
+ payloadid + @""" xml:lang=""en-US"" timestamp=""" + now + @"""><Response>" + statusxml + RetPlanJobID + @"<JobLinkID>" + System.Security.SecurityElement.Escape(RetQuoteNo) + @"</JobLinkID></Response></cXML>";

            Response.ContentType = "text/xml";
            Response.Write(finalxmlstring);
            
        }
    }
}
