/*
 * Connects the job database, queried through OleDb with Access-style SQL, to external shipping
 * integrations over XML. The Get methods join shipped items to jobs, customers, contacts and
 * ship-to addresses, and group the rows into one XML element per shipment number. The Update
 * methods take an XML ship notice and write tracking, carrier and service back to ShippedItems.
 * When the charge has not yet been added, they also post the marked-up shipping cost and any
 * shipping tax to the job's totals. Carrier and service numbers are turned into text codes, and
 * back, through a JSON config loaded once per instance. ApiProviderNo is state shared across calls
 * and must hold the integration number before FindShipByNo or FindShippingServiceNo run.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Globalization;
using System.IO;
using System.Text;
using System.Web;
using System.Xml.Linq;
using System.Xml.XPath;
using System.Web.Configuration;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class ShippingApi
{
    // Globals
    string ConfigFilePath = HttpContext.Current.Server.MapPath("~/App_Data\\Shipments\\ShippingConfig.txt");
    /// <summary>
    /// The parsed config has the shape Integrations, then integration number, then Methods or
    /// Services, then index, then an object with ApiCode (method entries also have MarkUp). It
    /// stays null if loading failed, and every later lookup then throws and is handled by that
    /// method's catch.
    /// </summary>
    JObject ConfigJson;
    /// <summary>
    /// This picks the config branch that FindShipByNo and FindShippingServiceNo search. It starts
    /// at 0 and keeps whatever value the last caller on this instance set.
    /// </summary>
    int ApiProviderNo;

    /// <summary>
    /// Reads and parses the config once. A missing file or invalid JSON is only logged, so the
    /// object is still created with ConfigJson null.
    /// </summary>
    public ShippingApi()
    {
        try
        {
            // File.ReadAllText still honours a byte-order mark; Encoding.Default applies only to
            // files without one.
            ConfigJson = JObject.Parse(File.ReadAllText(ConfigFilePath, Encoding.Default));//opens the file for reading on the server
        }
        catch (Exception ex)
        {
            Files.WriteErrorLog("EXCEPTION(Constructor): " + ex.Message, "_ShippingErrorLog");
        }
    }

    // Formats a date for an Access date literal
    static string AccessDate(string value)
    {
        // Parses with the invariant culture, so numeric dates are read month before day. It
        // rewrites the value as yyyy-MM-dd HH:mm:ss so the text between the # marks reads the same
        // whatever the server culture is. Unparsable input throws FormatException, which both
        // callers catch.
        return DateTime.Parse(value, CultureInfo.InvariantCulture).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
    }

    // Escapes a text value for an Access string literal
    static string SqlText(string value)
    {
        // Doubling each single quote keeps the value inside its quoted literal; for example a'b
        // becomes a''b. Null becomes an empty string, so the concatenated SQL still has a closed
        // literal.
        return value == null ? "" : value.Replace("'", "''");
    }

    // ========================= Order Get/Update Operations ================= //
    public string GetShipStationOrders(string StartDate, string EndDate)
    {
        // Builds the XML order feed for integrations whose IntegrationVendor is 1, covering
        // shipped items last modified within the date range. It returns the XML text on success
        // and the exception message on any failure, so callers cannot tell the two apart by type.
        OleDbConnection myConnection = new OleDbConnection(DataBase.GetConnectionString());

        //Get Shipping Information Per Job Shipped in that date Time range.

        string queryString = "SELECT ShippedItems.ShipID, ShippedItems.ShipmentNo, Jobs.JobNo, Jobs.PO, Jobs.DateIn, \"Ready to Ship\" AS [Job Status], [ShippedItems].[LastModified] AS LastModified, \"MethodAPI: ServiceAPI\" AS ShippingMethod, Jobs.Subtotal AS OrderTotal, Jobs.Tax AS TaxAmount, ShippedItems.ShipAmt AS ShippingAmount, \"false\" AS Gift, Customers.CusNo AS CustomerCode, Customers.Name AS Company, [Contacts].[First] & \" \" & [Contacts].[Last] AS BillToName, Customers.Name AS BillToCompany, Contacts.Phone AS BillToPhone, Contacts.Email AS BillToEmail, ([Shipto].[Attention]) AS ShipToName, IIf([ShippedItems].[ShiptoNo]=0,[Customers].[Name],[Shipto].[Company]) AS ShipToCompany, IIf([ShippedItems].[ShiptoNo]=0,[Customers].[Address],[Shipto].[Address]) AS ShipToAddress1, IIf([ShippedItems].[ShiptoNo]=0,[Customers].[Address2],[Shipto].[Address2]) AS ShipToAddress2, IIf([ShippedItems].[ShiptoNo]=0,[Customers].[City],[Shipto].[City]) AS ShipToCity, IIf([ShippedItems].[ShiptoNo]=0,[Customers].[State],[Shipto].[State]) AS ShipToState,  IIf([ShippedItems].[ShiptoNo]=0,[Customers].[Zip],[Shipto].[Zip]) AS ShipToZip, ShipTo.Phone AS ShipToPhone, ShippedItems.ItemID AS ItemSKU, ShippedItems.ItemDes AS ItemName, ShippedItems.Weight AS ItemWeight, \"Ounces\" AS ItemWeightUnits, ShippedItems.QtyShipped, [Items].[Price]/[Items].[chargeqty] AS ItemUnitPrice, ShippedItems.[ShipBy], ShippedItems.ShippingServiceNo, ShippedItems.ShippingIntegrationNo, ShippingIntegration.[Name] AS IntegrationName, ShippingIntegration.[IntegrationVendor],  IIf(IIf([ShippedItems].[ShiptoNo]=0,[Customers].[Country],[Shipto].[Country]) Is Null Or IIf([ShippedItems].[ShiptoNo]=0,[Customers].[Country],[Shipto].[Country])='',IIf(IsNumeric(Left([ShipToZip],1)),'us','ca'),IIf([ShippedItems].[ShiptoNo]=0,[Customers].[Country],[Shipto].[Country])) AS ShipToCountry FROM ((((Customers INNER JOIN Jobs ON Customers.CusNo = Jobs.CusNo) LEFT JOIN Contacts ON Jobs.BuyerNo = Contacts.ContactNo) INNER JOIN ((ShipTo RIGHT JOIN ShippedItems ON ShipTo.ShiptoNo = ShippedItems.ShiptoNo) INNER JOIN Items ON ShippedItems.ItemID = Items.ItemID) ON Jobs.JobID = Items.JobID) LEFT JOIN Contacts AS Contacts_1 ON Customers.PayerNo = Contacts_1.ContactNo) INNER JOIN ShippingIntegration ON ShippedItems.ShippingIntegrationNo = ShippingIntegration.No";

        try
        {
            // Rows come back sorted by ShipmentNo, so all item rows of one shipment are adjacent,
            // and the grouping loop depends on that. When ShiptoNo is 0 the ship-to fields come
            // from the customer. When the country is null or empty, ShipToCountry falls back to
            // 'us' if the zip starts with a digit and to 'ca' otherwise.
            queryString += " WHERE ShippedItems.[LastModified] BETWEEN #" + AccessDate(StartDate) + "# AND #" + AccessDate(EndDate) + "#" + " ORDER BY ShippedItems.ShipmentNo";
            DataTable dt = DataBase.GetDataTable(queryString, "dataset");
            // Holds the last shipment written. Because it starts at 0, a shipment numbered 0 would
            // never be written.
            int lastShipmentNo = 0;
            //Header of the XML and each customer
            XElement xElement = new XElement("Orders");
            // Only a placeholder; it is replaced for each new shipment before use.
            XElement newHeader = new XElement("Order");

            foreach (DataRow row in dt.Rows)
            {
                //New Items Tags for every row to represent item/s per job shipped
                XElement xItems = new XElement("Items");
                // The direct cast needs the column to hold a boxed Int32. A DBNull here throws,
                // and the whole feed then returns the error message.
                var shipmentNumber = (int)row["ShipmentNo"];//gives the shipment number

                // A header starts only on the first row of a new vendor-1 shipment. Later rows of
                // the same shipment match lastShipmentNo and add nothing.
                if (shipmentNumber != lastShipmentNo && row["IntegrationVendor"].ToString() == "1")
                {

                    // DateIn is parsed and printed again with the server's current culture, so the
                    // OrderDate text follows that culture.
                    DateTime OrderDate = DateTime.Parse(row["DateIn"].ToString()); //Convert to DateTime
                                                                                     //Find names of Services and Methods
                    string ShipMethodCode = (string)ConfigJson["Integrations"][row["ShippingIntegrationNo"].ToString()]["Methods"][row["ShipBy"].ToString()]["ApiCode"];
                    string ShipServiceCode = ((string)ConfigJson["Integrations"][row["ShippingIntegrationNo"].ToString()]["Services"][row["ShippingServiceNo"].ToString()]["ApiCode"]).ToString();
                   
                    newHeader = new XElement("Order");
                    // OrderTotal, TaxAmount and each item's UnitPrice are sent as fixed 0.00, and
                    // Gift as false. ShippingMethod joins the method and service codes with a
                    // colon, so codes A and B give A:B. Country keeps only its first two
                    // characters, so a value shorter than two characters throws and fails the
                    // request.
                    newHeader.Add(
                        new XElement("OrderID", new XCData(row["ShipmentNo"].ToString())),
                        new XElement("OrderNumber", new XCData(row["JobNo"].ToString())),
                        new XElement("OrderDate", new XCData(OrderDate.ToString())),
                        new XElement("OrderStatus", new XCData(row["Job Status"].ToString())),
                        new XElement("LastModified", new XCData(row["LastModified"].ToString())),
                        new XElement("ShippingMethod", new XCData(ShipMethodCode+":"+ShipServiceCode)),
                        new XElement("PaymentMethod", ""),
                        new XElement("OrderTotal", new XCData("0.00")),
                        new XElement("TaxAmount", new XCData("0.00")),
                        new XElement("ShippingAmount", new XCData(row["ShippingAmount"].ToString())),
                        new XElement("CustomerNotes", ""),
                        new XElement("InternalNotes", ""),
                        new XElement("Gift", "false"),
                        new XElement("CustomField1", new XCData(row["PO"].ToString())),
                        new XElement("Customer",
                            new XElement("CustomerCode", new XCData(row["CustomerCode"].ToString())),
                            new XElement("BillTo",
                                new XElement("Name", new XCData(row["BillToName"].ToString())),
                                new XElement("Company", new XCData(row["BillToCompany"].ToString())),
                                new XElement("Phone", new XCData(row["BillToPhone"].ToString())),
                                new XElement("Email", new XCData(row["BillToEmail"].ToString())))
                            ),
                        new XElement("ShipTo",
                                new XElement("Name", new XCData(row["ShipToName"].ToString())),
                                new XElement("Company", new XCData(row["ShipToCompany"].ToString())),
                                new XElement("Address1", new XCData(row["ShipToAddress1"].ToString())),
                                new XElement("Address2", new XCData(row["ShipToAddress2"].ToString())),
                                new XElement("City", new XCData(row["ShipToCity"].ToString())),
                                new XElement("State", new XCData(row["ShipToState"].ToString())),
                                new XElement("PostalCode", new XCData(row["ShipToZip"].ToString())),
                                new XElement("Country", new XCData(row["ShipToCountry"].ToString().Substring(0, 2))),
                                new XElement("Phone", new XCData(row["ShipToPhone"].ToString())))
                        );

                }

                    //new Items Tags for each row,(Item)
                   
                    foreach (DataRow row2 in dt.Rows)
                    {
                        // Rescans every row for ones with this shipment number, which costs a full
                        // pass over the table per shipment. The vendor test here reads the outer
                        // row, the same as the header condition above.
                        if ((int)row2["ShipmentNo"] == shipmentNumber && shipmentNumber != lastShipmentNo && row["IntegrationVendor"].ToString() == "1")
                        {
                            XElement newItem = new XElement("Item",
                                    new XElement("SKU", new XCData(row2["ItemSKU"].ToString())),
                                    new XElement("Name", new XCData(row2["ItemName"].ToString())),
                                    new XElement("ImageUrl", ""),
                                    new XElement("Weight", new XCData(row2["ItemWeight"].ToString())),
                                    new XElement("WeightUnits", "Ounces"),
                                    new XElement("Quantity", new XCData(row2["QtyShipped"].ToString())),
                                    new XElement("UnitPrice", new XCData("0.00")),
                                    new XElement("Location", "")
                            );
                            xItems.Add(newItem);
                        }
                    }
                    // Attaches the items and header to the root once per shipment, then records
                    // the shipment so its remaining adjacent rows are skipped. Rows of shipments
                    // that are not vendor 1 leave lastShipmentNo unchanged.
                    if (shipmentNumber != lastShipmentNo && row["IntegrationVendor"].ToString() == "1")
                    {
                        newHeader.Add(xItems);
                        xElement.Add(newHeader);
                        lastShipmentNo = shipmentNumber;
                    }
            }
            // The full XML is logged before it is returned.
            Files.WriteErrorLog("\n---ShipStationOrderRequest---\n" + xElement.ToString(), "_ShipStationXmlLog");
            return xElement.ToString();
        }
        catch (Exception ex)
        {
            Files.WriteErrorLog("\n---\nEXCEPTION(OrderRequest): " + ex.Message, "_ShippingErrorLog");
            return ex.Message;
        }
    }

    // ============================================================//
    // ===================== Notify Shipment Information ======== //
    // ============================================================//
    public bool ShipStationUpdateOrder(XDocument XmlRequestBody)
    {
        // Applies a ShipNotice whose OrderID holds the shipment number, as sent by
        // GetShipStationOrders. These reads run before the try, so a missing element
        // (XPathSelectElement returns null) throws to the caller instead of returning false.
        // FindJobID gives "0" for a non-numeric id.
        var StrJobID = FindJobID(XmlRequestBody.XPathSelectElement("ShipNotice/OrderID").Value);
        int ShipmentNo = 0;
        // A non-numeric OrderID leaves ShipmentNo at 0.
        int.TryParse(XmlRequestBody.XPathSelectElement("ShipNotice/OrderID").Value, out ShipmentNo);
        string TrackingNo = XmlRequestBody.XPathSelectElement("ShipNotice/TrackingNumber").Value;
        string CarrierCode = XmlRequestBody.XPathSelectElement("ShipNotice/Carrier").Value;
        string ServiceCode = XmlRequestBody.XPathSelectElement("ShipNotice/Service").Value;
        // ShipDate is parsed with the server's current culture, so day and month order follows
        // that culture; unparsable text throws to the caller.
        DateTime ShipDate = DateTime.Parse(XmlRequestBody.XPathSelectElement("ShipNotice/ShipDate").Value);
        Decimal ShippingCost = 0.00M;
        // An unparsable cost leaves ShippingCost at 0.00 rather than failing.
        Decimal.TryParse(XmlRequestBody.XPathSelectElement("ShipNotice/ShippingCost").Value, out ShippingCost);


       // Selects the shipment row whose ShipID equals the shipment number; the charge flag is read
       // from that row.
       string ShipChargeAddedQuery= "SELECT * FROM ShippedItems WHERE ShipmentNo = "+ ShipmentNo+  " AND ShipID = "+ShipmentNo; 

        DataTable ShipChargeAddedTable = DataBase.GetDataTable(ShipChargeAddedQuery, "dataset");

        bool ShipChargeAdded  = false;
        foreach (DataRow rows in ShipChargeAddedTable.Rows)
        {
            // bool.TryParse accepts only True or False text in any case, so any other text leaves
            // the flag false. With several rows, the last one wins.
            bool.TryParse(rows["ShipChargeAdded"].ToString(), out ShipChargeAdded);
        }
        

        DataSet dataset = new DataSet("dataset");
        OleDbConnection myConnection = new OleDbConnection(DataBase.GetConnectionString());

        //Update the ShippedItems table
        try
        {
            // This must run before the two lookups below, which read ApiProviderNo to choose the
            // config branch. An unknown name gives 0.
            ApiProviderNo = FindIntegrationNo("ShipStation"); // the carrier and service codes are those of the ShipStation integration
            // Both lookups return 0 for a code found at index 0 and also for no match, so the
            // branches below treat index 0 as not supplied.
            byte byShipBy = FindShipByNo(CarrierCode); //Table ShippedItems, field ShipBy
            int intServiceCode = FindShippingServiceNo(ServiceCode); // table ShippedItems, field ShippingServiceNo


            OleDbCommand myQueryString1 = new OleDbCommand("", myConnection);

            // OleDb binds parameters by position, not by name. Each branch therefore adds its own
            // parameters first, in SQL order, and the three shared ones are appended after them.
            // When ShipBy alone is found, ShippingServiceNo is reset to 0. When both are 0, the
            // last branch changes only the tracking number and ship date.
            if (intServiceCode == 0 && byShipBy != 0)
            {
                myQueryString1 = new OleDbCommand("UPDATE ShippedItems SET [ShipBy] = @DbShipBy, [ShippingServiceNo] = 0, [Tracking] = @DbTracking, [Shipped] = @DbShipped WHERE ShipmentNo = @DbShipmentNo", myConnection);
                myQueryString1.Parameters.Add("@DbShipBy", OleDbType.UnsignedTinyInt).Value = byShipBy;
            }
            else if (intServiceCode != 0 && byShipBy == 0)
            {
                myQueryString1.CommandText = "UPDATE ShippedItems SET [ShippingServiceNo] = @DbShipServiceNo, [Tracking] = @DbTracking, [Shipped] = @DbShipped WHERE ShipmentNo = @DbShipmentNo";
                myQueryString1.Parameters.Add("@DbShipServiceNo", OleDbType.Integer).Value = intServiceCode;

            }
            else if (intServiceCode != 0 && byShipBy != 0)
            {
                myQueryString1 = new OleDbCommand("UPDATE ShippedItems SET [ShippingServiceNo] = @DbShipServiceNo, [ShipBy] = @DbShipBy, [Tracking] = @DbTracking, [Shipped] = @DbShipped WHERE ShipmentNo = @DbShipmentNo", myConnection);
                myQueryString1.Parameters.Add("@DbShipServiceNo", OleDbType.Integer).Value = intServiceCode;
                myQueryString1.Parameters.Add("@DbShipBy", OleDbType.UnsignedTinyInt).Value = byShipBy;
            }
            else
            { myQueryString1 = new OleDbCommand("UPDATE ShippedItems SET [Tracking] = @DbTracking, [Shipped] = @DbShipped WHERE ShipmentNo = @DbShipmentNo", myConnection); }

            myQueryString1.Parameters.Add("@DbTracking", OleDbType.VarChar).Value = TrackingNo;
            myQueryString1.Parameters.Add("@DbShipped", OleDbType.Date).Value = ShipDate;
            myQueryString1.Parameters.Add("@DbShipmentNo", OleDbType.Integer).Value = ShipmentNo;
            OleDbDataAdapter trackingAdapter = new OleDbDataAdapter(myQueryString1);
            // Fill runs the UPDATE: the adapter opens and closes the connection itself, and the
            // statement returns no rows, so dataset stays empty. Every row with this ShipmentNo
            // gets the tracking number and date.
            trackingAdapter.Fill(dataset, "dataset");

            Decimal ShippingCostDB = 0.00M;
            int ShippingIntegrationNo = 0;
            // Read again after the tracking update. The last row's stored cost and integration
            // number are kept, and both stay 0 when there is no row.
            DataTable dt1 = DataBase.GetDataTable("SELECT * FROM ShippedItems WHERE ShipmentNo = " + ShipmentNo + " AND ShipID = " + ShipmentNo, "dataset");
            foreach (DataRow rows1 in dt1.Rows)
            {
                Decimal.TryParse(rows1["ShippingCost"].ToString(), out ShippingCostDB);
                int.TryParse(rows1["ShippingIntegrationNo"].ToString(), out ShippingIntegrationNo);
            }

            // The charge is posted when the flag is unset or the stored cost is zero. A shipment
            // already charged with a non-zero cost skips everything below, so a repeated notice
            // adds shipping to the job again only while the stored cost is 0.
            if (ShipChargeAdded == false || ShippingCostDB == 0.00M)
            {
                // MarkUp is a percentage, looked up with the integration number from the shipment
                // row and the ShipBy index from the notice. A missing entry throws and returns
                // false, but the tracking update above has already been saved.
                Decimal ShippingMarkUp = (decimal)ConfigJson["Integrations"][ShippingIntegrationNo.ToString()]["Methods"][byShipBy.ToString()]["MarkUp"];

                OleDbCommand myQueryString2 = new OleDbCommand("UPDATE ShippedItems\r\n                                                         SET [ShipAmt]   = @DbShipAmt,\r\n                                                             [ShippingCost] = @DbShipCost,\r\n                                                             [ShipChargeAdded] = @DbShipChargeAdded\r\n                                                        WHERE ShipmentNo = @DbShipmentNo AND ShipID = @DbShipmentNo", myConnection);
                // ShipAmt is the cost plus the markup percent, rounded to cents; for example, cost
                // 10.00 with MarkUp 15 gives 10.00 + 1.50 = 11.50. ShippingCost keeps the raw cost
                // rounded, and ShipChargeAdded is set to 1.
                myQueryString2.Parameters.Add("@DbShipAmt", OleDbType.Currency).Value = Decimal.Round(ShippingCost + (ShippingCost * (ShippingMarkUp / 100)), 2);
                myQueryString2.Parameters.Add("@DbShipCost", OleDbType.Currency).Value = Decimal.Round(ShippingCost, 2);
                myQueryString2.Parameters.Add("@DbShipChargeAdded", OleDbType.Integer).Value = 1;
                myQueryString2.Parameters.Add("@DbShipmentNo", OleDbType.Integer).Value = ShipmentNo;


                OleDbDataAdapter myDataAdapter = new OleDbDataAdapter(myQueryString2);
                myDataAdapter.Fill(dataset, "dataset");

                //Update the Jobs Table
                DataTable dt = DataBase.GetDataTable("SELECT * FROM Jobs WHERE JobID = " + StrJobID, "dataset");

                // The job's current Shipping, Balance and Tax are read and then raised by this
                // shipment's charge. With no job row, all three stay 0.
                Decimal balance = 0.00M;
                Decimal subToTax = 0.00M;
                Decimal Tax = 0.00M;
                Decimal taxShippingvalue = 0.00M;
                int TaxNo = 0;
                int TaxShipping = 0;
                foreach (DataRow rows in dt.Rows)
                {
                    Decimal.TryParse(rows["Shipping"].ToString(), out subToTax);
                    Decimal.TryParse(rows["Balance"].ToString(), out balance);
                    Decimal.TryParse(rows["Tax"].ToString(), out Tax);

                    int.TryParse(rows["TaxNo"].ToString(), out TaxNo);
                    if (TaxNo != 0)
                    {
                        // The Taxes row is chosen by the job's TaxNo. If there is no such row,
                        // Rows[0] throws and the method returns false after the shipment row has
                        // already been charged.
                        DataTable dt1Tax = DataBase.GetDataTable(@"SELECT * FROM [Taxes] WHERE [No] = " + TaxNo, "dataset");
                        Decimal TaxPercent = 0.00M;
                        Decimal.TryParse(dt1Tax.Rows[0]["TaxPercent"].ToString(), out TaxPercent);
                        int.TryParse(dt1Tax.Rows[0]["TaxShipping"].ToString(), out TaxShipping);

                        if (TaxShipping == 1)
                        {
                            // The stored TaxPercent is divided by 10000 and then by 100, so 50000
                            // becomes 0.05. Then 11.50 of marked-up shipping gives 0.575, which
                            // Decimal.Round takes to 0.58, because banker's rounding sends the
                            // midpoint to the even digit. When TaxShipping is not 1, shipping is
                            // not taxed.
                            TaxPercent = TaxPercent / 10000M / 100M;
                            taxShippingvalue = Decimal.Round((ShippingCost + (ShippingCost * (ShippingMarkUp / 100))) * TaxPercent, 2);
                        }
                        else { taxShippingvalue = 0.00M; }
                    }
                    // Balance gains the cost, the markup and the shipping tax. For example,
                    // Shipping 5.00, Balance 100.00 and Tax 6.00, with 11.50 of shipping and 0.58
                    // of tax, become 16.50, 112.08 and 6.58. taxShippingvalue stays 0 when the job
                    // has no TaxNo.
                    balance += ShippingCost + taxShippingvalue + ShippingCost * (ShippingMarkUp / 100);
                    subToTax += ShippingCost + (ShippingCost * (ShippingMarkUp / 100));
                    Tax += taxShippingvalue;
                }

                OleDbCommand myQueryString = new OleDbCommand("UPDATE Jobs\r\n                                                         SET [Shipping] = @DbShipping,\r\n                                                             [Balance] = @DbBalance,\r\n                                                             [Tax] = @DbTax\r\n                                                        WHERE JobID = @DbJobID", myConnection);
                // Totals are rounded to cents only here. Parameters are added in the order of the
                // SET list and then the WHERE clause, because OleDb binds by position.
                myQueryString.Parameters.Add("@DbShipping", OleDbType.Currency).Value = Decimal.Round(subToTax, 2);
                myQueryString.Parameters.Add("@DbBalance", OleDbType.Currency).Value = Decimal.Round(balance, 2);
                myQueryString.Parameters.Add("@DbTax", OleDbType.Currency).Value = Decimal.Round(Tax, 2);
                // StrJobID is text; OleDb converts it to Integer when the command runs.
                myQueryString.Parameters.Add("@DbJobID", OleDbType.Integer).Value = StrJobID;


                OleDbDataAdapter da = new OleDbDataAdapter(myQueryString);
                da.Fill(dataset, "dataset");
            }
        }


        catch (Exception ex)
        { Files.WriteErrorLog("\n---\n EXCEPTION(ShipStationNotify): " + ex.Message, "_ShippingErrorLog"); return false; }


        
        // The notice is logged only on success; the catch above returns false without logging the
        // XML.
        Files.WriteErrorLog("\n---ShipNoticeRequest---\n" + XmlRequestBody.ToString(), "_ShipStationXmlLog");
        return true;
    }

    // ============================================================//
    // ===================== Order Get Request for API ============ //
    // ============================================================//
    public string GetOrders(string StartDate, string EndDate, int JobNo = 0, int ShipmentNo = 0, string ApiProvider = "")
    {
        // Builds the general shipment feed. Unlike the ShipStation feed, it has no vendor filter,
        // sends carrier and service codes as separate elements, passes DateIn and Country through
        // unchanged, and can be narrowed to one shipment or one job. It uses the same return
        // contract: XML text, or the exception message.
        OleDbConnection myConnection = new OleDbConnection(DataBase.GetConnectionString());
        try
        {
            // An unknown provider name gives 0, so the date-range filter then keeps only shipments
            // whose ShippingIntegrationNo is 0.
            ApiProviderNo = FindIntegrationNo(ApiProvider);
            //Get Shipping Information Per Job Shipped in that date Time range.
            string Filter = "";
            // A non-zero ShipmentNo takes precedence, then a non-zero JobNo, and otherwise the
            // date range is used. Only the date-range form filters by integration, so a shipment
            // or job lookup returns rows of any integration. Both numbers are ints, so only digits
            // and a sign are concatenated into the SQL.
            if (ShipmentNo != 0)
            { Filter = " WHERE ShippedItems.ShipmentNo = " + ShipmentNo; }
            else if (JobNo != 0)
            { Filter = " WHERE Jobs.JobNo = " + JobNo; }
            else
            { Filter = " WHERE ShippedItems.[LastModified] BETWEEN #" + AccessDate(StartDate) + "# AND #" + AccessDate(EndDate) + "#" + " AND ShippedItems.[ShippingIntegrationNo] = " + ApiProviderNo; }

            string queryString = "SELECT ShippedItems.ShipID, ShippedItems.ShipmentNo, Jobs.JobNo, Jobs.DateIn, \"Ready to Ship\" AS [Job Status], Jobs.PO, [ShippedItems].[LastModified] AS LastModified, \"MethodAPI: ServiceAPI\" AS ShippingMethod, Jobs.Subtotal AS OrderTotal, Jobs.Tax AS TaxAmount, ShippedItems.ShipAmt AS ShippingAmount, \"false\" AS Gift, Customers.CusNo AS CustomerCode, Customers.Name AS Company, [Contacts].[First] & \" \" & [Contacts].[Last] AS BillToName, Customers.Name AS BillToCompany, Contacts.Phone AS BillToPhone, Contacts.Email AS BillToEmail, ([Shipto].[Attention]) AS ShipToName, IIf([ShippedItems].[ShiptoNo]=0,[Customers].[Name],[Shipto].[Company]) AS ShipToCompany, IIf([ShippedItems].[ShiptoNo]=0,[Customers].[Address],[Shipto].[Address]) AS ShipToAddress1, IIf([ShippedItems].[ShiptoNo]=0,[Customers].[Address2],[Shipto].[Address2]) AS ShipToAddress2, IIf([ShippedItems].[ShiptoNo]=0,[Customers].[City],[Shipto].[City]) AS ShipToCity, IIf([ShippedItems].[ShiptoNo]=0,[Customers].[State],[Shipto].[State]) AS ShipToState,  IIf([ShippedItems].[ShiptoNo]=0,[Customers].[Zip],[Shipto].[Zip]) AS ShipToZip, ShipTo.Phone AS ShipToPhone, ShippedItems.ItemID AS ItemSKU, ShippedItems.ItemDes AS ItemName, ShippedItems.Weight AS ItemWeight, \"Ounces\" AS ItemWeightUnits, ShippedItems.QtyShipped, [Items].[Price]/[Items].[chargeqty] AS ItemUnitPrice, ShippedItems.[ShipBy], ShippedItems.ShippingServiceNo, ShippedItems.ShippingIntegrationNo, ShippingIntegration.[Name] AS IntegrationName,  IIf(IIf([ShippedItems].[ShiptoNo]=0,[Customers].[Country],[Shipto].[Country]) Is Null Or IIf([ShippedItems].[ShiptoNo]=0,[Customers].[Country],[Shipto].[Country])='',IIf(IsNumeric(Left([ShipToZip],1)),'us','ca'),IIf([ShippedItems].[ShiptoNo]=0,[Customers].[Country],[Shipto].[Country])) AS ShipToCountry FROM ((((Customers INNER JOIN Jobs ON Customers.CusNo = Jobs.CusNo) LEFT JOIN Contacts ON Jobs.BuyerNo = Contacts.ContactNo) INNER JOIN ((ShipTo RIGHT JOIN ShippedItems ON ShipTo.ShiptoNo = ShippedItems.ShiptoNo) INNER JOIN Items ON ShippedItems.ItemID = Items.ItemID) ON Jobs.JobID = Items.JobID) LEFT JOIN Contacts AS Contacts_1 ON Customers.PayerNo = Contacts_1.ContactNo) INNER JOIN ShippingIntegration ON ShippedItems.ShippingIntegrationNo = ShippingIntegration.No";
            // Sorted by ShipmentNo so the grouping loop finds each shipment's rows together.
            queryString += Filter + " ORDER BY ShippedItems.ShipmentNo";

            DataTable dt = DataBase.GetDataTable(queryString, "dataset");
            int lastShipmentNo = 0;
            //Header of the XML and each customer
            XElement xElement = new XElement("Shipments");
            XElement newHeader = new XElement("Shipment");

            foreach (DataRow row in dt.Rows)
            {
                //New Items Tags for every row to represent item/s per job shipped
                XElement xItems = new XElement("Items");
                var shipmentNumber = (int)row["ShipmentNo"];//gives the shipment number
                // The first row of a new shipment starts its header. The config lookups key on the
                // row's own integration number, not on ApiProviderNo.
                if (shipmentNumber != lastShipmentNo)
                {
                    //Find names of Services and Methods
                    string ShipMethodCode = (string)ConfigJson["Integrations"][row["ShippingIntegrationNo"].ToString()]["Methods"][row["ShipBy"].ToString()]["ApiCode"];
                    string ShipServiceCode = ((string)ConfigJson["Integrations"][row["ShippingIntegrationNo"].ToString()]["Services"][row["ShippingServiceNo"].ToString()]["ApiCode"]).ToString();

                    newHeader = new XElement("Shipment");
                    newHeader.Add(
                        new XElement("ShipNo", new XCData(row["ShipmentNo"].ToString())),
                        new XElement("OrderNumber", new XCData(row["JobNo"].ToString())),
                        new XElement("OrderDate", new XCData(row["DateIn"].ToString())),
                        new XElement("OrderStatus", new XCData(row["Job Status"].ToString())),
                        new XElement("LastModified", new XCData(row["LastModified"].ToString())),
                        new XElement("PO", new XCData(row["PO"].ToString())),
                        new XElement("ShippingCarrier", new XCData(ShipMethodCode)),
                        new XElement("ShippingService", new XCData(ShipServiceCode)),
                        new XElement("Customer",
                            new XElement("CustomerCode", new XCData(row["CustomerCode"].ToString())),
                            new XElement("BillTo",
                                new XElement("Name", new XCData(row["BillToName"].ToString())),
                                new XElement("Company", new XCData(row["BillToCompany"].ToString())),
                                new XElement("Phone", new XCData(row["BillToPhone"].ToString())),
                                new XElement("Email", new XCData(row["BillToEmail"].ToString())))
                            ),
                        new XElement("ShipTo",
                                new XElement("Name", new XCData(row["ShipToName"].ToString())),
                                new XElement("Company", new XCData(row["ShipToCompany"].ToString())),
                                new XElement("Address1", new XCData(row["ShipToAddress1"].ToString())),
                                new XElement("Address2", new XCData(row["ShipToAddress2"].ToString())),
                                new XElement("City", new XCData(row["ShipToCity"].ToString())),
                                new XElement("State", new XCData(row["ShipToState"].ToString())),
                                new XElement("PostalCode", new XCData(row["ShipToZip"].ToString())),
                                new XElement("Country", new XCData(row["ShipToCountry"].ToString())),
                                new XElement("Phone", new XCData(row["ShipToPhone"].ToString())))
                        );

                }

                //new Items Tags for each row,(Item)
                foreach (DataRow row2 in dt.Rows)
                {
                    // Collects every row of this shipment into Items. It adds items only on the
                    // shipment's first row, because later rows match lastShipmentNo.
                    if ((int)row2["ShipmentNo"] == shipmentNumber && shipmentNumber != lastShipmentNo)
                    {
                        XElement newItem = new XElement("Item",
                               new XElement("ItemID", new XCData(row2["ItemSKU"].ToString())),
                               new XElement("Name", new XCData(row2["ItemName"].ToString())),
                               new XElement("Weight", new XCData(row2["ItemWeight"].ToString())),
                               new XElement("WeightUnits", "Ounces"),
                               new XElement("Quantity", new XCData(row2["QtyShipped"].ToString()))
                              );
                        xItems.Add(newItem);
                    }
                }
                // Written once per shipment; the remaining rows of this shipment then fail the
                // test above.
                if (shipmentNumber != lastShipmentNo)
                {
                    newHeader.Add(xItems);
                    xElement.Add(newHeader);
                    lastShipmentNo = shipmentNumber;
                }
            }
            // Logged to a different log from the ShipStation feed.
            Files.WriteErrorLog("\n---ShipOrderRequest---\n" + xElement.ToString(), "_ShippingXmlLog");
            return xElement.ToString();
        }
        catch (Exception ex)
        {
            Files.WriteErrorLog("\n---\nEXCEPTION(OrderRequest): " + ex.Message, "_ShippingErrorLog");
            return ex.Message;
        }
    }

    /// <summary>
    /// Applies a general ShipNotice whose ShipNo holds the shipment number, with the same steps as
    /// ShipStationUpdateOrder. The differences are that the integration number comes from the
    /// shipment's own row, ShipAmt and ShippingCost are stored unrounded, and Shipping gains a
    /// rounded charge. As there, the element reads before the try throw to the caller when an
    /// element is missing.
    /// </summary>
    public bool UpdateOrder(XDocument XmlRequestBody, string ApiProvider)
    {

        int ShipmentNo = 0;
        int.TryParse(XmlRequestBody.XPathSelectElement("ShipNotice/ShipNo").Value, out ShipmentNo);
        var StrJobID = FindJobID(XmlRequestBody.XPathSelectElement("ShipNotice/ShipNo").Value);
        string TrackingNo = XmlRequestBody.XPathSelectElement("ShipNotice/TrackingNumber").Value;
        string CarrierCode = XmlRequestBody.XPathSelectElement("ShipNotice/Carrier").Value;
        string ServiceCode = XmlRequestBody.XPathSelectElement("ShipNotice/Service").Value;
        DateTime ShipDate = DateTime.Parse(XmlRequestBody.XPathSelectElement("ShipNotice/ShipDate").Value);
        Decimal ShippingCost = 0.00M;
        Decimal.TryParse(XmlRequestBody.XPathSelectElement("ShipNotice/ShippingCost").Value, out ShippingCost);

        string ShipChargeAddedQuery = "SELECT * FROM ShippedItems WHERE ShipmentNo = " + ShipmentNo + " AND ShipID = " + ShipmentNo;

        DataTable ShipChargeAddedTable = DataBase.GetDataTable(ShipChargeAddedQuery, "dataset");

        bool ShipChargeAdded = false;
        foreach (DataRow rows in ShipChargeAddedTable.Rows)
        {
            bool.TryParse(rows["ShipChargeAdded"].ToString(), out ShipChargeAdded);
        }

        DataSet dataset = new DataSet("dataset");
        OleDbConnection myConnection = new OleDbConnection(DataBase.GetConnectionString());

        //Update the ShippedItems table
        try
        {
            Decimal ShippingCostDB = 0.00M;
            int ShippingIntegrationNo = 0;
            // This must come before the lookups below. Setting ApiProviderNo from the shipment row
            // makes FindShipByNo and FindShippingServiceNo search that integration's codes. With
            // no row, ApiProviderNo keeps its previous value.
            DataTable dt1 = DataBase.GetDataTable("SELECT * FROM ShippedItems WHERE ShipmentNo = " + ShipmentNo + " AND ShipID = " + ShipmentNo, "dataset");
            foreach (DataRow rows1 in dt1.Rows)
            {
                Decimal.TryParse(rows1["ShippingCost"].ToString(), out ShippingCostDB);
                int.TryParse(rows1["ShippingIntegrationNo"].ToString(), out ShippingIntegrationNo);
                ApiProviderNo = ShippingIntegrationNo;
            }



            // A 0 from either lookup means index 0 or no match, and the branches below treat the
            // two alike.
            byte byShipBy = FindShipByNo(CarrierCode); //Table ShippedItems, field ShipBy
            int intServiceCode = FindShippingServiceNo(ServiceCode); // table ShippedItems, field ShippingServiceNo


            OleDbCommand myQueryString1 = new OleDbCommand("", myConnection);

            // The same four branches and the same positional parameter order as in
            // ShipStationUpdateOrder.
            if (intServiceCode == 0 && byShipBy != 0)
            {
                myQueryString1 = new OleDbCommand("UPDATE ShippedItems SET [ShipBy] = @DbShipBy, [ShippingServiceNo] = 0, [Tracking] = @DbTracking, [Shipped] = @DbShipped WHERE ShipmentNo = @DbShipmentNo", myConnection);
                myQueryString1.Parameters.Add("@DbShipBy", OleDbType.UnsignedTinyInt).Value = byShipBy;
            }
            else if (intServiceCode != 0 && byShipBy == 0)
            {
                myQueryString1.CommandText = "UPDATE ShippedItems SET [ShippingServiceNo] = @DbShipServiceNo, [Tracking] = @DbTracking, [Shipped] = @DbShipped WHERE ShipmentNo = @DbShipmentNo";
                myQueryString1.Parameters.Add("@DbShipServiceNo", OleDbType.Integer).Value = intServiceCode;

            }
            else if (intServiceCode != 0 && byShipBy != 0)
            {
                myQueryString1 = new OleDbCommand("UPDATE ShippedItems SET [ShippingServiceNo] = @DbShipServiceNo, [ShipBy] = @DbShipBy, [Tracking] = @DbTracking, [Shipped] = @DbShipped WHERE ShipmentNo = @DbShipmentNo", myConnection);
                myQueryString1.Parameters.Add("@DbShipServiceNo", OleDbType.Integer).Value = intServiceCode;
                myQueryString1.Parameters.Add("@DbShipBy", OleDbType.UnsignedTinyInt).Value = byShipBy;
            }
            else
            { myQueryString1 = new OleDbCommand("UPDATE ShippedItems SET [Tracking] = @DbTracking, [Shipped] = @DbShipped WHERE ShipmentNo = @DbShipmentNo", myConnection); }

            myQueryString1.Parameters.Add("@DbTracking", OleDbType.VarChar).Value = TrackingNo;
            myQueryString1.Parameters.Add("@DbShipped", OleDbType.Date).Value = ShipDate;
            myQueryString1.Parameters.Add("@DbShipmentNo", OleDbType.Integer).Value = ShipmentNo;
            OleDbDataAdapter trackingAdapter = new OleDbDataAdapter(myQueryString1);
            // Runs the UPDATE through Fill, which opens and closes the connection itself.
            trackingAdapter.Fill(dataset, "dataset");


            //If Charge is not added or stored shipping Cost is 0.00
            if (ShipChargeAdded == false || ShippingCostDB == 0.00M)
            {
                // A missing MarkUp entry throws and returns false, with the tracking update
                // already saved.
                Decimal ShippingMarkUp = (decimal)ConfigJson["Integrations"][ShippingIntegrationNo.ToString()]["Methods"][byShipBy.ToString()]["MarkUp"];

                OleDbCommand myQueryString2 = new OleDbCommand("UPDATE ShippedItems\r\n                                                         SET [ShipAmt]   = @DbShipAmt,\r\n                                                             [ShippingCost] = @DbShipCost,\r\n                                                             [ShipChargeAdded] = @DbShipChargeAdded\r\n                                                        WHERE ShipmentNo = @DbShipmentNo AND ShipID = @DbShipmentNo", myConnection);

                //ADD mark up value in percent (a negative mark up lowers the amount)
                myQueryString2.Parameters.Add("@DbShipAmt", OleDbType.Currency).Value = ShippingCost + (ShippingCost * (ShippingMarkUp / 100));
                // These values are not rounded here; for example, cost 10.01 with MarkUp 15 passes
                // 11.5115 as ShipAmt.
                myQueryString2.Parameters.Add("@DbShipCost", OleDbType.Currency).Value = ShippingCost;

                myQueryString2.Parameters.Add("@DbShipChargeAdded", OleDbType.Integer).Value = 1;
                myQueryString2.Parameters.Add("@DbShipmentNo", OleDbType.Integer).Value = ShipmentNo;


                OleDbDataAdapter myDataAdapter = new OleDbDataAdapter(myQueryString2);
                myDataAdapter.Fill(dataset, "dataset");

                //Update the Jobs Table
                DataTable dt = DataBase.GetDataTable("SELECT * FROM Jobs WHERE JobID = " + StrJobID, "dataset");

                Decimal balance = 0.00M;
                Decimal subToTax = 0.00M;
                Decimal Tax = 0.00M;
                Decimal taxShippingvalue = 0.00M;
                int TaxNo = 0;
                int TaxShipping = 0;
                foreach (DataRow rows in dt.Rows)
                {
                    Decimal.TryParse(rows["Shipping"].ToString(), out subToTax);
                    Decimal.TryParse(rows["Balance"].ToString(), out balance);
                    Decimal.TryParse(rows["Tax"].ToString(), out Tax);

                    int.TryParse(rows["TaxNo"].ToString(), out TaxNo);
                    if (TaxNo != 0)
                    {
                        DataTable dt1Tax = DataBase.GetDataTable(@"SELECT * FROM [Taxes] WHERE [No] = " + TaxNo, "dataset");
                        Decimal TaxPercent = 0.00M;
                        Decimal.TryParse(dt1Tax.Rows[0]["TaxPercent"].ToString(), out TaxPercent);
                        int.TryParse(dt1Tax.Rows[0]["TaxShipping"].ToString(), out TaxShipping);

                        if (TaxShipping == 1)
                        {
                            // Same scaling as the ShipStation path: 50000 becomes 0.05.
                            TaxPercent = (TaxPercent / 10000M) / 100M;
                            taxShippingvalue = Decimal.Round((ShippingCost + (ShippingCost * (ShippingMarkUp / 100))) * TaxPercent, 2);

                        }
                        else { taxShippingvalue = 0.00M; }
                    }
                    balance += ShippingCost + taxShippingvalue + (ShippingCost * (ShippingMarkUp / 100));
                    // Shipping gains the rounded charge while Balance gains the unrounded one.
                    // With 11.5115, Shipping rises by 11.51 and Balance by 11.5115 plus tax,
                    // rounded only when written.
                    subToTax += Decimal.Round((ShippingCost + (ShippingCost * (ShippingMarkUp / 100))), 2);
                    Tax += taxShippingvalue;
                }

                OleDbCommand myQueryString = new OleDbCommand("UPDATE Jobs\r\n                                                         SET [Shipping] = @DbShipping,\r\n                                                             [Balance] = @DbBalance,\r\n                                                             [Tax] = @DbTax\r\n                                                        WHERE JobID = @DbJobID", myConnection);
                // Parameter order follows the SET list and then the WHERE clause, because OleDb
                // binds by position.
                myQueryString.Parameters.Add("@DbShipping", OleDbType.Currency).Value = Decimal.Round(subToTax, 2);
                myQueryString.Parameters.Add("@DbBalance", OleDbType.Currency).Value = Decimal.Round(balance, 2);
                myQueryString.Parameters.Add("@DbTax", OleDbType.Currency).Value = Decimal.Round(Tax, 2);
                myQueryString.Parameters.Add("@DbJobID", OleDbType.Integer).Value = StrJobID;


                OleDbDataAdapter da = new OleDbDataAdapter(myQueryString);
                da.Fill(dataset, "dataset");
            }
        }


        catch (Exception ex)
        { Files.WriteErrorLog("\n---\n EXCEPTION(ShipStationNotify): " + ex.Message, "_ShippingErrorLog"); return false; }
        // Logged under the ShipStation log name as well; the catch above returns false without
        // logging the notice.
        Files.WriteErrorLog("\n---ShipNoticeRequest---\n" + XmlRequestBody.ToString(), "_ShipStationXmlLog");
        return true;

    }


    /// <summary>
    /// Looks up the integration by name. It returns true only if at least one row exists and every
    /// matching row's Username and Password equal the given values exactly, using an ordinal,
    /// case-sensitive comparison. Any exception also gives false.
    /// </summary>
    public bool AuthorizeShipCredentials(string Username, string Password, string ApiProvider)
    {
        try
        {
            // SqlText doubles quotes so the provider name stays inside its literal.
            DataTable dt1 = DataBase.GetDataTable("SELECT * FROM ShippingIntegration WHERE [NAME] = '" + SqlText(ApiProvider) + "'", "dataset");
            if (dt1.Rows.Count == 0)
            {
                Files.WriteErrorLog("EXCEPTION(Authorization): Integration not Found", "_ShippingErrorLog");
                return false;
            }
            foreach (DataRow rows in dt1.Rows)
            {

                // A single row that does not match is enough to refuse.
                if (Username != rows["Username"].ToString() || Password != rows["Password"].ToString())
                { return false; }
            }
        }

        catch (Exception ex) { Files.WriteErrorLog("EXCEPTION(Authorization): " + ex.Message, "_ShippingErrorLog"); return false; }

        return true;
    }


    // ================== Find Shipping Methods by code ============================================= // 

    public byte FindShipByNo(string CarrierCode)
    {
        // Returns the position of CarrierCode among the Methods of integration ApiProviderNo. It
        // returns 0 when nothing matches, the integration is missing or the config failed to load.
        // For example, with Methods "0" coded A and "1" coded B, code B gives 1.
        byte ShipMethodNo = 0;
        try
        {
            int Index = 0;
            // Counts the children but reads them by key "0", "1" and so on, so the keys must run
            // consecutively from 0. A gap makes the lookup null, the next index throws, and the
            // search ends with 0. The comparison is ordinal and case-sensitive.
            foreach (JToken ShippingMethod in ConfigJson.SelectToken("Integrations." + ApiProviderNo + ".Methods"))
            {
                string ApiCode = (string)ConfigJson["Integrations"][ApiProviderNo.ToString()]["Methods"][Index.ToString()]["ApiCode"];
                if (ApiCode == CarrierCode)
                { byte.TryParse(Index.ToString(), out ShipMethodNo); return ShipMethodNo; }
                Index += 1;
            }
        }
        catch (Exception ex) { Files.WriteErrorLog("\n---FindShipByNo---\n " + ex.Message, "_ShippingErrorLog"); }

        return ShipMethodNo;
    }
    /// <summary>
    /// The same search over Services, returning the position as an int with no 255 limit. Again, 0
    /// means either the first service or no match.
    /// </summary>
    public int FindShippingServiceNo(string ServiceCode)
    {
        int ShipServiceNo = 0;
        try
        {
            int Index = 0;
            foreach (JToken ShippingService in ConfigJson.SelectToken("Integrations." + ApiProviderNo + ".Services"))
            {
                // Reads by key "0", "1" and so on, so the keys must be consecutive. A missing
                // entry throws, which is caught and gives 0.
                string ApiCode = ((string)ConfigJson["Integrations"][ApiProviderNo.ToString()]["Services"][Index.ToString()]["ApiCode"]).ToString();
                if (ApiCode == ServiceCode)
                { return Index; }
                Index += 1;
            }
        }
        catch (Exception ex) { Files.WriteErrorLog("\n---FindShippingServiceNo---\n " + ex.Message, "_ShippingErrorLog"); }

        return ShipServiceNo;
    }

    /// <summary>
    /// Returns the first column of the ShippingIntegration row with this name. It returns 0 when no
    /// row matches, the column is not an integer or the query fails. With several matches, the last
    /// row read wins.
    /// </summary>
    public int FindIntegrationNo(string IntegrationName)
    {
        int Integrationno = 0;
        string queryString = "SELECT * FROM ShippingIntegration WHERE [Name] = '" + SqlText(IntegrationName) + "'";
        try
        {
            DataTable dt1 = DataBase.GetDataTable(queryString, "dataset");

            if (dt1.Rows.Count > 0)
            {
                foreach (DataRow rows in dt1.Rows)
                {
                    int.TryParse(rows[0].ToString(), out Integrationno);
                }
            }
        }
        catch (Exception ex) { Files.WriteErrorLog("\n---FindIntegrationNo---\n " + ex.Message, "_ShippingErrorLog"); }

        return Integrationno;

    }

    /// <summary>
    /// Maps a shipment number to the JobID of its items through Items. It returns the text "0" for
    /// non-numeric input, when there are no rows, or when the query fails. When items of several
    /// jobs share the shipment, the last row read wins.
    /// </summary>
    public string FindJobID(string ShipmentNo)
    {
        string Job = "0";
        int shipmentNumber;
        if (!int.TryParse(ShipmentNo, out shipmentNumber))
        { return Job; }
        // The number is formatted again from the parsed int, so only digits and a sign reach the
        // query. Filtering on ShippedItems.ShipmentNo keeps only items that have a shipped row on
        // this shipment.
        string queryString = "SELECT Items.JobID, ShippedItems.ItemID FROM ShippedItems RIGHT JOIN Items ON Items.ItemID = ShippedItems.ItemID WHERE ShippedItems.ShipmentNo = " + shipmentNumber;
        try
        {
            DataTable dt1 = DataBase.GetDataTable(queryString, "dataset");

            if (dt1.Rows.Count > 0)
            {
                foreach (DataRow rows in dt1.Rows)
                {
                    Job = rows[0].ToString();
                }
            }
        }
        catch (Exception ex) { Files.WriteErrorLog("\n---FindIntegrationNo---\n " + ex.Message, "_ShippingErrorLog"); }

        return Job;

    }

}
