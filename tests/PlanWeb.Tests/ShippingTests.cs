/*
 * Builds a shop database and a shipping config through NewShop, then calls the ShippingApi methods
 * that the listener pages call after their licence gate. Those calls check Basic Auth pairs,
 * export shipments as ShipStation or provider XML, and apply ship notices that write tracking and
 * charge the job. Each test builds its own site, so no rows or files carry from one test to the
 * next. The config maps each integration's carrier (ShipBy) and service numbers to API codes and
 * mark-ups, and these codes drive both the exports and the notice updates. The last test runs the
 * real pages on a fresh site and checks that they answer an empty 200.
 */
using System.Data;
using System.IO;
using System.Linq;
using System.Web;
using System.Xml.Linq;
using Xunit;

// ShipStationListener.aspx and ShipApiListener.aspx stop at WebUser.CanXML(); these tests call
// what the pages call after it, in the pages' order, on a database built from the schema.
public class ShippingTests
{
    // A shop with ShipStation (integration 1) and alneto and shipleap (2 and 3), their carrier and
    // service codes in ShippingConfig.txt, and two jobs: job 1001 (taxed 10% on shipping) with
    // shipment 1 of two items to a ship-to address by ShipStation, job 1002 with shipment 3 of
    // one item to the customer's address by alneto.
    static TestSite NewShop()
    {
        // MapPath on the next line reads HttpContext.Current, so the site has to exist before the
        // config path can be resolved.
        TestSite site = new TestSite("ShipApiListener.aspx");
        string sConfig = HttpContext.Current.Server.MapPath("~/App_Data\\Shipments\\ShippingConfig.txt");
        Directory.CreateDirectory(Path.GetDirectoryName(sConfig));
        // For each integration number, Methods maps ShipBy to a carrier code and a mark-up
        // percent, and Services maps ShippingServiceNo to a service code; for example, integration
        // 1's method 2 is usps with a 20% mark-up.
        File.WriteAllText(sConfig, "{'Integrations': {"
            + "'1': {'Methods': {'0': {'ApiCode': '', 'MarkUp': 0}, '1': {'ApiCode': 'ups', 'MarkUp': 10}, '2': {'ApiCode': 'usps', 'MarkUp': 20}},"
            + " 'Services': {'0': {'ApiCode': ''}, '1': {'ApiCode': 'ups_ground'}, '2': {'ApiCode': 'usps_priority'}}},"
            + "'2': {'Methods': {'0': {'ApiCode': '', 'MarkUp': 0}, '1': {'ApiCode': 'fedex', 'MarkUp': 50}}, 'Services': {'0': {'ApiCode': ''}, '1': {'ApiCode': 'fedex_2day'}}}}}");
        // Username and Password are the Basic Auth pair that AuthorizeShipCredentials matches, and
        // Name is the provider name that the listener and UpdateOrder receive.
        site.Sql("INSERT INTO ShippingIntegration (No, Name, Username, Password, IntegrationVendor) VALUES (1, 'ShipStation', 'ssuser', 'ss-secret', 1), (2, 'alneto', 'aluser', 'al-secret', 2), (3, 'shipleap', 'sluser', 'sl-secret', 2)");
        site.Sql("INSERT INTO Customers (CusNo, Name, Address, City, State, Zip, Country) VALUES (501, 'Acme Foods', '1 Main St', 'Chicago', 'IL', '60601', 'US')");
        site.Sql("INSERT INTO Contacts (ContactNo, CusNo, First, Last, Email, Phone) VALUES (61, 501, 'Dana', 'Reed', 'dana@acme.example', '312-555-0100')");
        site.Sql("INSERT INTO Shipto (ShiptoNo, CusNo, Attention, Company, Address, City, State, Zip, Phone) VALUES (7, 501, 'Lee Park', 'Acme Warehouse', '9 Dock Rd', 'Gary', 'IN', '46401', '219-555-0199')");
        site.Sql("INSERT INTO Taxes (No, TaxPercent, TaxShipping) VALUES (1, 100000, 1)");
        // Job 1's balance of 220 is its subtotal plus tax; job 2 has TaxNo 0, so shipping later
        // added to it is not taxed.
        site.Sql("INSERT INTO Jobs (JobID, JobNo, CusNo, BuyerNo, PO, DateIn, Subtotal, Tax, TaxNo, Balance) VALUES (1, 1001, 501, 61, 'PO-77', #03/01/2024#, 200, 20, 1, 220), (2, 1002, 501, 61, 'PO-78', #03/02/2024#, 50, 0, 0, 50)");
        site.Sql("INSERT INTO Items (ItemID, JobID, Description, ChargeQty, Price) VALUES (11, 1, 'Business cards', 500, 150), (12, 1, 'Letterhead', 1000, 50), (21, 2, 'Flyers', 250, 50)");
        // ShiptoNo 0 on shipment 3 stands for the customer's own address; ShipBy 1 and service 1
        // resolve through each row's integration, to ups/ups_ground for 1 and fedex/fedex_2day for
        // 2.
        site.Sql("INSERT INTO ShippedItems (ShipID, ShipmentNo, ItemID, ShiptoNo, ItemDes, QtyShipped, Weight, ShipBy, ShippingServiceNo, ShippingIntegrationNo, LastModified) VALUES "
            + "(1, 1, 11, 7, 'Business cards', 500, 32, 1, 1, 1, #03/05/2024 10:00#), (2, 1, 12, 7, 'Letterhead', 1000, 80, 1, 1, 1, #03/05/2024 10:00#), "
            + "(3, 3, 21, 0, 'Flyers', 250, 16, 1, 1, 2, #03/06/2024 09:00#)");
        return site;
    }

