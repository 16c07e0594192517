/*
 * Runs web orders and pricing on the small shop that ShopSql builds, each fact on a fresh TestSite
 * named after a page. PostOrder and Ask repeat what XmlListener.aspx and Listener.aspx do once
 * WebUser.CanXML() lets a request in, working against HttpContext.Current. The facts can then
 * check the answer text together with the rows, files and request log left behind. Order builds
 * the cXML request from a shared secret, buyer e-mail, customer id and document URL. Call reaches
 * ServicesTableAdapter's long column-wise Insert and Update by reflection, and the last fact runs
 * the real pages.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using System.IO;
using System.Linq;
using System.Web;
using System.Xml.Linq;
using DataSetsTableAdapters;
using Xunit;

// Orders and pricing behind WebUser.CanXML(): what XmlListener.aspx and Listener.aspx run after
// their checks, ItemPrice and the ServicesTableAdapter, on a small shop made through SQL.
public class OrderTests
{
    // Customer 100 (tax 1 = 8.5%) with buyer Bea and her ship-to; a paper, a trim priced by setup
    // and quantity breaks, and a tri-fold priced by a price table; template 101 and Bea's order
    // 7001 with the same items: 1 flyers (paper, trim, fold) and 2 business cards (trim).
    const string ShopSql = @"
INSERT INTO Taxes ([No], TaxPercent) VALUES (1, 85000);
INSERT INTO Customers (CusNo, Name, Address, City, State, Zip, Tax) VALUES (100, 'Acme Corp', '1 Main St', 'Portland', 'OR', '97201', 1);
INSERT INTO Contacts (ContactNo, CusNo, Type, First, Last, Email, Password, Shipto) VALUES (1, 100, 1, 'Bea', 'Byer', 'bea@acme.test', 'pw1', 1);
INSERT INTO Shipto (ShiptoNo, CusNo, Type, Attention, Company, Address, City, State, Zip) VALUES (1, 100, 1, 'Bea Byer', 'Acme Corp', '1 Main St', 'Portland', 'OR', '97201');
INSERT INTO ServiceCategories (CatNo, CatName) VALUES (110, 'Text'), (401, 'Cutting'), (402, 'Folding');
INSERT INTO Services (SerNo, CatNo, Name, CostBy, PriceBy, Markup3, WasteBy, QBreak1, RunCost1) VALUES (110, 110, '80# Gloss Text', 2, 2, 40, 1, 1, 8);
INSERT INTO Services (SerNo, CatNo, Name, QtyBy, CostBy, PriceBy, WasteBy, SetTime, ImpHour, SetFor1, SetCost1, SetPrice1, QBreak1, RunCost1, RunPrice1,
    QBreak2, RunCost2, RunPrice2, QBreak3, RunCost3, RunPrice3) VALUES (401, 401, 'Trim', 1, 2, 3, 1, 10, 2, 1, 500, 1500, 1, 2, 5, 500, 2, 4, 1000, 1, 3);
INSERT INTO Services (SerNo, CatNo, Name, QtyBy, CostBy, PriceBy, QBreak1, RunCost1) VALUES (402, 402, 'Tri-fold', 1, 2, 4, 1, 1);
INSERT INTO ServicePriceTables (SerNo, Opt1, PrBy, Sep, Cell12, Cell13, Cell23, Cell24, Cell34, Cell35) VALUES (402, 0, 3, 1, 100, 200000, 500, 600000, 1000, 900000);
INSERT INTO Jobs (JobID, JobNo, JobType, Title, CusNo) VALUES (1, 101, 2, 'Flyers and cards', 100);
INSERT INTO Items (JobID, ItemNo, SerNo, Description, ChargeQty, Sheets) VALUES (1, 1, 0, 'Flyer 8.5x11', 500, 1), (1, 1, 110, '', 500, 1), (1, 1, 401, '', 500, 0),
    (1, 1, 402, '', 500, 0), (1, 2, 0, 'Business cards', 250, 1), (1, 2, 401, '', 250, 0);
INSERT INTO Jobs (JobID, JobNo, JobType, Title, CusNo, BuyerNo, TaxNo) VALUES (2, 7001, 0, 'Spring order', 100, 1, 1);
INSERT INTO Items (JobID, ItemNo, SerNo, Description, ChargeQty, Sheets) SELECT 2, ItemNo, SerNo, Description, ChargeQty, Sheets FROM Items";

    /// <summary>
    /// Splits ShopSql on semicolons and asserts that each statement runs with no error text, so no
    /// value in ShopSql may hold a semicolon. ShopSql ends without a semicolon, so no empty
    /// statement is run.
    /// </summary>
    static TestSite Shop(string sPage)
    {
        TestSite site = new TestSite(sPage);
        foreach (string sSql in ShopSql.Split(';'))
            Assert.Equal("", DataBase.ExecuteUpdate(sSql));
        return site;
    }

    /// <summary>
    /// Rows[0] throws when the query finds nothing.
    /// </summary>
    static DataRow Row(string sSql) { return DataBase.GetDataTable(sSql).Rows[0]; }

    static string Rows(string sSql)
    {
        // Rows are joined with "|" and values with spaces, with decimals as 0.00. So 45 reads
        // 45.00, and an empty Description leaves two spaces side by side, as in "1 110  1030".
        return string.Join("|", DataBase.GetDataTable(sSql).Rows.Cast<DataRow>().Select(r => string.Join(" ", r.ItemArray.Select(v => v is decimal ? ((decimal)v).ToString("0.00") : v))));
    }

    // An OrderRequest reordering both items of order 7001: 1000 flyers with their document, 500
    // cards at 0.05 each.
    static string Order(string sSecret, string sEmail, string sCusNo, string sDocUrl = "") { return @"<cXML payloadID=""po-7001@store.test""><Header>
 <From><Credential domain=""NetworkID""><Identity>ACME</Identity></Credential></From><To><Credential domain=""NetworkID""><Identity>PRINTSHOP</Identity></Credential></To>
 <Sender><Credential domain=""NetworkID""><Identity>STORE1</Identity><SharedSecret>" + sSecret + @"</SharedSecret></Credential></Sender>
</Header><Request><OrderRequest><OrderRequestHeader orderID=""PO-7001"" type=""new""><Total><Money>275.36</Money></Total>
 <ShipTo><Address><Name>Acme Corp</Name><PostalAddress><DeliverTo>Dock 4</DeliverTo><Street>12 Harbor Rd</Street><City>Portland</City><State>OR</State><PostalCode>97209</PostalCode></PostalAddress></Address></ShipTo>
 <Contact role=""buyer""><Name>Nora Quill</Name><Email>" + sEmail + @"</Email><Phone><TelephoneNumber><AreaOrCityCode>503</AreaOrCityCode><Number>5550100</Number></TelephoneNumber></Phone></Contact>
 <Comments>Rush please</Comments><Extrinsic name=""SiteIntegration-CustomerID"">" + sCusNo + @"</Extrinsic></OrderRequestHeader>
<ItemOut quantity=""1000"" lineNumber=""1""><ItemID><SupplierPartID>7001-1</SupplierPartID></ItemID><ItemDetail><Description>Spring flyers</Description><URL>" + sDocUrl + @"</URL></ItemDetail></ItemOut>
<ItemOut quantity=""500"" lineNumber=""2""><ItemID><SupplierPartID>7001-2</SupplierPartID></ItemID>
 <ItemDetail><UnitPrice><Money>0.05</Money></UnitPrice><Description>Cards</Description><UnitOfMeasure>EA</UnitOfMeasure></ItemDetail></ItemOut>
</OrderRequest></Request></cXML>"; }

    // XmlListener.aspx after WebUser.CanXML(), in the page's order; answers its <Response>.
    static string PostOrder(string sXml)
    {
        HttpResponse Response = HttpContext.Current.Response;
        // The status starts as the response's own code and text, 200 OK in these tests, and is
        // replaced only on a wrong secret or an exception.
        string statusxml = @"<Status code=""" + Response.StatusCode + @""" text=""" + Response.StatusDescription + @""" />", logxml = "", id = "", RetQuoteNo = "";
        try
        {
            XDocument xml = XDocument.Parse(sXml);
            // The order's orderID, PO-7001 here, is returned as JobLinkID when the order goes in.
            RetQuoteNo = DataXml.GetAttrVal(DataXml.GetElement(xml, "OrderRequestHeader", "cXML"), "orderID");
            double versionNumber = 0;
            // The version is the AlertText of the first CustomerAlerts row with AlertType 99, for
            // example 2019.1; with no such row it stays 0.
            foreach (DataRow drRow in DataBase.GetDataTable("SELECT * FROM CustomerAlerts").Rows)
                if (drRow["AlertType"].ToString() == "99") { versionNumber = Convert.ToDouble(drRow["AlertText"].ToString()); break; }
            string sendsharedsecret = DataXml.GetElemVal(DataXml.GetElement(xml, "Header", "cXML"), "Sender|Credential|SharedSecret"), actualsharedsecret = "";
            // Below 2019 the sent secret is blanked and the expected one stays empty, so any
            // secret passes. From 2019 on, the sent secret must equal Web2Print's SecretKey, and
            // an empty key takes the sent value, which passes too. Web2Print is read only from
            // 2019 on, and then it must have a row.
            if (versionNumber < 2019)
                sendsharedsecret = "";
            else if ((actualsharedsecret = DataBase.GetDataTable("SELECT * FROM Web2Print").Rows[0]["SecretKey"].ToString()) == "")
                actualsharedsecret = sendsharedsecret;
            if (sendsharedsecret != actualsharedsecret)
            {
                statusxml = @"<Status code=""401"" text=""Invalid Shared Secret"" />";
                id = "Failed";
            }
            else
            {
                // AddJobFromXML makes the job and sets id to its name, such as WebOrder 1, and
                // logxml to the log line. The job is then repriced, and the request is saved under
                // JobRequestPath with that name and .xml.
                int orderid = DataXml.AddJobFromXML(xml, WebConfig.GetNewJobType(), Files.JobDocumentPath(), WebConfig.GetDefCSRNo(), ref id, ref logxml);
                new ItemPrice().RepriceJob(orderid);
                xml.Save(Path.Combine(Files.JobRequestPath(), id + ".xml"));
            }
        }
        catch (Exception ex)
        {
            // Any failure, malformed XML among them, answers 500 with the escaped exception
            // message and marks the ids Failed.
            id = "Failed";
            statusxml = @"<Status code=""500"" text=""" + System.Security.SecurityElement.Escape(ex.Message) + @""" />";
        }
        // The request is logged whether or not the order went in.
        Files.WriteReqLog(logxml, HttpContext.Current.Request);
        // A CRLF follows the FormatTag tag, as the expected answers show. JobLinkID is Failed on
        // failure and the orderID otherwise.
        return "<Response>" + statusxml + DataXml.FormatTag("PlanJobID", id) + "<JobLinkID>" + System.Security.SecurityElement.Escape(id == "Failed" ? "Failed" : RetQuoteNo) + "</JobLinkID></Response>";
    }

    // Listener.aspx after WebUser.CanXML() and its referrer check, in the page's order.
    static string Ask(TestSite site, string sQuery)
    {
        site.Query = sQuery;
        // A new HttpContext is made after Query is set, so Request.QueryString holds this query.
        HttpContext.Current = new HttpContext(site);
        HttpRequest Request = HttpContext.Current.Request;
        NameValueCollection Params = Request.QueryString;
        string sEmailOrUserNo = WebPage.GetRequest(Params, "email"), sPswd = WebPage.GetRequest(Params, "pswd"), sJType = WebPage.GetRequest(Params, "type"), sJobNo = WebPage.GetRequest(Params, "jobno");
        int IdNo = 0, ContactNo = 0, nJob = 0, nItem = 0, nVersion = 0, nJobType = DataBase.JobTypeNo(sJType);
        // ParseJobItemNo splits a number such as 101-1 into job 101 and item 1, and returns the
        // job's JobID, 2 for order 7001.
        int nJobID = DataBase.ParseJobItemNo(sJobNo, ref nJob, ref nItem, ref nVersion, nJobType);
        if (sEmailOrUserNo != "")
        {
            // A contact is looked up by e-mail, with quotes doubled. When none matches, the email
            // value is read as the customer number and pswd as the contact number.
            DataTable tContact = DataBase.GetDataTable(String.Format("SELECT CusNo, ContactNo FROM Contacts WHERE Email = '{0}'", sEmailOrUserNo.Replace("'", "''")), "dataset");
            IdNo = tContact.Rows.Count > 0 ? Functions.GetCellI(tContact, "CusNo", 0) : Functions.ToInt(sEmailOrUserNo);
            ContactNo = tContact.Rows.Count > 0 ? Functions.GetCellI(tContact, "ContactNo", 0) : Functions.ToInt(sPswd);
        }
        NameValueCollection LogParams = HttpUtility.ParseQueryString(Request.QueryString.ToString());
        // The logged copy of the query has its password masked, as the log assertions check.
        if (LogParams["pswd"] != null) LogParams["pswd"] = "****";
        Files.WriteReqLog(String.Format("\t{0}\t{1}\t\t\t\t\t\t", sEmailOrUserNo, LogParams), Request);
        DataTable dTable = null;
        string sOutput = "PW_ERROR_TODO_UNKNOWN";
        switch (WebPage.GetRequest(Params, "todo"))
        {
            case "GetPlanWebInfo":
                sOutput = DataXml.FormatTag("PlanWeb", WebPage.GetVersionInfo()) + DataXml.FormatTag("PlanWin.pp", WebUser.PlanWinInfo()) + DataXml.FormatTag("PlanWeb.pp", WebUser.PlanWebInfo());
                break;
            case "GetJobList":
                sOutput = DataXml.ToXml(dTable = DataBase.GetCusJobList(IdNo, nJobType, true));
                break;
            case "GetItemList":
                dTable = DataBase.GetItemList(WebPage.GetJobFilter(nJobType, 0, IdNo, ContactNo, -1, ""), true, false);
                sOutput = DataXml.ToXmlList(dTable, "Job", 0, "Item", 1, "Title is optional");
                break;
            case "GetJob":
                sOutput = DataXml.JobToXml(nJobID, true, true);
                break;
            case "GetItemPrice":
                sOutput = new ItemPrice().GetPriceList(sJType, sJobNo, WebPage.GetRequest(Params, "quantity")).GetXml();
                break;
        }
        // html=html gives an HTML table only for GetJobList and GetItemList, the cases that fill
        // dTable; the others answer their text.
        return (WebPage.GetRequest(Params, "html") == "html" && dTable != null) ? Functions.ToHtmlTable(dTable) : sOutput;
    }

    [Fact]
    public void CxmlOrderBecomesAPricedJobWithNewBuyerShiptoAndDocument()
    {
        TestSite site = Shop("XmlListener.aspx");
        File.WriteAllText(site.Dir + "flyer.pdf", "%PDF-1.4 flyer");
        // The first web order is named WebOrder 1, and JobLinkID repeats the PO number.
        Assert.Equal("<Response><Status code=\"200\" text=\"OK\" /><PlanJobID>WebOrder 1</PlanJobID>\r\n<JobLinkID>PO-7001</JobLinkID></Response>",
            PostOrder(Order("", "nora@acme.test", "100", "file://" + site.Dir + "flyer.pdf")));
        DataRow job = Row("SELECT * FROM Jobs WHERE JobType=4"), buyer = Row("SELECT * FROM Contacts WHERE ContactNo=2"), shipto = Row("SELECT * FROM Shipto WHERE ShiptoNo=2");
        // Web job 1 goes to customer 100, with new contact 2 as buyer and new ship-to 2, the
        // orderID as PO and CSR 101.
        Assert.Equal(new object[] { 1, 100, 2, 2, "PO-7001", 101 }, new[] { job["JobNo"], job["CusNo"], job["BuyerNo"], job["ShiptoNo"], job["PO"], job["CSRNo"] });
        // The phone is the area code and the number joined by a dash.
        Assert.Equal("100 Nora Quill nora@acme.test 503-5550100 ?", string.Join(" ", new[] { buyer["CusNo"], buyer["First"], buyer["Last"], buyer["Email"], buyer["Phone"], buyer["UserName"] }));
        // DeliverTo becomes the ship-to's Attention.
        Assert.Equal("100 Dock 4 Acme Corp 12 Harbor Rd 97209", string.Join(" ", new[] { shipto["CusNo"], shipto["Attention"], shipto["Company"], shipto["Address"], shipto["Zip"] }));
        Assert.Contains("Rush please", job["WOrderNote"].ToString());
        // flyers priced from their services at 1000, cards kept at 500 x 0.05; tax 8.5%
        Assert.Equal(new object[] { 275.36m, 23.41m, 298.77m }, new[] { job["Subtotal"], job["Tax"], job["Balance"] });
        Assert.Equal("1 0 Spring flyers 1000 250.36|1 110  1030 115.36|1 401  1000 45.00|1 402  1000 90.00|2 0 Cards 500 25.00|2 401  500 25.00",
            Rows("SELECT ItemNo, SerNo, Description, ChargeQty, Price FROM Items WHERE JobID=" + job["JobID"] + " ORDER BY ItemNo, SerNo"));
        // The document is copied into JobDocuments under the customer number, and its path is
        // recorded in Samples.
        Assert.Equal(site.Dir + "JobDocuments/100/flyer.pdf", Row("SELECT Path FROM Samples")[0]);
        Assert.Equal("%PDF-1.4 flyer", File.ReadAllText(site.Dir + "JobDocuments/100/flyer.pdf"));
        Assert.Contains("PO-7001", File.ReadAllText(site.Dir + "JobRequests/WebOrder 1.xml"));
        // The log line holds the job name, buyer e-mail, credential domain and sender identity,
        // separated by tabs.
        Assert.Contains("\tWebOrder 1\tnora@acme.test\tNetworkID\tSTORE1\t", File.ReadAllText(site.Dir + "JobRequests/_requests2.log"));
        // the same document again is kept beside the first
        PostOrder(Order("", "nora@acme.test", "100", "file://" + site.Dir + "flyer.pdf"));
        // A second document with the same name is saved as flyer (2).pdf; its recorded path has a
        // backslash before the file name.
        Assert.Equal(site.Dir + "JobDocuments/100\\flyer (2).pdf", Row("SELECT Path FROM Samples ORDER BY ItemID DESC")[0]);
        Assert.True(File.Exists(site.Dir + "JobDocuments/100/flyer (2).pdf"));
        // a numbered URL is the document of its own item, not of the next one
        site.Sql("DELETE FROM Samples");
        // This time the URL comes as an Extrinsic named URL1 inside item 1's detail.
        PostOrder(Order("", "nora@acme.test", "100").Replace("<Description>Spring flyers</Description>", "<Description>Spring flyers</Description><Extrinsic name=\"URL1\">file://" + site.Dir + "flyer.pdf</Extrinsic>"));
        Assert.Equal("1", Rows("SELECT Items.ItemNo FROM Samples INNER JOIN Items ON Samples.ItemID = Items.ItemID"));
    }

    [Fact]
    public void SharedSecretFromVersion2019AndMalformedXml()
    {
        TestSite site = Shop("XmlListener.aspx");
        // Version 2019.1 turns the shared-secret check on, against the key s3cret.
        site.Sql("INSERT INTO CustomerAlerts (CusNo, AlertType, AlertText) VALUES (0, 99, '2019.1')");
        site.Sql("UPDATE Web2Print SET SecretKey='s3cret'");
        Assert.Equal("<Response><Status code=\"401\" text=\"Invalid Shared Secret\" /><PlanJobID>Failed</PlanJobID>\r\n<JobLinkID>Failed</JobLinkID></Response>",
            PostOrder(Order("guess", "bea@acme.test", "100")));
        // A cut-off document fails to parse and answers 500, and neither failure made a web job.
        Assert.Matches("^<Response><Status code=\"500\" .*<PlanJobID>Failed</PlanJobID>", PostOrder("<cXML><Header>"));
        Assert.Equal("", Rows("SELECT JobID FROM Jobs WHERE JobType=4"));

        Assert.Contains("<PlanJobID>WebOrder 1</PlanJobID>", PostOrder(Order("s3cret", "bea@acme.test", "100")));
        // from 2018.9 on, the PO and the sender are the web job's ids
        Assert.Equal("PO-7001 STORE1", Rows("SELECT WebJobID, WebSiteID FROM Jobs WHERE JobType=4"));
        site.Sql("UPDATE CustomerAlerts SET AlertText='2018' WHERE AlertType=99");
        // With the version set back to 2018, the secret is no longer compared, so the wrong one
        // passes and the second web order follows.
        Assert.Contains("<PlanJobID>WebOrder 2</PlanJobID>", PostOrder(Order("guess", "bea@acme.test", "100")));
    }

    [Fact]
    public void KnownBuyerIsReusedAndAnUnknownOneGetsANewWebCustomer()
    {
        Shop("XmlListener.aspx");
        // no customer number and a stranger's e-mail: customer 20 is made from customer 10
        PostOrder(Order("", "zed@elsewhere.test", ""));
        // Name and CusStatus are joined here: the new customer is named Web Customer with status
        // 2.
        Assert.Equal("Web Customer 2", Rows("SELECT Name, CusStatus FROM Customers WHERE CusNo=20"));
        Assert.Equal("20 2", Rows("SELECT CusNo, BuyerNo FROM Jobs WHERE JobType=4"));
        Assert.Equal("20 zed@elsewhere.test", Rows("SELECT CusNo, Email FROM Contacts WHERE ContactNo=2"));
        // Bea is found by her e-mail at customer 100, whatever its case
        PostOrder(Order("", "BEA@acme.test", "100"));
        Assert.Equal("100 1", Rows("SELECT CusNo, BuyerNo FROM Jobs WHERE JobType=4 AND JobNo=2"));
        // No contact was added for her.
        Assert.Equal("1|2", Rows("SELECT ContactNo FROM Contacts"));
    }

    [Fact]
    public void ListenerQueriesAnswerAndLogWithoutPassword()
    {
        TestSite site = Shop("Listener.aspx");
        const string Bea = "&email=bea@acme.test&pswd=pw1";
        // GetPlanWebInfo answers the version tag first, then the PlanWin.pp tag.
        Assert.StartsWith("<PlanWeb>2022.5.09</PlanWeb>\r\n<PlanWin.pp>", Ask(site, "todo=GetPlanWebInfo"));
        // Column names such as Order# and Ordered by become XML element names, with # and space
        // encoded as _x0023_ and _x0020_.
        Assert.Matches("^<JOB_LIST><JOB_LIST><Order_x0023_>7001</Order_x0023_>.*<Ordered_x0020_by>Bea Byer</Ordered_x0020_by>.*</JOB_LIST></JOB_LIST>$",
            Ask(site, "todo=GetJobList&type=Order" + Bea));
        // With html=html, the same job list comes back as an HTML table, here for template 101.
        Assert.Contains("<td class='pp-altrow text-right'>101</td><td class='pp-altrow text-left'></td><td class='pp-altrow text-left'>Flyers and cards</td>",
            Ask(site, "todo=GetJobList&type=Template&html=html" + Bea));
        // Item numbers read JobNo-ItemNo, and the cards show price ? and status Schedule.
        Assert.Contains("7001-2</Item No>\r\n<Item>\r\n<Description>Business cards</Description>\r\n<Quantity>250</Quantity>\r\n<Price>?</Price>\r\n<Status>Schedule</Status>",
            Ask(site, "todo=GetItemList&type=Order" + Bea));
        string sJob = Ask(site, "todo=GetJob&type=Order&jobno=7001");
        Assert.StartsWith("<job JobID=\"2\" JobNo=\"7001\">", sJob);
        Assert.Matches("<CityState>Portland OR 97201</CityState>(.|\n)*<Email>bea@acme.test</Email>(.|\n)*<Description>Flyer 8.5x11</Description>", sJob);
        // Quantities are separated by commas. Template 101's flyer at 1000 prices at 250.36, the
        // same as the web order's flyer at 1000.
        Assert.Matches("<Quantity>250</Quantity>\\s*<Price>114.68</Price>(.|\n)*<Quantity>1000</Quantity>\\s*<Price>250.36</Price>",
            Ask(site, "todo=GetItemPrice&type=Template&jobno=101-1&quantity=250,1000"));
        site.Sql("UPDATE Items SET Description = 'Cards & <tags>' WHERE JobID=2 AND ItemNo=2 AND SerNo=0");
        // An ampersand and angle brackets in a description are escaped in the XML.
        Assert.Contains("<Description>Cards &amp; &lt;tags&gt;</Description>", Ask(site, "todo=GetItemList&type=Order" + Bea));
        Assert.Equal("PW_ERROR_TODO_UNKNOWN", Ask(site, "todo=GetEverything" + Bea));
        string sLog = File.ReadAllText(site.Dir + "JobRequests/_requests2.log");
        // The logged query shows the e-mail URL-encoded and the password as ****.
        Assert.Contains("\tbea@acme.test\ttodo=GetJobList&type=Order&email=bea%40acme.test&pswd=****\t", sLog);
        Assert.DoesNotContain("pw1", sLog);
    }

    [Fact]
    public void PriceListFollowsQuantityBreaksAndRepriceWritesItemsAndTotals()
    {
        Shop("Default.aspx");
        // trim: 15.00 setup, the first unit at 5c, up to 500 at 4c, up to 1000 and over at 3c
        DataTable prices = new ItemPrice().GetPriceList("Template", "101-2", "1,250,600,2000").Tables["PriceRow"];
        // Each quantity takes one rate for all its units, on top of the setup: 15.00 + 1 × 0.05 =
        // 15.05, 15.00 + 250 × 0.04 = 25.00, 15.00 + 600 × 0.03 = 33.00 and 15.00 + 2000 × 0.03 =
        // 75.00.
        Assert.Equal("1 15.05|250 25.00|600 33.00|2000 75.00", string.Join("|", prices.Rows.Cast<DataRow>().Select(r => r["Quantity"] + " " + r["Price"])));

        // flyers at 500: paper 520 sheets with waste 58.24 + trim 35.00 + fold 60.00; cards 25.00
        DataBase.ExecuteUpdate("UPDATE Jobs SET Discount = -10 WHERE JobID=2");
        // RepriceJob returns the new subtotal: flyers 153.24 plus cards 25.00.
        Assert.Equal(178.24m, new ItemPrice().RepriceJob(2));
        // Each main item row carries the sums of its services. The flyer's cost is 41.60 + 15.00 +
        // 5.00 = 61.60 and its price 58.24 + 35.00 + 60.00 = 153.24, with paper counted at 520
        // sheets for 500.
        Assert.Equal("1 0 500 61.60 153.24|1 110 520 41.60 58.24|1 401 500 15.00 35.00|1 402 500 5.00 60.00|2 0 250 10.00 25.00|2 401 250 10.00 25.00",
            Rows("SELECT ItemNo, SerNo, ChargeQty, Cost, Price FROM Items WHERE JobID=2 ORDER BY ItemNo, SerNo"));
        // tax 8.5% of 178.24 = 15.1504; the balance is less the 10.00 discount
        Assert.Equal("71.60 178.24 178.24 15.15 183.39", Rows("SELECT Cost, Subtotal, Taxable, Tax, Balance FROM Jobs WHERE JobID=2"));
    }

    // The column-wise Insert and Update take one argument per column: the ones named here, the
    // rest 0, "" or today.
    static object Call(ServicesTableAdapter ta, string sMethod, int nArgs, params object[] nameValues)
    {
        // The overload is picked by name and parameter count: 113 for Insert, and 113 or 114 for
        // Update.
        System.Reflection.MethodInfo method = typeof(ServicesTableAdapter).GetMethods().First(m => m.Name == sMethod && m.GetParameters().Length == nArgs);
        return method.Invoke(ta, method.GetParameters().Select(p =>
        {
            // Nullable<T> parameters take T; any other parameter is handled as a string.
            Type t = Nullable.GetUnderlyingType(p.ParameterType) ?? typeof(string);
            // nameValues alternates names and values, so the value of a name found at k is at k +
            // 1.
            int k = Array.IndexOf(nameValues, p.Name);
            // Unnamed parameters get "" for strings, today for dates and the default, such as 0,
            // for other types, which is how Modified comes back as today.
            return k >= 0 ? Convert.ChangeType(nameValues[k + 1], t) : t == typeof(string) ? "" : t == typeof(DateTime) ? DateTime.Today : Activator.CreateInstance(t);
        }).ToArray());
    }

    [Fact]
    public void ServicesAdapterReadsInsertsUpdatesAndDeletes()
    {
        Shop("Default.aspx");
        ServicesTableAdapter ta = new ServicesTableAdapter();
        // Insert returns the number of rows written.
        Assert.Equal(1, Call(ta, "Insert", 113, "SerNo", 403, "CatNo", 401, "Name", "Drill", "MinPrice", 12.5m, "QBreak1", 1, "RunPrice1", 7));
        DataSets.ServicesDataTable table = ta.GetData();
        DataSets.ServicesRow drill = table.FindBySerNo(403), score = table.NewServicesRow();
        Assert.Equal(new object[] { "Drill", 12.5m, 7, DateTime.Today }, new object[] { drill.Name, drill.MinPrice, drill.RunPrice1, drill.Modified });
        drill.Name = "Drill 3 holes";
        // Updating the saved row writes it and returns 1.
        Assert.Equal(1, ta.Update(drill));
        table.FindBySerNo(402).Markup = 15;
        score.ItemArray = drill.ItemArray;
        score.SerNo = 404;
        table.AddServicesRow(score);
        // Two rows differ from the database, the changed 402 and the added 404, so 2 are written.
        Assert.Equal(2, ta.Update(table));
        Assert.Equal("402 15 Tri-fold|403 0 Drill 3 holes|404 0 Drill 3 holes", Rows("SELECT SerNo, Markup, Name FROM Services WHERE SerNo>401"));
        // The 113-argument Update changes row 403 in place without a new SerNo. The 114-argument
        // one also moves the row to 405, with CatNo 401 and the name Drill.
        Assert.Equal(1, Call(ta, "Update", 113, "CatNo", 402, "Name", "Drill 2 holes", "Original_SerNo", 403));
        Assert.Equal(1, Call(ta, "Update", 114, "SerNo", 405, "CatNo", 401, "Name", "Drill", "Original_SerNo", 403));
        Assert.Equal(1, ta.Delete(404));
        // Deleting a key that is already gone returns 0.
        Assert.Equal(0, ta.Delete(404));
        DataSets.ServicesDataTable filled = new DataSets.ServicesDataTable();
        Assert.Equal(5, ta.Fill(filled));
        // The Fill reads the renamed row back under 405.
        Assert.Equal("401 Drill", filled.FindBySerNo(405).CatNo + " " + filled.FindBySerNo(405).Name);
    }

    [Fact]
    public void ListenersStopAtTheLicenceGate()
    {
        TestSite site = Shop("XmlListener.aspx");
        site.Verb = "POST";
        site.Body = Order("", "nora@acme.test", "100");
        // Run through the real page, the posted order gets an empty answer: no job is added and
        // nothing is logged.
        Assert.Equal("", site.Run(new XmlListener()));
        Assert.Equal("1|2", Rows("SELECT JobID FROM Jobs"));
        Assert.False(File.Exists(site.Dir + "JobRequests/_requests2.log"));
        // The real Listener page answers PW_WEBUSER_CANNOT_DO.
        Assert.Equal("PW_WEBUSER_CANNOT_DO", new TestSite("Listener.aspx", "todo=GetJobList").Run(new Listener()));
    }
}
