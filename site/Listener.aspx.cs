using System;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Xml.Linq;
using System.Collections.Specialized;

public partial class Listener : System.Web.UI.Page
{
    protected void Page_Init(object sender, EventArgs e)
    {

    }
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // The body is processed only when the length converts to a positive number and the
            // content type contains xml in any case, such as text/xml or application/xml;
            // charset=utf-8.
            string sContentLen = Request.Params["HTTP_CONTENT_LENGTH"];
            string sContentType = Request.Params["HTTP_CONTENT_TYPE"];
            int iContentLen = Functions.ToInt(sContentLen);
            if (iContentLen > 0 && sContentType != null && sContentType.ToLower().Contains("xml"))
            {
                try
                {
                    XDocument receivedXdoc = new XDocument();
                    // Load replaces the empty document created above, reading the whole request
                    // body.
                    receivedXdoc = XDocument.Load(this.Request.InputStream);
                    // Element only matches the root here, so a document with any other root name
                    // is ignored without error.
                    XElement XElem = receivedXdoc.Element("MyPlanWeb");
                    if (null != XElem)
                    {
                        UpdatePlanWebPP(XElem);
                    }
                }
                catch (System.Exception err)
                {
                    Console.Write(String.Format("\t{0}\t{1}", err.Message, err.TargetSite));
                    // Any load or update failure ends the request with PW_ERROR and the message.
                    // After a successful update the reply goes on to include any output from the
                    // checks below.
                    Response.Write("PW_ERROR: " + err.Message);
                    return;
                }
            }
            if (!WebUser.CanXML())
            {
                // These PW_ codes are plain-text replies that stop processing before any parameter
                // is read.
                Response.Write("PW_WEBUSER_CANNOT_DO");
                return;
            }

