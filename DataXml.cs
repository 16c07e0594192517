/*
 * Imports a cXML OrderRequest or RFQ into the database as a job with item rows, and exports jobs
 * and tables back to XML. AddJobFromXML reads header and line values through the path helpers
 * GetElement, GetElemVal and GetAttrVal, which take "|"-separated element names searched as
 * descendants. It then resolves the customer, buyer and ship-to by matching email, company and
 * address against existing rows, saves the job, and saves one or more item rows for each ItemOut.
 * The other helpers build SQL filter fragments, price lines from unit pricing, convert between
 * XDocument and XmlDocument, post a document over HTTP, and write DataTables as XML strings.
 * Missing values come back as "" or 0 rather than null, so callers test against those.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml;
using System.Xml.Linq;


/// <summary>
/// XML helpers for importing cXML orders and exporting jobs
/// </summary>
public class DataXml
{
    /// <summary>
    /// XML declaration prepended by ToXmlList; it names utf-8 even though the result is only an
    /// in-memory string.
    /// </summary>
    public static string XmlHead = @"<?xml version=""1.0"" encoding=""utf-8""?>";
    //==========================================================================
    public static int AddJobFromXML(XDocument doc, int nNewJobType, string sDownloadtoPath, int nDefCSRNo, ref string sSavedAs, ref string sLogInfo)
    {
        // doc.Element gives null when the root is not cXML; GetAttrVal turns that into "".
        XElement xCXml = doc.Element("cXML");
        string sPayloadID = DataXml.GetAttrVal(xCXml, "payloadID");

        // Header is the first Header descendant of the cXML root.
        XElement xHeader = DataXml.GetElement(doc, "Header");
        XElement xOrderRequest = DataXml.GetElement(doc, "OrderRequest", "cXML");
        XElement xOrderRequestHeader = DataXml.GetElement(doc, "OrderRequestHeader", "cXML");
        // When there is no OrderRequest, RFQ and RFQHeader take the place of the order elements
        // and the job becomes a quote type.
        if(xOrderRequest == null)
        {
            xOrderRequest = DataXml.GetElement(doc, "RFQ", "cXML");
            xOrderRequestHeader = DataXml.GetElement(doc, "RFQHeader", "cXML");
            if(xOrderRequest == null) return 0;
            nNewJobType++;
        }
        else
        {
            // An OrderRequestHeader with type="RFQ" is also treated as a quote.
            string typeStr = DataXml.GetAttrVal(xOrderRequestHeader, "type");
            if(typeStr == "RFQ") nNewJobType++;
        }
        DataXml.GetElemVal(xHeader, "From|Credential", "domain", "CompanyName");
        string sDomainName = DataXml.GetAttrVal(xHeader, "From|Credential", "domain");
        string sCusCode = DataXml.GetElemVal(xHeader, "From|Credential|Identity");
        string sToDomainName = DataXml.GetAttrVal(xHeader, "To|Credential", "domain");
        string sToCusCode = DataXml.GetElemVal(xHeader, "To|Credential|Identity");
        string sSenderDomain = DataXml.GetAttrVal(xHeader, "Sender|Credential", "domain");
        string sSenderCode = DataXml.GetElemVal(xHeader, "Sender|Credential|Identity");
        // The PO number is the orderID attribute, or else the text of the header's ID element.
        string sPONumber = DataXml.GetAttrVal(xOrderRequestHeader, "orderID");
        if (sPONumber == "") sPONumber = DataXml.GetElemVal(xOrderRequestHeader, "ID");
        DataXml.GetAttrVal(xOrderRequestHeader, "orderDate");
        // GetElemValD yields 0 for an absent path, so missing amounts are 0 and the note lines
        // below skip them.
        decimal dTotal = DataXml.GetElemValD(xOrderRequestHeader, "Total|Money");
        decimal dTax = DataXml.GetElemValD(xOrderRequestHeader, "Tax|Money");
        string sTaxDes = DataXml.GetElemVal(xOrderRequestHeader, "Tax|Description");
        string sTaxRate = DataXml.GetAttrVal(xOrderRequestHeader, "Tax|TaxDetail", "percentageRate");
        decimal dShipping = DataXml.GetElemValD(xOrderRequestHeader, "Shipping|Money");
        decimal dPostage = DataXml.GetElemValD(xOrderRequestHeader, "Postage|Money");
        decimal dPaid = DataXml.GetElemValD(xOrderRequestHeader, "Payment|Money");
        string sShipBy = DataXml.GetElemVal(xOrderRequestHeader, "Shipping|Description");
        string sPaymentType = DataXml.GetElemVal(xOrderRequestHeader, "Payment|Type");
        string sCustomerNo = DataXml.GetElemVal(xOrderRequestHeader, "Extrinsic", "name", "SiteIntegration-CustomerID");
        if (sCustomerNo == "") sCustomerNo = DataXml.GetElemVal(xHeader, "From|Credential", "domain", "DUNS");
        if (sCustomerNo == "") sCustomerNo = DataXml.GetElemVal(xOrderRequestHeader, "Extrinsic", "name", "AlneToCustomerNo");
        if (sCustomerNo == "") sCustomerNo = DataXml.GetElemVal(xOrderRequestHeader, "Extrinsic", "name", "BillingAddressInteropID");
        if (sCustomerNo == "") sCustomerNo = DataXml.GetElemVal(xOrderRequestHeader, "Extrinsic", "name", "BuyerInteropID");
        // A number found in the XML is replaced by the result of the Customers lookup before use;
        // a value of 0 skips the lookup.
        int CusNo = Functions.ToInt(sCustomerNo);
        if (CusNo > 0)
            CusNo = DataBase.GetFieldI("SELECT CusNo FROM Customers WHERE CusNo=" + CusNo.ToString());

        string sJobTitle = DataXml.GetElemVal(xOrderRequestHeader, "Extrinsic", "name", "JobTitle");
        // The customer PO is taken from the header extrinsic first, then from a direct Extrinsic
        // child of the whole OrderRequest.
        string sCustomerPO = DataXml.GetElemVal(xOrderRequestHeader, "Extrinsic", "name", "Purchase Order Number:");
        if(sCustomerPO == "") sCustomerPO = DataXml.GetElemVal(xOrderRequest, "Extrinsic", "name", "Purchase Order Number:");
        string sDiscount = DataXml.GetElemVal(xOrderRequestHeader, "Extrinsic", "name", "Discount");
        // dDiscount stays 0 when the extrinsic is missing or not a decimal.
        decimal dDiscount = 0M; Decimal.TryParse(sDiscount, out dDiscount);

        // The order note is joined with "<br/>" separators, which become CRLF when it is stored in
        // WOrderNote.
        string sWOrderNote = "";
        if(dTotal != 0M) Functions.AddText(ref sWOrderNote, String.Format("Total = {0}", dTotal), "<br/>");
        if(dTax > 0M)
        {
            Functions.AddText(ref sWOrderNote, String.Format("Tax  = {0}", dTax), "<br/>");
            Functions.AddText(ref sWOrderNote, String.Format("- Tax Description: {0}", sTaxDes), "<br/>");
            Functions.AddText(ref sWOrderNote, String.Format("- Tax PercentageRate: {0}", sTaxRate), "<br/>");
        }
        if(dPaid != 0M) Functions.AddText(ref sWOrderNote, String.Format("Paid = {0} by {1}", dPaid, sPaymentType), "<br/>");
        // Extrinsics come in two passes: only the direct children of OrderRequest, then every
        // Extrinsic nested anywhere in the header.
        Functions.AddText(ref sWOrderNote, DataXml.GetExtrinsics(xOrderRequest, false), "<br/>");
        Functions.AddText(ref sWOrderNote, DataXml.GetExtrinsics(xOrderRequestHeader, true), "<br/>");
        Functions.AddText(ref sWOrderNote, DataXml.GetComments(xOrderRequestHeader), "<br/>");
        #region webjob
        // Each New*Set table is expected to hold a first row, which serves as the container filled
        // from the XML.
        DataTable tWebJob = DataBase.NewJobSet();
        DataRow rWebJob = tWebJob.Rows[0];
        DataTable tBuyer = DataBase.NewContactSet();
        DataRow rBuyer = tBuyer.Rows[0];
        DataTable tBillTo = DataBase.NewShiptoSet();
        DataRow rBillTo = tBillTo.Rows[0];
        DataTable tShipTo = DataBase.NewShiptoSet();
        DataRow rShipTo = tShipTo.Rows[0];
        // FillBuyer and FillAddress leave a row untouched when the element is missing. FillAddress
        // also puts into CusNo any customer matched by company and address.
        DataXml.FillBuyer(xOrderRequestHeader, "Contact", rBuyer);
        DataXml.FillAddress(xOrderRequestHeader, "BillTo|Address", rBillTo);
        DataXml.FillAddress(xOrderRequestHeader, "ShipTo|Address", rShipTo);

        // An explicit customer number overrides a match made by address.
        int nBillToCusNo = (CusNo > 0 ? CusNo : Functions.ToInt(rBillTo["CusNo"]));
        int nShipToCusNo = (CusNo > 0 ? CusNo : Functions.ToInt(rShipTo["CusNo"]));
        int nSaveCusNo = CusNo;
        int nSaveBuyer = 0;
        int nSaveShipto = 0;
        int nNewBuyer = 0;
        int nNewShipto = 0;

        //find Buyer by email
        string sEmail = rBuyer["Email"].ToString();
        if (sEmail == "") sEmail = rBillTo["ShipNote"].ToString();
        if (sEmail == "") sEmail = rShipTo["ShipNote"].ToString();

        // A single contact with this email fixes both buyer and customer. With several, the
        // bill-to customer and then the ship-to customer narrow the choice. Example: three
        // matches, with BillTo matched to customer 500, which holds one of them, gives that
        // contact as buyer and 500 as customer. If still ambiguous, no buyer is chosen and the
        // note records the count.
        if (sEmail != "")
        {
            string sWhereCus = (CusNo > 0 ? String.Format(" and Customers.CusNo={0}", CusNo) : "");
            // Excludes customers with status 2, contacts of type 2 and customer 31. Single quotes
            // in the email are doubled for the SQL literal.
            string sSql = String.Format("SELECT Contacts.ContactNo, Contacts.CusNo FROM Contacts " +
                "INNER JOIN Customers ON Contacts.CusNo = Customers.CusNo WHERE " +
                "Customers.CusStatus<>2 and Contacts.CusNo <> 31 and Contacts.Type<>2 and Contacts.Email = '{0}'{1}",
                sEmail.Replace("'", "''"), sWhereCus);
            DataTable tContact = DataBase.GetDataTable(sSql, "dataset");
            if (tContact.Rows.Count == 1)
            {
                nSaveBuyer = Functions.GetCellI(tContact, "ContactNo");
                nSaveCusNo = Functions.GetCellI(tContact, "CusNo");
            }
            else if (tContact.Rows.Count > 1)
            {
                if (nBillToCusNo > 0)
                {
                    // Adds a customer restriction to the same query text, so the first matching
                    // ContactNo of that customer is taken.
                    nSaveBuyer = DataBase.GetFieldI(sSql + " and Contacts.CusNo = " + nBillToCusNo.ToString());
                    if (nSaveBuyer > 0)
                        nSaveCusNo = nBillToCusNo;
                }
                if (nSaveCusNo == 0 && nShipToCusNo > 0)
                {
                    nSaveBuyer = DataBase.GetFieldI(sSql + " and Contacts.CusNo = " + nShipToCusNo.ToString());
                    if (nSaveBuyer > 0)
                        nSaveCusNo = nShipToCusNo;
                }
                if (nSaveCusNo == 0)
                {
                    nSaveBuyer = 0;
                    Functions.AddText(ref sWOrderNote, "Found " + tContact.Rows.Count.ToString() + " contacts with the same email! Therefore none selected.", "<br/>");
                }
            }
        }
        // When the email did not decide, the customer falls back to the explicit number, then the
        // bill-to match, then the ship-to match.
        if (nSaveCusNo == 0)
        {
            if (CusNo > 0)
                nSaveCusNo = CusNo;
            else if (nBillToCusNo > 0)
                nSaveCusNo = nBillToCusNo;
            else if (nShipToCusNo > 0)
                nSaveCusNo = nShipToCusNo;
        }
        if (nSaveCusNo == 0)
        {
            // With no customer identified, a new "Web Customer" record is created.
            nSaveCusNo = DataBase.AddCustomer(20, "Web Customer");
        }
        // If creating a customer gave 0 as well, customer 31 is used, and any buyer is dropped.
        if (nSaveCusNo == 0)
        {
            nSaveCusNo = 31;
            nSaveBuyer = 0; //buyer must be valid
        }
        #endregion
        //find default customer
        DataTable tDefCus = DataBase.GetDataByID("CUS_1", nSaveCusNo);
        int nPriceLevel = Functions.GetCellI(tDefCus, "PriceLevel");
        int nTaxNo = Functions.GetCellI(tDefCus, "Tax");
        // Parallel lists: entry i of lItemNo, lSalePrice, lItemNote and lItemFiles belongs to
        // tItems.Rows[i], and the save loop relies on that.
        List<int> lLineNumbers = new List<int>();
        List<int> lLineParentNumbers = new List<int>();
        List<string> lItemNo = new List<string>();
        List<string> lItemNote = new List<string>();
        List<string> lItemFiles = new List<string>();
        List<decimal> lSalePrice = new List<decimal>();
        DataTable tItems = DataBase.NewItemSet(); DataRow rItem = tItems.Rows[0];
        string sPromisedDue = "";
        int ni = 0;
        #region oItem
        // Every ItemOut anywhere in the document becomes one tItems row. The first reuses the row
        // that NewItemSet supplied; later ones are added and initialised.
        foreach (XElement xOrderItem in doc.Descendants("ItemOut").Select(el => el))
        {
            XElement xOrderItemDetail = DataXml.GetElement(xOrderItem, "ItemDetail");
            if (++ni > 1)
            {
                rItem = tItems.NewRow(); Functions.InitRow(rItem, tItems.Columns);
                tItems.Rows.Add(rItem);
            }
            int nLineNumber = DataXml.GetAttrValI(xOrderItem, "lineNumber");
            lLineNumbers.Add(nLineNumber);
            int nParentLineNumber = DataXml.GetAttrValI(xOrderItem, "parentLineNumber");
            lLineParentNumbers.Add(nLineNumber);
            // The item number is taken from the first non-empty source: the "External Template"
            // extrinsic, the supplier part IDs, then the productInteropID and TemplateNumber
            // extrinsics.
            string sItemNo = DataXml.GetElemVal(xOrderItemDetail, "Extrinsic", "name", "External Template");
            if (sItemNo == "") sItemNo = DataXml.GetElemVal(xOrderItem, "ItemID|SupplierPartID");
            if (sItemNo == "") sItemNo = DataXml.GetElemVal(xOrderItem, "ItemID|SupplierPartAuxiliaryID");
            if (sItemNo == "") sItemNo = DataXml.GetElemVal(xOrderItemDetail, "Extrinsic", "name", "productInteropID");
            if (sItemNo == "") sItemNo = DataXml.GetElemVal(xOrderItemDetail, "Extrinsic", "name", "TemplateNumber");
            // A number without "-" gets the value attribute of an ItemNumber or OrderItemNumber
            // extrinsic appended. Example: "BC100" with ItemNumber value "3" becomes "BC100-3".
            // The dash later switches on package-by-cut handling.
            if (!sItemNo.Contains("-"))
            {
                string sOrderItemNumber = DataXml.GetExtrinsics(xOrderItemDetail, true, "ItemNumber");
                if(sOrderItemNumber == "") sOrderItemNumber = DataXml.GetExtrinsics(xOrderItemDetail, true, "OrderItemNumber");
                if (sOrderItemNumber != "") sItemNo = sItemNo + "-" + sOrderItemNumber;
            }
            lItemNo.Add(sItemNo);

            // The description is the ShortName, else the full concatenated text of Description.
            string sDescription = DataXml.GetElemVal(xOrderItem, "ItemDetail|Description|ShortName");
            if (sDescription == "") sDescription = DataXml.GetElemVal(xOrderItem, "ItemDetail|Description");
            if (sDescription != "")
                rItem["Description"] = sDescription;
            // The quantity comes from the quantity attribute. Sheets come from the sheets
            // attribute, else from the "Number of Names" extrinsic value; they are stored only
            // when positive.
            int nNewQty = DataXml.GetAttrValI(xOrderItem, "quantity");
            rItem["ChargeQty"] = nNewQty;
            int nNewSheets = DataXml.GetAttrValI(xOrderItem, "sheets");
            if(nNewSheets == 0) nNewSheets = Functions.ToIntFromTo(DataXml.GetExtrinsics(xOrderItemDetail, true, "Number of Names"));
            if(nNewSheets > 0) rItem["Sheets"] = nNewSheets;

            // The line price is ItemPrice, then Price, else computed by CalcWebPrice from
            // UnitPrice and UnitOfMeasure. Example: unit price 45, quantity 2000, unit "M" gives
            // 90.00.
            decimal dCPrice = DataXml.GetElemValD(xOrderItem, "ItemDetail|ItemPrice|Money");
            if (dCPrice == 0M)
                dCPrice = DataXml.GetElemValD(xOrderItem, "ItemDetail|Price|Money");
            if (dCPrice == 0M)
            {
                decimal dNewUPrice = DataXml.GetElemValD(xOrderItem, "ItemDetail|UnitPrice|Money");
                string sUnits = DataXml.GetElemVal(xOrderItemDetail, "UnitOfMeasure");
                dCPrice = DataXml.CalcWebPrice(dNewUPrice, nNewQty, nNewSheets, sUnits);
            }

            string sNote = "";
            Functions.AddText(ref sNote, DataXml.GetExtrinsics(xOrderItemDetail, true), "<br/>");
            Functions.AddText(ref sNote, DataXml.GetComments(xOrderItemDetail), "<br/>");
            Functions.AddText(ref sNote, DataXml.GetElemVal(xOrderItemDetail, "Classification"), "<br/>", "- Classification: ");
            // A line-level ShipTo is listed in the item note. It also fills the job's ship-to row,
            // but only while that row's Type is still 0.
            string sShipTo = DataXml.GetElemValsAnd(xOrderItem, "ShipTo|Address", false);
            if(sShipTo != "")
            {
                Functions.AddText(ref sNote, "\r\nSHIP TO:\r\n" + sShipTo, "<br/>");
                if(Functions.ToInt(rShipTo["Type"]) == 0)
                {
                    DataXml.FillAddress(xOrderItem, "ShipTo|Address", rShipTo);
                }
            }

            // The first non-empty requestedDeliveryDate becomes the job's due date; each line
            // keeps its own date in its note.
            string sDue = DataXml.GetAttrVal(xOrderItem, "requestedDeliveryDate");
            if(sDue != "")
            {
                Functions.AddText(ref sNote, "- Due " + sDue, "<br/>");
                if(sPromisedDue == "") sPromisedDue = sDue;
            }
            // When the ItemOut has an ID with a domain attribute, the note gets "- domain ID:
            // value".
            string sIDdomain = DataXml.GetAttrVal(xOrderItem, "ID", "domain");
            if(sIDdomain != "") Functions.AddText(ref sNote, String.Format("- {0} ID: {1}", sIDdomain, DataXml.GetElemVal(xOrderItem, "ID")), "<br/>");

            lSalePrice.Add(dCPrice);
            lItemNote.Add(sNote);
            lItemFiles.Add(DataXml.GetElemVal(xOrderItemDetail, "URL"));

            // When the URL element is empty, the item's file falls back to the extrinsic named
            // URL1. After each match the counter moves to URL2, URL3 and so on, but only the first
            // match fills the file.
            int nFileCount = 1;
            foreach (XElement xItemDetail in doc.Descendants("ItemDetail"))
            {
                foreach (var el in xItemDetail.Elements("Extrinsic"))
                {
                    string sFile = DataXml.GetElemVal(xOrderItemDetail, "Extrinsic", "name", "URL" + nFileCount);
                    if (sFile != "")
                    {
                        if (lItemFiles[lItemFiles.Count - 1] == "") lItemFiles[lItemFiles.Count - 1] = sFile;
                        ++nFileCount;
                    }
                }
            }
        } 
        #endregion
        // With no ItemOut elements, nothing is saved as a job and 0 is returned.
        if (ni == 0) return 0;

        // Runs only when the email search found no buyer and a Contact element filled the row. It
        // looks for that email under the chosen customer, else saves a new contact with "?" as
        // username and password.
        if (nSaveBuyer == 0 && (byte)rBuyer["Type"] == (byte)CntType.Contact)
        {
            nSaveBuyer = FindBuyer(nSaveCusNo, rBuyer);
            if (nSaveBuyer == 0)
            {
                rBuyer["CusNo"] = nSaveCusNo;
                rBuyer["UserName"] = "?";
                rBuyer["Password"] = "?";
                nNewBuyer = nSaveBuyer = DataBase.SaveNewContact(tBuyer);
            }
        }
        // A ship-to address is reused when one under the customer matches company, address and
        // attention; otherwise a new one is saved with FV.Current ship and tax settings.
        if ((byte)rShipTo["Type"] == (byte)CntType.Contact) //contact is saved as Shipto
        {
            nSaveShipto = FindShipto(nSaveCusNo, rShipTo);
            if (nSaveShipto == 0)
            {
                rShipTo["CusNo"] = nSaveCusNo;
                rShipTo["ShipBy"] = (int)FV.Current;
                rShipTo["TaxBy"] = (int)FV.Current;
                rShipTo["UseDefaultTax"] = 0;
                nNewShipto = nSaveShipto = DataBase.SaveNewShipTo(tShipTo);
            }
        }
        //no buyer or shipto saved, then use the shipto of the found contact
        if (nSaveBuyer > 0 && nNewBuyer == 0 && nNewShipto == 0)
        {
            // This overwrites any ship-to matched just above with the existing buyer's own
            // default.
            tBuyer = DataBase.GetContact(nSaveBuyer);
            nSaveShipto = Functions.GetCellI(tBuyer, "Shipto");
        }

        // An existing ship-to overrides the customer's tax unless its TaxBy is FV.Current. It
        // supplies the shipping charge only when the order gave none.
        if (nSaveShipto > 0 && nNewShipto == 0)
        {
            tShipTo = DataBase.GetShipto(nSaveShipto);
            int nShipTax = Functions.GetCellI(tShipTo, "TaxBy");
            if (nShipTax != (byte)FV.Current) nTaxNo = nShipTax;
            if (dShipping == 0M) dShipping = Functions.GetCellD(tShipTo, "ShipCharge");
        }

        // The shipping description is matched by name in ShipBy. An unknown name is written to the
        // order note, and the customer's ShipVia is used instead.
        int nViaDue = -1;
        if (sShipBy != "")
        {
            DataTable tVia = DataBase.GetDataTable(string.Format("SELECT ShipBy.[No] FROM ShipBy WHERE ShipBy.Name = '{0}'", sShipBy.Replace("'", "''")), "dataset");
            if(tVia.Rows.Count > 0)
            {
                nViaDue = Functions.GetCellI(tVia, 0);
            }
            else
            {
                Functions.AddText(ref sWOrderNote, "Ship by " + sShipBy, "<br/>");
            }
        }
        if (nViaDue == -1) nViaDue = Functions.GetCellI(tDefCus, "ShipVia");
        //Add job record
        rWebJob["Title"] = (sJobTitle != "" ? sJobTitle : sPONumber);
        rWebJob["JobType"] = nNewJobType;
        rWebJob["CSRNo"] = nDefCSRNo;
        rWebJob["CusNo"] = nSaveCusNo;
        rWebJob["BuyerNo"] = nSaveBuyer;
        rWebJob["ShiptoNo"] = nSaveShipto;
        rWebJob["Creator"] = "1";
        rWebJob["PO"] = (sCustomerPO != "" ? sCustomerPO : sPONumber);
        rWebJob["WOrderNote"] = sWOrderNote.Replace("<br/>", "\r\n");
        rWebJob["DateIn"] = DateTime.Now.ToShortDateString();
        rWebJob["Discount"] = dDiscount;
        rWebJob["Shipping"] = dShipping;
        rWebJob["Postage"] = dPostage;
        rWebJob["Tax"] = dTax;

        //If the version code (in the Setup>Description) is greater than 2018.9 then populate the webJobId with the PO.
        double ver_value = 0;
        DataTable tAlerts = DataBase.GetDataTable("SELECT * FROM CustomerAlerts", "dataset");
        foreach (DataRow rAlert in tAlerts.Rows)
        {
            if (rAlert["AlertType"].ToString() == "99")
            {
                ver_value = Convert.ToDouble(rAlert["AlertText"].ToString());
                break;
            }
        }
        if(ver_value > 2018.9)
        {
            rWebJob["WebJobID"] = sPONumber;
            rWebJob["WebSiteID"] = sSenderCode;
        }

        rWebJob["ViaDue"] = nViaDue;
        rWebJob["SRepNo"] = Functions.GetCellI(tDefCus, "SRepNo");
        rWebJob["TaxNo"] = nTaxNo;
        rWebJob["TermsNo"] = Functions.GetCellI(tDefCus, "Terms");
        rWebJob["Location"] = Functions.GetCellI(tDefCus, "Location");
        // DateDue is set only when the first requested date parses.
        DateTime dtPromisedDue;
        if (sPromisedDue != "" && DateTime.TryParse(sPromisedDue, out dtPromisedDue))
            rWebJob["DateDue"] = dtPromisedDue;
        // The job number comes from GetNextJobNo for this type. SaveNewJob returns the ID that
        // every item row is attached to.
        rWebJob["JobNo"] = DataBase.GetNextJobNo(nNewJobType);

        int nNewJobID = DataBase.SaveNewJob(tWebJob);
        int nItems = 0;
        string sServicesReport;
        //Add job items
        for (int i = 0; i < tItems.Rows.Count; i++)
        {
            //find item
            rItem = tItems.Rows[i];
            
            // The web line's description, used to rename the matched template rows.
            string sItemNote = rItem["Description"].ToString();
            decimal dSalePrice = lSalePrice[i];
            int nNewQty = Functions.ToInt(rItem["ChargeQty"]);
            int nNewSheets = Functions.ToInt(rItem["Sheets"]);
            string sItemFile = lItemFiles[i];
            // The item's file is downloaded for the customer. The returned code is attached only
            // to the first row saved for this line.
            string sFileCode = Files.DownloadItemDoc(sItemFile, nSaveCusNo);
            string sItemNum = lItemNo[i];
            bool bCutCode = false;
            // The line's item number is looked up in existing orders or templates. Any rows found
            // are saved in place of the web row, with quantity, sheets and price updated from the
            // order.
            DataTable tByBarCode = DataBase.GetItemsByJobNo(sItemNum, nNewQty, (int)BarCodeLoadOption.Orders, ref bCutCode, nNewSheets);
            bool bAddItem = tByBarCode.Rows.Count > 0; //not found? add buyers item(s)
            if (bAddItem)
            {
                // A dash in the item number means package by cut, so every header or component row
                // gets the web description. Otherwise only the job's first counted item is
                // renamed.
                bool bPackageByCut = sItemNum.Contains("-");
                bool bSheetsChanged = false;
                for (int j = 0; j < tByBarCode.Rows.Count; j++)
                {
                    DataRow rByBarCode = tByBarCode.Rows[j];
                    int nSer = Functions.ToInt(rByBarCode["SerNo"]);
                    int nSub = Functions.ToInt(rByBarCode["SubNo"]);
                    // Rows with SerNo 0 are item rows. Rows with SubNo 0 or 1 raise nItems, which
                    // numbers the saved items.
                    if (nSer == 0)
                    {
                        if(nSub < 2) //header or component
                        {
                            ++nItems;
                            if (bPackageByCut || nItems == 1) //change service name only component or single item
                            {
                                if(sItemNote != "")
                                    rByBarCode["Description"] = sItemNote;
                            }
                        }
                        int nOLDQty = Functions.ToInt(rByBarCode["ChargeQty"]);
                        int nOLDSheets = Functions.ToInt(rByBarCode["Sheets"]);
                        decimal dOLDPrice = Functions.ToDec(rByBarCode["Price"]);
                        
                        bool bMix = (byte)rByBarCode["Mix"] > 0;
                        // The quantity counts as changed only when the order gives a nonzero value
                        // that differs from the template.
                        bool bQuantityChanged = nNewQty > 0 && nNewQty != nOLDQty;
                        
                        // Any positive web price is applied. It is noted only when it differs, and
                        // written only to non-Mix rows with SubNo 0, with Regis set to the
                        // fixed-price type.
                        bool bPriceChanged = dSalePrice > 0M;
                        // The note is built in this order: "WEB ORDER:", the changes, the web item
                        // note, the template's previous note under a "TEMPLATE NOTE:" heading,
                        // then the file URL.
                        sServicesReport = "WEB ORDER: ";
                        if (bQuantityChanged)
                        {
                            Functions.AddText(ref sServicesReport, string.Format("- Quantity: {0} (was {1})", nNewQty, nOLDQty), "<br/>");
                            rByBarCode["ChargeQty"] = nNewQty;
                        }
                        if (nNewSheets > 0 && nNewSheets != nOLDSheets)
                        {
                            bSheetsChanged = true;
                            Functions.AddText(ref sServicesReport, string.Format("- Sheets: {0} (was {1})", nNewSheets, nOLDSheets), "<br/>");
                            rByBarCode["Sheets"] = nNewSheets;
                        }
                        if (bPriceChanged)
                        {
                            if (dSalePrice != dOLDPrice)
                            {
                                Functions.AddText(ref sServicesReport, string.Format("- Price: {0}", dSalePrice), "<br/>");
                            }
                            if (!bMix && nSub == 0) //do not change price of componants with bacode
                            {
                                rByBarCode["Price"] = dSalePrice;
                                rByBarCode["Regis"] = (byte)RegPriceType.Price;
                            }
                        }
                        Functions.AddText(ref sServicesReport, lItemNote[i], "<br/>");
                        Functions.AddText(ref sServicesReport, rByBarCode["Note"].ToString(), "\r\n\r\nTEMPLATE NOTE:\r\n");
                        Functions.AddText(ref sServicesReport, sItemFile, "<br/>");
                        rByBarCode["Note"] = sServicesReport.Replace("<br/>", "\r\n");
                        // The customer's price level is written to Side2 unless the row uses
                        // PriceBreakType.SheetsWO.
                        int nSide2 = Functions.ToInt(rByBarCode["Side2"]);
                        if (nSide2 != (int)PriceBreakType.SheetsWO) //only when impression charges is OFF on customer or item
                        {
                            rByBarCode["Side2"] = nPriceLevel;
                        }
                    }
                    else //if item uses extra services
                    {
                        // Service rows come after their item row, so bSheetsChanged already
                        // reflects it. Only services in a paper category take the new sheet count.
                        if(bSheetsChanged)
                        {
                            string sql = "SELECT CatNo FROM Services WHERE SerNo=" + Functions.ToText(nSer);
                            int nCat = DataBase.GetFieldI(sql);
                            if (ItemPrice.IsPAPER(nCat))
                            {
                                rByBarCode["Sheets"] = nNewSheets;
                            }                                
                        }
                    }
                    
                    // Each template row is saved under the new job with the current item count.
                    // The file code is cleared after the first save so components do not repeat
                    // it.
                    DataBase.SaveNewItem(tByBarCode, j, nNewJobID, nItems, sFileCode);
                    if (sFileCode != "")
                        sFileCode = ""; //reset for components
                }
            }
            else
            {
                // With no template, the web row itself is saved with SerNo and SubNo 0 and zero
                // cost and price. The order price appears only in its note.
                sServicesReport = "WEB ORDER: ";
                if (dSalePrice > 0M)
                {
                    Functions.AddText(ref sServicesReport, string.Format("- Price: {0}", dSalePrice), "<br/>");
                }
                Functions.AddText(ref sServicesReport, lItemNote[i], "<br/>");
                Functions.AddText(ref sServicesReport, sFileCode, "<br/>");
                rItem["SubNo"] = "0";
                rItem["SerNo"] = "0"; //service cancelled
                rItem["Cost"] = 0;
                rItem["Price"] = 0;
                rItem["Side2"] = nPriceLevel;
                rItem["Note"] = sServicesReport.Replace("<br/>", "\r\n");
                ++nItems;
                DataBase.SaveNewItem(tItems, i, nNewJobID, nItems, sFileCode);
            }
            sItemFile = sFileCode = "";
        }

        // sSavedAs is the job type name plus the job number. sLogInfo joins it with the email and
        // the credential domains and codes, separated by tabs.
        sSavedAs = string.Format("{0} {1}", DataBase.JobTypeName(nNewJobType), rWebJob["JobNo"]);
        sLogInfo = string.Format("{0}\t{1}\t{2}\t{3}\t{4}\t{5}\t{6}\t{7}", sSavedAs, sEmail, sSenderDomain, sSenderCode, sDomainName, sCusCode, sToDomainName, sToCusCode);
        return nNewJobID;
    }
    //==========================================================================
    public static XElement GetElement(XDocument doc, string sElemNames, string sFirstTag = "cXML")
    {        
        XElement xCXml = doc.Element(sFirstTag);
        return DataXml.GetElement(xCXml, sElemNames);
    }
    //==========================================================================
    public static XElement GetElement(XElement xParent, string sElemNames)
    {
        if(xParent == null) return null;
        string[] sElements = Functions.Split(sElemNames, "|");
        foreach(string sElem in sElements)
        {
            bool bFoundIt = false;
            foreach(XElement xElem in xParent.Descendants(sElem))
            {
                if(sElements.Length == 1)
                    return xElem;
                xParent = xElem;
                bFoundIt = true;
            }
            if(!bFoundIt) return null;
        }
        return xParent;
    }
    //
    public static IEnumerable GetElements(XElement xParent, string sElemNames, bool bAllElements)
    {
        string sElement = sElemNames;
        int i = sElemNames.LastIndexOf("|");
        if(i > 0)
        {
            xParent = DataXml.GetElement(xParent, sElemNames.Substring(0, i));
            sElement = sElemNames.Substring(i + 1);
        }
        if(xParent == null) return null;
        if(bAllElements)
            return xParent.Descendants(sElement).Select(el => el);
        return xParent.Descendants(sElement).Where<XElement>(el => el.Parent == xParent);
    }
    //==========================================================================
    public static int GetElemValI(XElement xParent, string sElemNames)
    {
        return Functions.ToInt(DataXml.GetElemVal(xParent, sElemNames));
    }
    //
    public static decimal GetElemValD(XElement xParent, string sElemNames)
    {
        return Functions.ToDec(DataXml.GetElemVal(xParent, sElemNames));
    }
    //
    public static string GetElemVal(XElement xParent, string sElemNames)
    {
        return DataXml.GetElemVal(DataXml.GetElement(xParent, sElemNames));
    }
    //
    public static string GetElemVal(XElement Element)
    {
        if(Element != null && Element.Value != null)
        {
            return WebPage.Decode(Element.Value);
        }
        return "";
    }
    //==========================================================================
    public static string GetElemVal(XElement xParent, string sElemNames, string sAttrName, string sAttrVal)
    {
        IEnumerable xAlternateFields = DataXml.GetElements(xParent, sElemNames, false);
        if(xAlternateFields != null)
        {
            foreach(XElement xAttrAlt in xAlternateFields)
            {
                XAttribute xName = xAttrAlt.Attribute(sAttrName);
                if(xName != null && xName.Value == sAttrVal)
                {
                    return xAttrAlt.Value;
                }
            }
        }
        return "";
    }
    //
    public static string GetElemValsAnd(XElement xParent, string sElemNames, bool bIncludeAttr)
    {
        xParent = DataXml.GetElement(xParent, sElemNames);
        if(xParent == null) return "";
        XmlReader xReader = xParent.CreateReader();
        xReader.MoveToContent();
        string sAndValue = "";
        string sName = "";
        while(xReader.Read())
        {
            if(xReader.NodeType == XmlNodeType.Element)
            {
                sName = xReader.Name;
                if(bIncludeAttr)
                {
                    while(xReader.MoveToNextAttribute())
                    {
                        Functions.AddText(ref sAndValue, xReader.Name + ": " + xReader.Value, ", ");
                    }
                }
            }
            else if(xReader.NodeType == XmlNodeType.Text && xReader.Value != "")
            {
                Functions.AddBullet(ref sAndValue, sName, xReader.Value);
            }
        }
        return sAndValue;
    }
    //
    public static string GetExtrinsics(XElement xParent, bool bAllElements, string sAttrName = "")
    {
        IEnumerable xAlternateFields = DataXml.GetElements(xParent, "Extrinsic", bAllElements);
        string sVal = "";
        if(xAlternateFields != null)
        {
            foreach(XElement xAttrAlt in xAlternateFields)
            {
                if(xAttrAlt == null) continue;

                XAttribute xName = xAttrAlt.Attribute("name");
                XAttribute xValue = xAttrAlt.Attribute("value");
                if(xName != null)
                {
                    if(sAttrName != "")
                    {
                        if(sAttrName != xName.Value) continue;
                        return (xValue != null ? xValue.Value : "");
                    }
                    else if (xAttrAlt.HasElements)
                        Functions.AddText(ref sVal, xName.Value + ":", "<br/>");
                    else if(xAttrAlt.Value != "")
                        Functions.AddBullet(ref sVal, xName.Value, xAttrAlt.Value);
                    else if(xValue != null && xValue.Value != "")
                        Functions.AddBullet(ref sVal, xName.Value, xValue.Value);
                }
            }
        }
        return sVal;
    }
    //
    public static string GetComments(XElement xParent)
    {
        IEnumerable xAlternateFields = DataXml.GetElements(xParent, "Comments", true);
        string sVal = "";
        if(xAlternateFields != null)
        {
            foreach(XElement xAttrAlt in xAlternateFields)
            {
                if(xAttrAlt == null) continue;
                if(xAttrAlt.Value != "")
                    Functions.AddText(ref sVal, xAttrAlt.Value, "<br/>");
            }
        }
        return sVal;
    }
    //==========================================================================
    public static string GetAttrVal(XElement xParent, string sElemNames, string sAttrName)
    {
        if(xParent != null)
        {
            XElement xElem = DataXml.GetElement(xParent, sElemNames);
            return DataXml.GetAttrVal(xElem, sAttrName);
        }
        return "";
    }
    //
    public static int GetAttrValI(XElement xElem, string sAttrName)
    {
        return Functions.ToInt(DataXml.GetAttrVal(xElem, sAttrName));
    }
    //
    public static string GetAttrVal(XElement xElem, string sAttrName)
    {
        if(xElem != null && !String.IsNullOrEmpty(sAttrName))
        {
            XAttribute xName = xElem.Attribute(sAttrName);
            if(xName != null)
            {
                return xName.Value;
            }
        }
        return "";
    }
    //
    public static void SetAttrVal(XElement xElem, string sAttrName, string sValue)
    {
        if(xElem != null && !String.IsNullOrEmpty(sAttrName))
        {
            xElem.SetAttributeValue(sAttrName, sValue);
        }
    }
    //==========================================================================
    public static void FillBuyer(XElement xParent, string sElemNames, DataRow row)
    {
        XElement xElem = DataXml.GetElement(xParent, sElemNames);
        if (xElem != null)
        {
            string sName = DataXml.GetElemVal(xElem, "Name");
            ArrayList words = Functions.ToArrayList(sName, " ", 2);
            row["Type"] = (int)CntType.Contact;
            row["Postion"] = DataXml.GetAttrVal(xElem, "role");
            row["First"] = words[0].ToString();
            row["Last"] = words[1].ToString();
            row["Email"] = DataXml.GetElemVal(xElem, "Email");
            row["Phone"] = DataXml.GetPhoneNo(xElem);
        }
    }
    /// <summary>
    /// Attention falls back to DeliverTo, and Company to Name. The first Street fills Address, the
    /// second Address2, and later ones are appended to Address2 after ", ". The string casts
    /// require both columns to already hold strings, not DBNull.
    /// </summary>
    public static void FillAddress(XElement xParent, string sElemNames, DataRow row)
    {
        XElement xElem = DataXml.GetElement(xParent, sElemNames);
        if(xElem != null)
        {
            string sAttention = DataXml.GetElemVal(xElem, "Attention");
            string sCompany = DataXml.GetElemVal(xElem, "CompanyName");
            string sName = DataXml.GetElemVal(xElem, "Name");
            string sDeliverTo = DataXml.GetElemVal(xElem, "DeliverTo");
            if (sAttention == "") sAttention = sDeliverTo;
            if (sCompany == "") sCompany = sName;
            row["Attention"] = sAttention;
            row["Company"] = sCompany;
            row["CusNo"] = 0;
            row["Type"] = (int)CntType.Contact;
            row["Phone"] = DataXml.GetPhoneNo(xElem);
            row["ShipNote"] = DataXml.GetElemVal(xElem, "Email");
            row["City"] = DataXml.GetElemVal(xElem, "City");
            row["State"] = DataXml.GetElemVal(xElem, "State");
            row["Zip"] = DataXml.GetElemVal(xElem, "PostalCode");
            row["Country"] = DataXml.GetElemVal(xElem, "Country");
            foreach (XElement xStreet in xElem.Descendants("Street"))
            {
                if ((string)row["Address"] == "")
                    row["Address"] = xStreet.Value;
                else if ((string)row["Address2"] == "")
                    row["Address2"] = xStreet.Value;
                else
                    row["Address2"] = row["Address2"] + ", " + xStreet.Value;
            }
            string sAddress = row["Address"].ToString();
            // The customer is matched only when company and address are both present. BillTo
            // matches Customers by name and address; any other path matches Shipto by company,
            // address and attention. Rows with status 2, type 2 or customer 31 are excluded.
            if (!String.IsNullOrEmpty(sCompany) && !String.IsNullOrEmpty(sAddress))
            {
                if (sElemNames.Contains("BillTo"))
                {
                    string sSql = "SELECT CusNo FROM Customers WHERE CusNo <> 31 and CusStatus <> 2" +
                        DataXml.Where("Customers.Name", sCompany) +
                        DataXml.Where("Customers.Address", sAddress);
                    row["CusNo"] = DataBase.GetFieldI(sSql);
                }
                else
                {
                    string sSql = "SELECT Shipto.CusNo FROM Shipto INNER JOIN Customers ON Shipto.CusNo = Customers.CusNo WHERE " +
                        "Customers.CusStatus<>2 and Shipto.Type<>2 and Shipto.CusNo <> 31" +
                        DataXml.Where("Shipto.Company", sCompany) +
                        DataXml.Where("Shipto.Address", sAddress) +
                        DataXml.Where("Shipto.Attention", row["Attention"].ToString());
                    row["CusNo"] = DataBase.GetFieldI(sSql);
                }
            }
        }
    }
    /// <summary>
    /// Only the last TelephoneNumber counts, giving "area-number", for example "212-5550100". If
    /// both parts are empty, the text of a Phone element is returned instead.
    /// </summary>
    public static string GetPhoneNo(XElement xParent)
    {
        string sCode = "";
        string sPhone = "";
        foreach(XElement xElem in xParent.Descendants("TelephoneNumber"))
        {
            sCode = DataXml.GetElemVal(xElem, "AreaOrCityCode");
            sPhone = DataXml.GetElemVal(xElem, "Number");
        }
        if(sCode == "" && sPhone == "") return DataXml.GetElemVal(xParent, "Phone");
        return sCode + "-" + sPhone;
    }
    //
    public static int FindBuyer(int nCusNo, DataRow row)
    {
        string sEmail = row["Email"].ToString();
        if(!String.IsNullOrEmpty(sEmail))
        {
            string sSql = "SELECT ContactNo FROM Contacts WHERE Type<>2 and CusNo=" + nCusNo.ToString() +
                DataXml.Where("Email", sEmail);
            return DataBase.GetFieldI(sSql);
        }
        return 0;
    }
    //
    public static int FindShipto(int nCusNo, DataRow row)
    {
        string sCompany = row["Company"].ToString();
        string sAddress = row["Address"].ToString();
        if(!String.IsNullOrEmpty(sAddress))
        {
            string sSql = "SELECT ShiptoNo FROM Shipto WHERE Type <> 2 and CusNo=" + nCusNo.ToString() +
                DataXml.Where("Company", sCompany) +
                DataXml.Where("Address", sAddress);
            sSql += DataXml.Where("Attention", row["Attention"].ToString());
            return DataBase.GetFieldI(sSql);
        }
        return 0;
    }
    //
    public static string Where(string sField, string sValue, string sAnd = " and ")
    {
        if(String.IsNullOrEmpty(sValue))
            return sAnd + String.Format(" ({0} = '' or {0} is Null)", sField);
        return sAnd + String.Format(" {0} = \"{1}\" ", sField, sValue.Replace("\"", "\"\""));
    }
    //
    public static decimal CalcWebPrice(decimal dUPrice, int nNewQty, int nNewSheets, string sUnit)
    {
        if(nNewQty > 0 && dUPrice > 0)
        {
            switch(sUnit.ToUpper())
            {
                case "PER_PIECE":
                case "EA":
                case "EACH":
                    return Math.Round(nNewQty * dUPrice, 2);

                case "M":
                    return Math.Round(nNewQty * dUPrice / 1000, 2);

                case "FLAT_RATE":
                case "LO":
                case "LOT":
                    return Math.Round(dUPrice, 2);

                case "PER_NAME":
                case "PER_SHEET":
                    return Math.Round(nNewSheets * dUPrice, 2);

                case "TOTALQUANTITY":
                case "TOTALSHEETS":
                    return Math.Round(nNewQty * dUPrice, 2) * nNewSheets;

                default:
                    int nNum = Functions.ToInt(sUnit);
                    if(nNum > 0)
                        return Math.Round(nNewQty * dUPrice / nNum, 2);
                    break;
            }
        }
        return 0M;
    }
    //==========================================================================
    public static XmlDocument ToXmlDocument(XDocument xDocument)
    {
        // Copies the XDocument by loading an XmlDocument from its reader.
        var xmlDocument = new XmlDocument();
        using(var xmlReader = xDocument.CreateReader())
        {
            xmlDocument.Load(xmlReader);
        }
        return xmlDocument;
    }
    //
    public static XDocument ToXDocument(XmlDocument xmlDocument)
    {
        // MoveToContent skips the declaration and leading nodes, so loading starts at the root
        // element.
        using(var nodeReader = new XmlNodeReader(xmlDocument))
        {
            nodeReader.MoveToContent();
            return XDocument.Load(nodeReader);
        }
    }
    //==========================================================================
    public static XDocument LoadXDoc(string sXmlFolder, string sXmlFile)
    {        
        string sPath = Path.Combine(sXmlFolder, sXmlFile);
        if (Files.FileExists(sPath))
        {
                return XDocument.Load(sPath);
        }
        return null;        
    }
    //
    public static bool SendXMLDoc(XDocument xDocument, string SendToURL, bool bGetResponse)
    {
        try
        {
            HttpWebRequest req = (HttpWebRequest)HttpWebRequest.Create(SendToURL);
            req.Method = "POST";
            req.ContentType = "text/xml";
            req.Credentials = CredentialCache.DefaultCredentials;

            Stream stm = req.GetRequestStream();
            xDocument.Save(stm);
            stm.Close();

            HttpWebResponse httpWR = (HttpWebResponse)req.GetResponse();
            Stream stResponse = httpWR.GetResponseStream();
            StreamReader readerResponse = new StreamReader(stResponse, Encoding.UTF8);
            string content = readerResponse.ReadToEnd();
            httpWR.Close();
            stResponse.Close();
            
            return true;
        }
        catch(Exception ex)
        {
            Console.WriteLine(ex.Message);
            return false;
        }
    }
    //
    public static string FormatTag(string sTag, string sData)
    {
        return String.Format("<{0}>{1}</{0}>\r\n", sTag, System.Security.SecurityElement.Escape(sData));
    }
    //
    public static string NewTag(string sTag)
    {
        return String.Format("<{0}>\r\n", sTag);
    }
    //
    public static string EndTag(string sTag)
    {
        return String.Format("</{0}>\r\n", sTag);
    }
    //
    public static string ToXmlList(DataTable table, string sParent1, int nParent1Col, string sParent2 = "", int nParent2Col = -1, string sTitle = "")
    {
        string sData = DataXml.XmlHead;
        sData += DataXml.FormatTag("title", sTitle);
        sData += DataXml.NewTag("rows"); int i = -1; string sParentValue1 = ""; string sParentValue2 = "";
        foreach (DataRow row in table.Rows)
        {
            i++; int c = -1; 
            foreach (DataColumn column in table.Columns)
            {
                c++;
                string sValue = row[column].ToString();
                if (sValue == "") continue;
                if (c == nParent1Col)
                {
                    if (sParentValue1 == sValue) continue;
                    if (sParentValue1 != "") sData += DataXml.EndTag(sParent1);
                    sData += DataXml.NewTag(sParent1);
                    sParentValue1 = sValue;
                    sParentValue2 = "";
                }
                else if (c == nParent2Col)
                {
                    sData += DataXml.NewTag(sParent2);
                    sParentValue2 = sValue;
                }
                sData += DataXml.FormatTag(column.ColumnName, sValue);
            }
            if (sParentValue2 != "") sData += DataXml.EndTag(sParent2);
        }
        if (nParent1Col > -1) sData += DataXml.EndTag(sParent1);
        sData += DataXml.EndTag("rows");
        return sData;
    }
    //
    public static string JobToXml(int nJobID, bool bWithServices, bool bShowPrices)
    {
        if(nJobID == 0) return null;
        XmlWriter writer = null;

        DataTable tjob = DataBase.GetDataByID("JOB_1", nJobID);
        if(tjob.Rows.Count == 0) return null;

        DataTable tSoldTo = DataBase.GetDataByID("BILLTO_ADDRESS", Functions.GetCellI(tjob, "CusNo"));
        DataTable tShipTo = DataBase.GetDataByID("SHIPTO_ADDRESS", Functions.GetCellI(tjob, "ShiptoNo"));
        DataTable tBuyer = DataBase.GetDataByID("BUYER_INFO", Functions.GetCellI(tjob, "BuyerNo"));
        DataTable tItems = DataBase.GetItemsTable(nJobID, 0, 0, bWithServices, bShowPrices, true);

        StringWriter sw = new StringWriter();
        try
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.OmitXmlDeclaration = true;
            settings.Indent = true;
            settings.IndentChars = "\t";
            settings.ConformanceLevel = ConformanceLevel.Fragment; /* XML Fragment key point */
            settings.CloseOutput = false;

            writer = XmlWriter.Create(sw, settings);
            writer.WriteStartElement("job");
            writer.WriteAttributeString("JobID", Functions.GetCellT(tjob, "JobID"));
            writer.WriteAttributeString("JobNo", Functions.GetCellT(tjob, "JobNo"));
            tjob.DataSet.WriteXml(writer);
            tSoldTo.DataSet.WriteXml(writer);
            tShipTo.DataSet.WriteXml(writer);
            tBuyer.DataSet.WriteXml(writer);
            tItems.WriteXml(writer);
            writer.WriteEndElement();
            writer.Flush();
        }
        finally
        {
            if(writer != null) writer.Close();
        }
        return sw.ToString();
    }
    //
    public static void TableToXML(ref XmlWriter writer, DataTable table, string sElement)
    {        
        foreach (DataRow row in table.Rows)
        {
            writer.WriteStartElement(sElement);
            foreach (DataColumn column in table.Columns)
            {
                try
                {
                    string sValue = row[column].ToString();
                    if (sValue != "")
                    {
                        writer.WriteElementString(column.ColumnName, sValue);
                    }
                }
                catch (Exception e)
                {
                    Console.Write(e.Message);
                }
            }
            writer.WriteEndElement();
        }
    }
    //
    public static string ToXml(DataTable table)
    {
        XmlWriterSettings settings = new XmlWriterSettings();
        settings.OmitXmlDeclaration = true; // remove XML declaration
        StringWriter sw = new StringWriter(); XmlWriter writer = XmlWriter.Create(sw, settings);
        table.WriteXml(writer);
        writer.Flush();
        return sw.ToString();
    }
    //
}
