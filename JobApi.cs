/*
 * Returns jobs with an outstanding balance as JSON. GetOpenInvoices queries Jobs left-joined to
 * Customers, keeping rows with JobType 3 and a positive Balance. It then appends optional filters
 * for customer or parent account, buyer and a start date, binding each value as a parameter. The
 * filled DataTable is serialized with Json.NET into a WebResponse, and any exception is reported
 * through its error field instead.
 */
using System;
using System.Data;
using System.Web;
using System.Data.OleDb;
using Newtonsoft.Json;

/// <summary>
/// Summary description for JobApi
/// </summary>
public class JobApi
{
    public JobApi()
    {
    }

    public WebResponse GetOpenInvoices(string cusNo, string limitDate = "", string parentNo="", string buyerNo = "")
    {
        WebResponse rsp = new WebResponse();

        try
        {
            DataTable dataTable = new DataTable();
            OleDbConnection myConnection = new OleDbConnection(DataBase.GetConnectionString());
            OleDbCommand SqlCmd = new OleDbCommand("", myConnection);
            string SqlStmt = "";

            SqlStmt = string.Format(
                "SELECT [JobID], [JobNo], [JobType], [Title], Jobs.[CSRNo], Jobs.[SRepNo], Jobs.[CusNo], Customers.[Name], Jobs.[ShiptoNo], Jobs.[BuyerNo], [PO], \r\n" +
                "            [DateIn], [DateDue], [DateShipped], [DatePayDue], [ViaDue], [TaxNo], [TermsNo],  [Subtotal], Jobs.[Discount], \r\n" +
                "            Jobs.[Shipping], Jobs.[Postage], Jobs.[Tax], Jobs.[Latefee], Jobs.[Paid], Jobs.[Writeoff], Jobs.[Balance] \r\n" +
                "            FROM Jobs LEFT JOIN Customers ON Customers.CusNo = Jobs.[CusNo] WHERE ([JobType] = 3) AND ([Balance] > 0)");

            // OleDb binds parameters by position, not by name, so each Parameters.Add must follow
            // the order in which its placeholder is appended to the SQL. With a parentNo, the
            // query returns rows for the customer itself and for any customer whose ParentNo
            // matches.
            if(parentNo != "")
            {
                SqlStmt += " AND (Jobs.[CusNo] = @dbCusNo OR Customers.[ParentNo] = @dbParentNo) ";
                SqlCmd.Parameters.Add("@dbCusNo", OleDbType.Integer).Value = cusNo;
                SqlCmd.Parameters.Add("@dbParentNo", OleDbType.Integer).Value = parentNo;
            }
            else
            {
                SqlStmt += " AND (Jobs.[CusNo] = @dbCusNo) ";
                SqlCmd.Parameters.Add("@dbCusNo", OleDbType.Integer).Value = cusNo;
            }

            if(buyerNo != "")
            {
                SqlStmt += " AND  Jobs.[BuyerNo] = @dbBuyerNo ";
                SqlCmd.Parameters.Add("@dbBuyerNo", OleDbType.VarChar).Value = buyerNo;
            }

            if(limitDate != "")
            {
                SqlStmt = SqlStmt + " AND [DateIn] > @dbLimitDate";
                // Leading and trailing # signs are stripped so that a date written in Access
                // literal form can still be bound as a Date parameter.
                SqlCmd.Parameters.Add("@dbLimitDate", OleDbType.Date).Value = limitDate.Trim('#');
            }

            SqlCmd.CommandText = SqlStmt;

            OleDbDataAdapter adapter = new OleDbDataAdapter(SqlCmd);
            // Fill opens the connection itself when it is closed and closes it again afterwards.
            adapter.Fill(dataTable);

            string jsonOutput = JsonConvert.SerializeObject(dataTable);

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