            if (Request.UrlReferrer == null)
            {
                Response.Write("PW_MISSING_REFERRER");
                return;
            }
            NameValueCollection Params = Request.QueryString;
            if (Params.Count > 0)
            {
                // Turns on ASP.NET request validation for the request collections, so the reads
                // below are checked.
                Request.ValidateInput();
                string sEmailOrUserNo = WebPage.GetRequest(Params, "email");
                string sPswd = WebPage.GetRequest(Params, "pswd");
                string sToDo = WebPage.GetRequest(Params, "todo");
                string sJType = WebPage.GetRequest(Params, "type");
                string sJobNo = WebPage.GetRequest(Params, "jobno");
                string sQty = WebPage.GetRequest(Params, "quantity");
                bool bHtml = (WebPage.GetRequest(Params, "html") == "html");       // add &html=html to get reply as html table
                int IdNo = 0;      // from Users form Email
                int ContactNo = 0;
                
                int nJobType = DataBase.JobTypeNo(sJType);

                int nJob = 0;
                int nItem = 0;
                int nVersion = 0;

                // Fills job, item and version through the ref arguments, and returns the job ID
                // that GetJob uses.
                int nJobID = DataBase.ParseJobItemNo(sJobNo, ref nJob, ref nItem, ref nVersion, nJobType);
                if (sEmailOrUserNo != "")
                {
                    // Single quotes are doubled before being placed in the SQL literal, so O'Brien
                    // is sent as O''Brien.
                    DataTable tContact = DataBase.GetDataTable(String.Format("SELECT CusNo, ContactNo FROM Contacts WHERE Email = '{0}'", (sEmailOrUserNo ?? "").Replace("'", "''")), "dataset");
                    if (tContact.Rows.Count > 0)
                    {
                        // Takes the customer and contact numbers from the first matching row.
                        IdNo = Functions.GetCellI(tContact, "CusNo", 0);
                        ContactNo = Functions.GetCellI(tContact, "ContactNo", 0);
                    }
                    else
                    {
                        // With no contact for that email, the email value is converted to the
                        // customer number and pswd to the contact number.
                        IdNo = Functions.ToInt(sEmailOrUserNo);
                        ContactNo = Functions.ToInt(sPswd);
                    }
                }
                // Eight tab-separated slots, of which only the first two are filled below.
                const string sFormat = "\t{0}\t{1}\t{2}\t{3}\t{4}\t{5}\t{6}\t{7}";

                // Reparses a separate copy of the query string so the password can be masked for
                // the log.
                NameValueCollection LogParams = System.Web.HttpUtility.ParseQueryString(Request.QueryString.ToString());
                if (LogParams["pswd"] != null)
                {
                    LogParams["pswd"] = "****";
                }
                string msg = String.Format(sFormat, sEmailOrUserNo, LogParams, "", "", "", "", "", "");
                Files.WriteReqLog(msg, Request);

                DataTable dTable = null;
                string sOutput = "PW_ERROR_TODO_UNKNOWN";

                switch (sToDo)
                {
                    case "GetPlanWebInfo":
                        sOutput = DataXml.FormatTag("PlanWeb", WebPage.GetVersionInfo());
                        sOutput += DataXml.FormatTag("PlanWin.pp", WebUser.PlanWinInfo());
                        sOutput += DataXml.FormatTag("PlanWeb.pp", WebUser.PlanWebInfo());
                        break;
                    case "GetJobList":
                        dTable = DataBase.GetCusJobList(IdNo, nJobType, true);
                        sOutput = DataXml.ToXml(dTable);
                        break;
                    case "GetItemList":
                        string sFilter = WebPage.GetJobFilter(nJobType, 0, IdNo, ContactNo, -1, "");
                        dTable = DataBase.GetItemList(sFilter, true, false);
                        sOutput = DataXml.ToXmlList(dTable, "Job", 0, "Item", 1, "Title is optional");
                        break;
                    case "GetJob":
                        sOutput = DataXml.JobToXml(nJobID, true, true);
                        break;
                    // Passes the raw jobno, quantity and type strings, not the parsed job values.
                    case "GetItemPrice":        // now calc directly           
                        sOutput = GetPrice(sJobNo, sQty, sJType);
                        break;
                    default:
                        break;
                }
                // Only GetJobList and GetItemList set dTable, so html=html changes the reply only
                // for those two.
                if (bHtml && (dTable != null))
                {
                    sOutput = Functions.ToHtmlTable(dTable);
                }
                Response.Write(sOutput);
            }                // Attempt parse parameters
        }
    }
    /// <summary>
    /// Builds a price DataSet through ItemPrice and returns it serialized as XML. The call above
    /// passes all three arguments, so the defaults do not apply there.
    /// </summary>
    protected string GetPrice(string sJobItemNo, string sNewQty = "", string sJobType = "Template")
    {
        ItemPrice iPrice = new ItemPrice();
        DataSet dset = iPrice.GetPriceList(sJobType, sJobItemNo, sNewQty);
        return dset.GetXml();
    }
    /// <summary>
    /// Copies UserNo, CanDo, MerchantIds and DateEnd from the XML into a PlanWebPP. It writes them
    /// only when UserNo equals WebUser's PlanWin user number, then appends the resulting settings
    /// and errors to the response.
    /// </summary>
    protected void UpdatePlanWebPP(XElement XElem)      // called when xml received from PlanEdit
    {
        PlanWebPP pwpp = new PlanWebPP();
        pwpp.UserNo = DataXml.GetElemValI(XElem, "UserNo");                // get values from xml
        pwpp.CanDo = DataXml.GetElemValI(XElem, "CanDo");
        pwpp.MerchantIds = DataXml.GetElemVal(XElem, "MerchantIds");
        // The raw XML is logged with a timestamp before any check, including for mismatched users.
        Files.WriteErrorLog(DateTime.Now.ToString("MM/dd/yyyy h:mm tt") + XElem.ToString(), "_PlanWebUpdate");
        string sDate = DataXml.GetElemVal(XElem, "DateEnd");
        DateTime dDate;                                                 // convert string to date and then save as ticks
        System.Globalization.CultureInfo enUS = System.Globalization.CultureInfo.CreateSpecificCulture("en-US");       // can also use .en-GB
        System.Globalization.DateTimeStyles styles = System.Globalization.DateTimeStyles.None;
        // Parses with en-US conventions, so a numeric date is read month first. If parsing fails,
        // Ticks keeps its default.
        if (DateTime.TryParse(sDate, enUS, styles, out dDate))
        {
            pwpp.Ticks = dDate.Ticks;
        }
        WebUser.ReadPlanWin();              // get settings that could only be written by script
        int nUserNo = WebUser.PlanWinUserNo();      // cached, same as _PlanWin.UserNO
        if (nUserNo == pwpp.UserNo)                 // only write if email is the master email of a service subscriber
        {
            Response.Write(WebUser.WritePlanWeb(pwpp));          // write the settings that can only be written by the script
            WebUser.CheckPlanWebPP(4, true);               // save any errors found by CheckPlanWebPP back to PlanWeb.pp
            // refresh the settings because may have been updated by CheckPlanWebPP
            Response.Write("<br/>PlanWeb.pp: " + WebUser.WebPPErrorInfo("<br/>") + WebUser.PlanWebInfo());
        }
        else
        {
            // Nothing is written on a mismatch.
            Response.Write("Did not update the file. User numbers don't match!");
        }
        // Appended in both branches, so the caller always sees the current PlanWin settings.
        Response.Write("<br/>PlanWin.pp:  " + WebUser.PlanWinInfo());
    }
}