    /// <summary>
    /// OrderID and ShipNo both carry sNo, which is the shipment number and not the job number.
    /// </summary>
    static XDocument Notice(string sNo, string sCarrier, string sService, string sTracking, string sCost)
    {
        return XDocument.Parse(string.Format("<ShipNotice><OrderID>{0}</OrderID><ShipNo>{0}</ShipNo><ShipDate>03/07/2024 15:30</ShipDate><Carrier>{1}</Carrier>"
            + "<Service>{2}</Service><TrackingNumber>{3}</TrackingNumber><ShippingCost>{4}</ShippingCost></ShipNotice>", sNo, sCarrier, sService, sTracking, sCost));
    }

    /// <summary>
    /// Rows are joined by "; " and columns by ",", so an expected string reads row; row.
    /// </summary>
    static string Rows(string sSQL)
    {
        return TestSite.Rows(sSQL, "; ", ",");
    }

    [Fact]
    public void BasicAuthPairMustMatchTheNamedIntegration()
    {
        // The returned site is not kept; the request context and database that it set up stay
        // current for the rest of the test.
        NewShop();
        ShippingApi api = new ShippingApi();
        // ShipApiListener?Provider=ShipStation passes too, then answers 405 Provider Not Supported
        Assert.True(api.AuthorizeShipCredentials("ssuser", "ss-secret", "ShipStation"));
        Assert.True(api.AuthorizeShipCredentials("aluser", "al-secret", "alneto"));
        // 401: a wrong password, another integration's pair, a provider with no row
        Assert.False(api.AuthorizeShipCredentials("ssuser", "wrong", "ShipStation"));
        // The alneto pair fails when shipleap is named, because a pair only matches the
        // integration whose name is given.
        Assert.False(api.AuthorizeShipCredentials("aluser", "al-secret", "shipleap"));
        Assert.False(api.AuthorizeShipCredentials("aluser", "al-secret", "fedex"));
    }

    [Fact]
    public void ShipStationExportGivesEachShipmentOnceWithItsItems()
    {
        TestSite site = NewShop();
        XElement orders = XElement.Parse(new ShippingApi().GetShipStationOrders("03/01/2024", "03/31/2024"));
        // Only shipments of integration 1 are exported, so Single holds even though shipment 3
        // falls in the same range.
        XElement order = orders.Elements("Order").Single();     // shipment 3 is alneto's
        // OrderID carries ShipmentNo, OrderNumber carries JobNo and CustomField1 carries the job's
        // PO.
        Assert.Equal("1", (string)order.Element("OrderID"));
        Assert.Equal("1001", (string)order.Element("OrderNumber"));
        Assert.Equal("PO-77", (string)order.Element("CustomField1"));
        // ShipBy 1 and service 1 of integration 1 give "ups" and "ups_ground", joined as
        // carrier:service.
        Assert.Equal("ups:ups_ground", (string)order.Element("ShippingMethod"));
        // BillTo comes from the job's BuyerNo contact, first and last name.
        Assert.Equal("Dana Reed", (string)order.Element("Customer").Element("BillTo").Element("Name"));
        Assert.Equal("Acme Warehouse|9 Dock Rd|Gary|46401|us", string.Join("|", new[] { "Company", "Address1", "City", "PostalCode", "Country" }.Select(s => (string)order.Element("ShipTo").Element(s))));
        // SKU is the ItemID and Quantity is QtyShipped, one Item for each ShippedItems row of the
        // shipment.
        Assert.Equal("11:500,12:1000", string.Join(",", order.Element("Items").Elements("Item").Select(i => (string)i.Element("SKU") + ":" + (string)i.Element("Quantity"))));

        // The later range leaves out shipment 1 and holds no other integration-1 shipment, so the
        // Orders element has no children.
        Assert.Empty(XElement.Parse(new ShippingApi().GetShipStationOrders("03/06/2024", "03/31/2024")).Elements());
        // a row of shipment 1 stored after shipment 2's: each shipment still comes once
        site.Sql("INSERT INTO ShippedItems (ShipID, ShipmentNo, ItemID, ShiptoNo, ItemDes, QtyShipped, Weight, ShipBy, ShippingServiceNo, ShippingIntegrationNo, LastModified) VALUES "
            + "(4, 2, 12, 7, 'Letterhead', 500, 40, 1, 1, 1, #03/08/2024 10:00#), (5, 1, 11, 7, 'Business cards', 100, 8, 1, 1, 1, #03/08/2024 10:00#)");
        // Shipment 1 now has rows 1, 2 and 5 and still makes one Order with three items; shipment
        // 2 follows it with one item.
        Assert.Equal("1:3,2:1", string.Join(",", XElement.Parse(new ShippingApi().GetShipStationOrders("03/01/2024", "03/31/2024")).Elements("Order")
            .Select(o => (string)o.Element("OrderID") + ":" + o.Element("Items").Elements().Count())));
    }

