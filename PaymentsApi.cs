/*
 * Reports payments as JSON, one entry per payment reference together with the invoices it was
 * applied to. GetPayments queries Payments left-joined to PayApplied, Customers, Jobs and the
 * payer contact. It keeps positive amounts with PaymentSource 2 and, when both dates are given,
 * applies an inclusive date range. Rows come back sorted by Reference and are folded into
 * PlanPayment objects inside a PlanPayments wrapper, which Json.NET serializes into a WebResponse.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Data.OleDb;
using Newtonsoft.Json;
using System.Security.Cryptography;

/// <summary>
/// Summary description for PayAPI
/// </summary>
public class PaymentsApi
{
    public PaymentsApi()
    {
    }

    public WebResponse GetPayments(String startDate = "", String endDate = "")
    {
        WebResponse rsp = new WebResponse();

        try
        {
            DataTable dataTable = new DataTable();
            OleDbConnection myConnection = new OleDbConnection(DataBase.GetConnectionString());
            OleDbCommand SqlCmd = new OleDbCommand("", myConnection);
            string SqlStmt = "";

            SqlStmt = string.Format(
                "SELECT Payments.PayNo, Payments.CusNo, Payments.PaidBy, Payments.Date, Payments.Reference, Payments.Surcharge, Payments.Amount, PayApplied.PayNo, PayApplied.JobNo, Jobs.JobID, PayApplied.Amount, Contacts.First, Contacts.Last, Customers.Name\r\n" +
                "                                          FROM (((Payments LEFT JOIN PayApplied ON Payments.PayNo = PayApplied.PayNo) LEFT JOIN Customers ON Payments.CusNo = Customers.CusNo) LEFT JOIN Jobs ON PayApplied.JobNo = Jobs.JobNo) LEFT JOIN Contacts ON Customers.PayerNo = Contacts.ContactNo ");

            // The range applies only when both dates are non-empty. With just one supplied, both
            // are cleared so that no parameters are added below, matching SQL that then has no
            // placeholders.
            if (startDate != "" && endDate != "")
            {
                SqlStmt += "WHERE (((Payments.Date)>=[@dbDateStart] And (Payments.Date)<=[@dbDateEnd]) AND ((Payments.Amount)>0) AND ((Payments.PaymentSource)=2))";
            }
            else
            {
                SqlStmt += "WHERE Payments.Amount>0 AND Payments.PaymentSource=2";
                startDate = "";
                endDate = "";
            }
            SqlStmt += " Order By Reference";
            SqlCmd = new OleDbCommand(SqlStmt, myConnection);

            if (startDate != "" && endDate != "")
            {
                // Parameters are bound by position, start before end, as in the WHERE clause.
                // DateTime.Parse throws on unreadable input, which lands in the catch block as an
                // error response.
                SqlCmd.Parameters.Add("@dbDateStart", OleDbType.Date).Value = DateTime.Parse(startDate);
                SqlCmd.Parameters.Add("@dbDateEnd", OleDbType.Date).Value = DateTime.Parse(endDate);
            }

            OleDbDataAdapter adapter = new OleDbDataAdapter(SqlCmd);
            adapter.Fill(dataTable);

            PlanPayments payments = new PlanPayments();
            payments.payments = new List<PlanPayment>();

            // With no rows the list stays empty, and the response is still successful, with an
            // empty payments array in its JSON.
            if(dataTable.Rows.Count > 0)
            {
                PlanPayment payment = new PlanPayment();

                // tranId tracks the Reference of the payment being built, and its starting value
                // makes the first row open a new payment. Grouping relies on the ORDER BY, since
                // all rows for one Reference must be adjacent.
                string tranId = "0";

                bool transactionPopulated = false;

                int rowCount = 0;

                foreach (DataRow row in dataTable.Rows)
                {
                    rowCount++;

                    // A changed Reference closes the previous payment and starts a new one. For
                    // References A, A, B, the first row opens A, the second adds its invoice to A,
                    // and the third adds A to the list and opens B.
                    if (tranId != row["Reference"].ToString())
                    {
                        //Save the first entry into our list of payments
                        if(transactionPopulated)
                        {
                            payments.payments.Add(payment);
                        }


                        payment = new PlanPayment();

                        payment.invoicesPaid = new List<InvoicePaid>();

                        payment.transactionID = row["Reference"].ToString();
                        payment.customerCode = row["CusNo"].ToString();
                        payment.createDate = DateTime.Parse(row["Date"].ToString());
                        payment.amountDetails = new PlanAmountDetails();
                        payment.amountDetails.paymentAmount = 0;

                        payment.customerName = row["Name"].ToString();

                        decimal amount = 0;
                        decimal surcharge = 0;

                        // Amount and surcharge come from the group's first row only. They are read
                        // by table-qualified names because Payments and PayApplied both supply an
                        // Amount column, and TryParse leaves 0 for null or unparsable values.
                        decimal.TryParse(row["Payments.Amount"].ToString(), out amount);
                        decimal.TryParse(row["Surcharge"].ToString(), out surcharge);

                        payment.amountDetails.paymentAmount = amount;
                        payment.amountDetails.surchargeAmount = surcharge;

                        tranId = row["Reference"].ToString();

                        // Because of the left join, a payment with no applied row still gets one
                        // InvoicePaid, with empty ids and a 0 amount.
                        InvoicePaid invoicePaid = new InvoicePaid();

                        decimal appliedAmount = 0;

                        decimal.TryParse(row["PayApplied.Amount"].ToString(), out appliedAmount);

                        invoicePaid.invoiceId = row["JobID"].ToString();
                        invoicePaid.invoiceNumber = row["JobNo"].ToString();
                        invoicePaid.paymentAmount = appliedAmount;

                        payment.invoicesPaid.Add(invoicePaid);

                        transactionPopulated = true;

                        // Nothing runs after the loop to flush the last group, so whichever branch
                        // handles the final row adds the current payment; in the A, A, B example,
                        // B is added here.
                        if(rowCount == dataTable.Rows.Count)
                        {
                            payments.payments.Add(payment);
                        }
                    }
                    else
                    {
                        InvoicePaid invoicePaid = new InvoicePaid();

                        decimal appliedAmount = 0;

                        decimal.TryParse(row["PayApplied.Amount"].ToString(), out appliedAmount);

                        invoicePaid.invoiceId = row["JobID"].ToString();
                        invoicePaid.invoiceNumber = row["JobNo"].ToString();
                        invoicePaid.paymentAmount = appliedAmount;

                        payment.invoicesPaid.Add(invoicePaid);

                        if(rowCount == dataTable.Rows.Count)
                        {
                            payments.payments.Add(payment);
                        }
                    }
                }
            }

            string jsonOutput = JsonConvert.SerializeObject(payments);

            rsp.isSuccessful = true;
            rsp.data = jsonOutput;
            return rsp;
        }
        catch (Exception exp)
        {
            rsp.error = exp.Message;
            rsp.data = "An Error has occured";
            return rsp;
        }
    }
}