    [Fact]
    public void ShipApiExportByDateOfTheProviderOrByJobOrShipmentNumber()
    {
        TestSite site = NewShop();
        // The arguments are from date, to date, job number, shipment number and provider name; by
        // date, alneto gets only its shipment 3.
        XElement shipment = XElement.Parse(new ShippingApi().GetOrders("03/01/2024", "03/31/2024", 0, 0, "alneto")).Elements("Shipment").Single();
        // Codes resolve through integration 2's config: ShipBy 1 gives fedex and service 1 gives
        // fedex_2day.
        Assert.Equal("3|1002|PO-78|fedex|fedex_2day", string.Join("|", new[] { "ShipNo", "OrderNumber", "PO", "ShippingCarrier", "ShippingService" }.Select(s => (string)shipment.Element(s))));
        // ship-to 0 is the customer's own address
        Assert.Equal("Acme Foods|1 Main St|Chicago|US", string.Join("|", new[] { "Company", "Address1", "City", "Country" }.Select(s => (string)shipment.Element("ShipTo").Element(s))));
        Assert.Equal("21", (string)shipment.Element("Items").Element("Item").Element("ItemID"));

        // No shipment is assigned to shipleap, so its export is empty.
        Assert.Empty(XElement.Parse(new ShippingApi().GetOrders("03/01/2024", "03/31/2024", 0, 0, "shipleap")).Elements());
        // Without dates, job 1001 alone selects that job's shipment 1 even though its rows name
        // integration 1.
        shipment = XElement.Parse(new ShippingApi().GetOrders("", "", 1001, 0, "alneto")).Elements("Shipment").Single();
        Assert.Equal("1", (string)shipment.Element("ShipNo"));
        Assert.Equal(2, shipment.Element("Items").Elements("Item").Count());
        // A non-zero shipment number selects that shipment, here 3 of job 1002, even though job
        // 1001 is passed.
        shipment = XElement.Parse(new ShippingApi().GetOrders("", "", 1001, 3, "alneto")).Elements("Shipment").Single();
        Assert.Equal("3", (string)shipment.Element("ShipNo"));
        site.Sql("INSERT INTO ShippedItems (ShipID, ShipmentNo, ItemID, ShiptoNo, ItemDes, QtyShipped, Weight, ShipBy, ShippingServiceNo, ShippingIntegrationNo, LastModified) VALUES "
            + "(4, 2, 12, 7, 'Letterhead', 500, 40, 1, 1, 2, #03/08/2024 10:00#), (5, 1, 11, 7, 'Business cards', 100, 8, 1, 1, 2, #03/08/2024 10:00#)");
        // After the insert, job 1001 groups into shipment 1 with three items and shipment 2 with
        // one item, in shipment order.
        Assert.Equal("1:3,2:1", string.Join(",", XElement.Parse(new ShippingApi().GetOrders("", "", 1001, 0, "alneto")).Elements("Shipment")
            .Select(o => (string)o.Element("ShipNo") + ":" + o.Element("Items").Elements().Count())));
    }

    [Fact]
    public void ShipStationNoticeRecordsTheShipmentAndChargesTheJobOnce()
    {
        NewShop();
        // Integration 1's codes usps and usps_priority map back to ShipBy 2 and ShippingServiceNo
        // 2.
        Assert.True(new ShippingApi().ShipStationUpdateOrder(Notice("1", "usps", "usps_priority", "9400111", "12.50")));
        // every item of the shipment; the charge (cost + 20% mark-up) on its first row
        Assert.Equal("1,2,2,9400111,03/07/2024 15:30:00,15,12.5,True; 2,2,2,9400111,03/07/2024 15:30:00,0,0,False",
            Rows("SELECT ShipID, ShipBy, ShippingServiceNo, Tracking, Shipped, ShipAmt, ShippingCost, ShipChargeAdded FROM ShippedItems WHERE ShipmentNo = 1"));
        // Cost 12.50 plus the 20% mark-up gives 15 of shipping; 10% tax on it is 1.5, so tax
        // becomes 20 + 1.5 = 21.5 and balance 220 + 15 + 1.5 = 236.5.
        Assert.Equal("15,236.5,21.5", Rows("SELECT Shipping, Balance, Tax FROM Jobs WHERE JobID = 1"));
        // Shipment 3 is untouched and its tracking stays empty.
        Assert.Equal("1,1,", Rows("SELECT ShipBy, ShippingServiceNo, Tracking FROM ShippedItems WHERE ShipmentNo = 3"));

        // a second notice updates the tracking but charges nothing more
        Assert.True(new ShippingApi().ShipStationUpdateOrder(Notice("1", "usps", "usps_priority", "9400222", "12.50")));
        // The tracking is replaced, while ShipAmt and the job totals stay as the first notice left
        // them.
        Assert.Equal("9400222,15", Rows("SELECT Tracking, ShipAmt FROM ShippedItems WHERE ShipID = 1"));
        Assert.Equal("15,236.5,21.5", Rows("SELECT Shipping, Balance, Tax FROM Jobs WHERE JobID = 1"));
    }

    [Fact]
    public void ShipApiNoticeRecordsTheShipmentWithItsIntegrationsCodes()
    {
        NewShop();
        // The provider name selects integration 2's codes, so fedex and fedex_2day map to 1 and 1;
        // cost 10 plus the 50% mark-up gives 15.
        Assert.True(new ShippingApi().UpdateOrder(Notice("3", "fedex", "fedex_2day", "FX-77", "10"), "alneto"));
        Assert.Equal("1,1,FX-77,03/07/2024 15:30:00,15,10,True", Rows("SELECT ShipBy, ShippingServiceNo, Tracking, Shipped, ShipAmt, ShippingCost, ShipChargeAdded FROM ShippedItems WHERE ShipmentNo = 3"));
        // Job 2 has TaxNo 0, so the balance becomes 50 + 15 = 65 and the tax stays 0.
        Assert.Equal("15,65,0", Rows("SELECT Shipping, Balance, Tax FROM Jobs WHERE JobID = 2"));
    }

    [Fact]
    public void NoticeCodesOutsideTheIntegrationAndUnknownShipments()
    {
        NewShop();
        // a carrier code of another integration keeps ShipBy; the known service is set
        Assert.True(new ShippingApi().ShipStationUpdateOrder(Notice("1", "fedex", "usps_priority", "T1", "0")));
        Assert.Equal("1,2,T1", Rows("SELECT ShipBy, ShippingServiceNo, Tracking FROM ShippedItems WHERE ShipID = 1"));
        // neither code known: tracking and date only
        Assert.True(new ShippingApi().UpdateOrder(Notice("3", "dhl", "dhl_express", "T3", "0"), "alneto"));
        Assert.Equal("1,1,T3", Rows("SELECT ShipBy, ShippingServiceNo, Tracking FROM ShippedItems WHERE ShipID = 3"));
        // no such shipment: not a success, and no job is charged
        Assert.False(new ShippingApi().ShipStationUpdateOrder(Notice("9", "usps", "usps_priority", "T9", "5")));
        // Shipment 9 does not exist, so both notice paths return false.
        Assert.False(new ShippingApi().UpdateOrder(Notice("9", "fedex", "fedex_2day", "T9", "5"), "alneto"));
        // Both jobs are listed in JobID order, and their shipping and balance are unchanged.
        Assert.Equal("0,220; 0,50", Rows("SELECT Shipping, Balance FROM Jobs"));
        // An unknown shipment gives the string "0" and not an empty string or a null.
        Assert.Equal("0", new ShippingApi().FindJobID("9"));
        // fedex is a carrier code and no integration is named that, so the result is 0.
        Assert.Equal(0, new ShippingApi().FindIntegrationNo("fedex"));
    }

    [Fact]
    public void FreshSiteListenersStopAtTheLicenceGate()
    {
        // The arguments are the page, the query string and the request body.
        TestSite site = new TestSite("ShipStationListener.aspx", "action=shipnotify", "<ShipNotice><OrderID>1</OrderID></ShipNotice>");
        // The empty response shows that the page returned before its Basic Auth check.
        Assert.Equal("", site.Run(new ShipStationListener()));     // no "403: No Basic Auth Found"
        site = new TestSite("ShipApiListener.aspx", "action=export");
        Assert.Equal("", site.Run(new ShipApiListener()));         // no "No Provider Found"
        // The status stays 200 even though nothing was written.
        Assert.Equal(200, site.Status);
    }
}
