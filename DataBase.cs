/*
 * Static data-access layer over an OLE DB database, reached through the configured
 * PlanDataConnectionString; it keeps no state between calls, and each method opens its own
 * connection. Reads funnel through RunSQL into GetDataTable, then into GetFieldT and its numeric
 * wrappers, while GetSqlByID, GetJobList, GetItemList and GetItemsTable build Access-style SQL
 * text for those readers to run. New rows are written by turning a DataTable row into an INSERT
 * with GetInsertString and running it through ExecuteInsert, which returns the generated identity.
 * The payment-webhook methods check a job's balance, update Jobs, then add Payments, PayApplied
 * and, for non-order jobs, AuditTrail rows, numbering each new row as the current maximum plus
 * one. The tax helpers turn a stored rate into a two-decimal amount that is truncated after an
 * offset is added.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using System.Net.Configuration;
using System.Web;
using Newtonsoft.Json;

/// <summary>
/// Holds no fields. Every method reads the connection string again, so callers may use these
/// methods in any order and from any request.
/// </summary>
public class DataBase
{
    //-------------------------------------
    public static string GetConnectionString()
    {
        // Reads the named connection entry from the application configuration on every call, so a
        // change to the configuration applies to the next query.
        return Functions.ToText( System.Configuration.ConfigurationManager.ConnectionStrings["PlanDataConnectionString"]);
    }

    //-------------------------------------
    public static DataTable GetDataTable(string sSQL, string sDataSetName = "dataset")
    {
        // Always returns a table. An empty SQL string or a failed query leaves the DataSet with no
        // tables, and the next lines then add an empty one named sDataSetName, so callers can read
        // Rows.Count without a null check.
        DataSet dataset = RunSQL(sSQL, sDataSetName);
        if (dataset.Tables.Count == 0)
            dataset.Tables.Add(new DataTable(sDataSetName));

        // A query returns only one result set, so the first table is the only one Fill creates.
        return dataset.Tables[0];
    }

    //-------------------------------------
    public static DataRow GetDataRow(string sSQL)
    {
        // Expects at least one row. An empty result, including one from a failed query, makes
        // Rows[0] throw.
        return GetDataTable(sSQL).Rows[0];
    }

    //-------------------------------------
    public static DataSet RunSQL(string sSQL, string sDataSetName = "dataset")
    {
        DataSet dataset = new DataSet(sDataSetName);
        // An empty SQL string skips the database entirely. The DataSet comes back with no tables,
        // and GetDataTable turns that into an empty table.
        if (sSQL == string.Empty) return dataset;
        try
        {
            string connectionString = GetConnectionString();
            OleDbConnection connection = new OleDbConnection(connectionString);
            connection.Open();
            OleDbCommand command = new OleDbCommand(sSQL, connection);
            OleDbDataAdapter adapter = new OleDbDataAdapter(command);
            // Fill names the new table sDataSetName, which is how GetDataTable and the list
            // builders label their results, for example "JOB_LIST" or "ITEMS_TBL".
            adapter.Fill(dataset, sDataSetName);
            connection.Close();
        }
        catch (Exception ex)
        {
            // The error text is kept only in a local. The caller gets the DataSet as Fill left it,
            // usually with no tables, so a bad query looks the same as an empty one.
            string sErr = ex.Message;
        }

        return dataset;
    }

    //-------------------------------------
    private static DataTable GetOrderJobs(string sKeyField, string sKeyValue)
    {
        // Returns an empty table named "dataset" when the key is not an integer or the query
        // fails. The ElsaVexPayInvoicePaid methods treat both cases as "job not found".
        DataTable table = new DataTable("dataset");
        int nKey;
        // sKeyValue comes from the webhook as text. For example, "1042" parses to 1042, while
        // "INV-1042" makes the method return at once without touching the database.
        if (!int.TryParse(sKeyValue, out nKey)) return table;
        try
        {
            using (OleDbConnection connection = new OleDbConnection(GetConnectionString()))
            {
                connection.Open();
                // AND binds tighter than OR, so the filter reads (key = ? AND JobType = 3) OR (key
                // = ? AND JobType = 0). A key can therefore match up to one row of each of those
                // two types. sKeyField is placed into the text as given, and the callers pass
                // "JobID" or "JobNo".
                OleDbCommand command = new OleDbCommand("SELECT * FROM Jobs WHERE " + sKeyField + " = ? AND JobType = 3 OR " + sKeyField + " = ? AND JobType = 0", connection);
                // OLE DB binds parameters by position, not by name. The two Add calls fill the two
                // question marks in order, which is why the same key is added twice.
                command.Parameters.Add("@DbKey1", OleDbType.Integer).Value = nKey;
                command.Parameters.Add("@DbKey2", OleDbType.Integer).Value = nKey;
                OleDbDataAdapter adapter = new OleDbDataAdapter(command);
                adapter.Fill(table);
            }
        }
        catch (Exception ex)
        {
            string sErr = ex.Message;
        }
        return table;
    }

    //-------------------
    public static string TestConnection()
    {
        // Builds a diagnostic string from the database file path and the connection string. When
        // opening fails, the error is appended as an HTML span.
        string sConnection = GetConnectionString();
        OleDbConnection connection = new OleDbConnection(sConnection);
        string path;
        // MapPath needs HttpContext.Current, so this method, and each payment method that calls it
        // first, works only while an HTTP request is being handled.
        path = System.Web.HttpContext.Current.Server.MapPath(@"~/App_Data\PPlanData.mdb");

        try
        {
            connection.Open();
        }
        catch (Exception ex)
        {
            // The pp-danger span is markup meant for a page, so the returned string is HTML and
            // not plain text.
            sConnection = sConnection + "<br/><span class='pp-danger'>Error: " + ex.Message+"</span>";

        }
        connection.Close();

        // The two parts are joined with a line break. Example: "<path to
        // PPlanData.mdb><br/><connection string>", followed by the error span if Open threw.
        return path + "<br/>" + sConnection;
    }

    //-------------------------------------
    public static DataTable GetEmptyTable(string sTable, string sPrimary)
    {
        // A primary key column never holds null, so this query returns no rows but carries every
        // column of sTable. That gives an empty, correctly typed table that callers fill and then
        // pass to SaveNewJob and the other save methods.
        DataTable table = GetDataTable("SELECT * FROM " + sTable + " WHERE " + sPrimary + " is Null");
        Functions.InitTable(table);
        return table;
    }

    //-------------------------------------
    public static int GetNextJobNo(int JobType)
    {
        // Returns 0 for a JobType that falls through neither branch with a usable value. Otherwise
        // it returns the number the next new job of that type should take.
        int nextJobNo = 0;
        // Web types are numbered from the Jobs table itself. Every other type keeps its counter in
        // a JobTypes row.
        if (JobType >= Constants.WEBORDER)
        {
            // Any type above WEBQUOTE is counted as WEBORDER, so it shares the web order number
            // sequence.
            if (JobType > Constants.WEBQUOTE) JobType = Constants.WEBORDER;
            string SQLCmd = string.Format("SELECT Max(JobNo) FROM Jobs WHERE JobType = {0}", JobType);
            string MaxJob = GetFieldT(SQLCmd);
            // Example: if the highest WEBORDER JobNo is 250, the next number is 251. Nothing is
            // stored, so two callers that ask before either saves get the same number.
            nextJobNo = 1 + Functions.ToInt(MaxJob);
        }
        else
        {
            if (JobType == Constants.HISTORY) JobType = Constants.ORDER; //estimates>>invoices
            // The counter for type T is kept in the Name column of JobTypes row T + 10. For
            // example, type 2 reads and updates row 12. The text in Name is converted to an
            // integer and increased by one.
            string SQLCmd = string.Format("SELECT [Name] FROM JobTypes WHERE JobTypes.JobType = {0}", JobType + 10);
            string NextNo = GetFieldT(SQLCmd);
            nextJobNo = 1 + Functions.ToInt(NextNo);
            // Writes the new value back, so the counter moves forward even if the caller never
            // saves the job. The read and the write are separate statements.
            SQLCmd = string.Format("UPDATE JobTypes SET [JobTypes].[Name]={0} WHERE JobTypes.JobType = {1}", nextJobNo, JobType + 10);
            ExecuteUpdate(SQLCmd);
        }
        return nextJobNo;
    }

    //-------------------------------------
    public static string GetFieldT(string sDataSetName, string sFieldName, int nID)
    {
        // Looks up the row through a GetSqlByID template, such as "CUS_1" with a customer number,
        // and returns one named column as text.
        DataTable data = GetDataByID(sDataSetName, nID);
        return Functions.GetCellT(data, sFieldName);
    }

    //-------------------------------------
    public static string GetFieldT(string sSQL)
    {
        // Returns the first column of the first row as text. This is how the scalar helpers below
        // read the result of a single-value SELECT such as Max or Count.
        DataTable data = GetDataTable(sSQL);
        return Functions.GetCellT(data, 0);
    }

    //-------------------------------------
    public static decimal GetFieldD(string sSQL)
    {
        // Converts through Functions.ToDec, so a query that returns nothing gives whatever that
        // conversion makes of the text GetCellT returns.
        return Functions.ToDec(GetFieldT(sSQL));
    }

    //-------------------------------------
    public static int GetFieldI(string sSQL)
    {
        return Functions.ToInt(GetFieldT(sSQL));
    }

    //-------------------------------------
    public static int GetFieldI2(string sSQL, string sData)
    {
        // Adds sData to the end of sSQL as a quoted SQL string literal, with any single quote
        // doubled. For example, O'Neil becomes 'O''Neil'. A null or empty sData returns 0 without
        // running a query.
        if (!string.IsNullOrEmpty(sData))
            return GetFieldI(sSQL + "'" + sData.Replace("'", "''") + "'");
        return 0;
    }

    //-------------------------------------
    public static int GetFieldI3(string sSQL, int nData)
    {
        // Adds the number to the end of sSQL. An nData of 0 returns 0 at once and no query runs.
        if (nData != 0)
            return GetFieldI(sSQL + nData.ToString());
        return 0;
    }

    //-------------------------------------
    public static int AddCustomer(int nCusNo, string sName)
    {
        // Returns nCusNo whether the customer already exists or was just added. It returns 0 only
        // when the insert affected no rows.
        DataTable dt = GetDataTable("SELECT * FROM Customers WHERE CusNo = " + nCusNo.ToString());
        if (dt.Rows.Count == 0)
        {
            // Customer 10 serves as a template row. Every column not overwritten below is copied
            // from it, so that customer must exist or Rows[0] throws.
            dt = GetDataTable("SELECT * FROM Customers WHERE CusNo = 10");
            DataRow row = dt.Rows[0];
            row["CusNo"] = nCusNo;
            row["Name"] = sName;
            row["WebAccess"] = 1;
            row["CusStatus"] = 2;
            // An empty primary key name means GetInsertString skips no integer column, so CusNo is
            // written with the value given here.
            string insertString = GetInsertString(dt, "Customers", "");
            int nInsert = ExecuteInsert(insertString);
            // For Customers, ExecuteInsert returns the affected row count and not an identity, so
            // 0 here means nothing was inserted.
            if (nInsert == 0) return 0;
        }
        return nCusNo;
    }

    /// <summary>
    /// Gives a job a new JobLinkID equal to the largest existing JobLinkID plus one, and returns
    /// that value.
    /// </summary>
    public static int GetJobLinkID(int JobID)
    {
        TestConnection();
        DataSet dataset = new DataSet("dataset");
        int nLinkID = 0;
        OleDbConnection connection = new OleDbConnection(GetConnectionString());
        OleDbCommand command = new OleDbCommand("SELECT MAX (JobLinkID) FROM Jobs", connection);
        connection.Open();
        // Casting the scalar to int needs at least one non-null JobLinkID in Jobs. A table with
        // none returns DBNull, and the cast throws.
        nLinkID = (int)command.ExecuteScalar();
        nLinkID++;

        DataTable data = GetDataTable("SELECT * FROM Jobs");
        // Loads every job and filters in memory. The loop below runs once for each row whose JobID
        // matches, and each pass runs the same UPDATE.
        DataRow[] rowsJob = data.Select("JobID = '" + JobID + "'");
        foreach (DataRow rr in rowsJob)
        {
            command = new OleDbCommand(@"UPDATE Jobs
                                                         SET [JobLinkID] = @DbJobLinkID
                                                    WHERE JobID   = @DbJobID", connection);
            command.Parameters.Add("@DbJobLinkID", OleDbType.Integer).Value = nLinkID;
            command.Parameters.Add("@DbJobID", OleDbType.Integer).Value = JobID;

            OleDbDataAdapter adapter2 = new OleDbDataAdapter(command);
            // Fill is used only to run the UPDATE, so no rows are added to the DataSet. Because
            // the connection is already open, Fill leaves it open for the next pass.
            adapter2.Fill(dataset, "dataset");
        }
        connection.Close();
        return nLinkID;
    }

    //-------------------------------------
    public static void PaypalInvoicePaid(string StrInvoiceID, string StrAmountPaid, string StrWebhookID)
    {
        // Records a payment made against an external invoice ID. It updates the matching Jobs row,
        // then adds a Payments row, a PayApplied row and, for non-order jobs, an AuditTrail row.
        // Every error is written to the PayPal log and is never returned to the caller.
        TestConnection();
        DataSet dataset = new DataSet("dataset");
        OleDbConnection connection = new OleDbConnection(GetConnectionString());
        try
        {
            DataTable data = GetDataTable("SELECT * FROM Jobs");

            // Matches jobs on ExternalInvoiceID as text. The filter expression places the ID
            // inside single quotes.
            DataRow[] rowsJob = data.Select("ExternalInvoiceID = '" + StrInvoiceID+"'");
            if (rowsJob.Length == 0)
            {
                Files.WritePayPalLog("Invoice not found - payment not received, InvoiceID: " + StrInvoiceID);
                // Returns before any write, so an unknown invoice ID changes nothing in the
                // database.
                return;
            }

            string strCusNo = "0";
            string strJobNo = "0";
            string strNote = "0";
           
            // The date carries a leading space because it is also joined onto the note text. The
            // same string is passed as the Date parameter values below.
            string strPaidDate =  " " + DateTime.Now.ToString("MM/dd/yyyy");
            string strJobType = "0";
            int JobType = 0;
            DataTable tableAlerts = GetDataTable("SELECT * FROM CustomerAlerts");
            DataRow[] rowsAlerts;
            string[] O_arr;
            // Options are read from the AlertText of the AlertType 251 row in CustomerAlerts. If
            // several rows match, the last one read wins.
            rowsAlerts = tableAlerts.Select("AlertType = 251");
            string OText = "";
            foreach (DataRow rr in rowsAlerts)
            {
                OText = rr["AlertText"].ToString();
            }
            // The options are comma-separated values. Index 10 turns the payment note on, and
            // index 7 chooses where the note goes. A text with fewer than eleven entries makes the
            // index lookup throw, and the catch at the end logs it.
            O_arr = OText.Split(',');
            double newBalD = 0;
            double PaidD = 0;
            foreach (DataRow rr in rowsJob)
            {
                // double.Parse throws on text that is not a number. That ends the method in the
                // catch block before this row is updated.
                PaidD = double.Parse(StrAmountPaid);
                string strBalance = rr["Balance"].ToString();
                string strOldPaid = rr["Paid"].ToString();
                newBalD = double.Parse(strBalance) - double.Parse(StrAmountPaid);
                // Paid is stored as a negative number. Example: old Paid -50, payment 30, old
                // Balance 100 gives newPaidD = 50 + 30 = 80, stored as "-80", and a new Balance of
                // 70.
                double newPaidD = double.Parse(strOldPaid) * -1 + double.Parse(StrAmountPaid);
                strCusNo = rr["CusNo"].ToString();
                strJobNo = rr["JobNo"].ToString();
                strNote = rr["InvoiceNote"].ToString();

                strJobType = rr["JobType"].ToString();
                int.TryParse(strJobType, out JobType);

                OleDbCommand commandjob = new OleDbCommand(@"UPDATE Jobs
                                                         SET [Balance] = @DbBalance,
                                                             [Paid]    = @DbPaid,
                                                         [DatePaid]    = @DbPaidDate,
                                                         [InvoiceNote] = @DbInvoiceNote
                                                    WHERE ExternalInvoiceID = @DbExternalInvoiceID", connection);

                commandjob.Parameters.Add("@DbBalance", OleDbType.Currency).Value = newBalD;
                // A minus sign is put in front of the positive total, so the Paid column keeps its
                // negative form.
                commandjob.Parameters.Add("@DbPaid", OleDbType.Currency).Value = "-" + newPaidD;
                commandjob.Parameters.Add("@DbPaidDate", OleDbType.Date).Value = strPaidDate;
                // With option 10 set to "1", a line "Payment $amount PayPal date" is added to the
                // note. Option 7 set to "0" appends it at the end; any other value puts it first.
                if (O_arr[10] == "1")
                {
                    if (O_arr[7] == "0")
                    {
                        strNote = strNote + "\r\nPayment $" + StrAmountPaid + " PayPal" + strPaidDate;
                    }
                    else
                    {
                        strNote = "Payment $" + StrAmountPaid + " PayPal" + strPaidDate + "\r\n" + strNote;
                    }
                    commandjob.Parameters.Add("@DbInvoiceNote", OleDbType.VarChar).Value = strNote;
                }
                else
                {
                    commandjob.Parameters.Add("@DbInvoiceNote", OleDbType.VarChar).Value = strNote;
                }
                // The UPDATE filters on ExternalInvoiceID, not on the row, so every job that
                // shares this ID receives this row's figures on each pass.
                commandjob.Parameters.Add("@DbExternalInvoiceID", OleDbType.LongVarChar).Value = StrInvoiceID;

                OleDbDataAdapter adapter2 = new OleDbDataAdapter(commandjob);
                // The connection was never opened here, so Fill opens it for this one statement
                // and closes it again.
                adapter2.Fill(dataset, "dataset");
            }


            DataTable tablepay = GetDataTable("SELECT * FROM Payments");
            DataTable tablecus = GetDataTable("SELECT * FROM Customers");

            DataTable pptypes = GetDataTable("SELECT * FROM Paypal");
            // Needs at least one row in the Paypal table. Its PaymentType selects the PaidBy code
            // written to Payments.
            DataRow pp = pptypes.Rows[0];
            string strPayType = "";
            string strPayTypeDataSource = "";
            int nPayType = 0;
            strPayType = pp["PaymentType"].ToString();

            DataTable pt = GetDataTable("SELECT * FROM PaymentTypes");
            DataRow[] rowsPt = pt.Select("No = '" + strPayType + "'");

            foreach (DataRow rr in rowsPt)
            {
                strPayTypeDataSource = rr["No"].ToString();
            }
            // nPayType stays 0 when no PaymentTypes row has that No.
            int.TryParse(strPayTypeDataSource, out nPayType);

            int nPayNumber = 0;


            // The next PayNo is the largest PayNo in Payments plus one, found by reading the whole
            // table. Field<int> throws on a null PayNo.
            foreach (DataRow rr in tablepay.Rows)
            {

                int t = rr.Field<int>("PayNo");
                nPayNumber = Math.Max(t, nPayNumber);

            }
            nPayNumber++;

            // Placeholders are bound in the order the parameters are added, so that order must
            // match the column list exactly.
            OleDbCommand command2 = new OleDbCommand(@"INSERT INTO Payments ([PayNo], [Date], [Amount], [CusNo], [PayGroup], [PaidBy], [Reference], [Appliedto], [PostingNo])"
                               + "VALUES (@DbPayNo, @DbDate, @DbAmount, @DbCusNo, @DbPayGroup, @DbPaidBy, @DbReference, @DbAppliedto, @DbPostingNo)", connection);


            command2.Parameters.Add("@DbPayNo", OleDbType.Integer).Value = nPayNumber;
            command2.Parameters.Add("@DbDate", OleDbType.Date).Value = strPaidDate;
            command2.Parameters.Add("@DbAmount", OleDbType.Currency).Value = StrAmountPaid;
            command2.Parameters.Add("@DbCusNo", OleDbType.Integer).Value = strCusNo;

            // PayGroup is 1 when the last job row processed was an ORDER and 2 for every other
            // type.
            if (JobType == Constants.ORDER)//orders
                command2.Parameters.Add("@DbPayGroup", OleDbType.Integer).Value = 1;
            else
                command2.Parameters.Add("@DbPayGroup", OleDbType.Integer).Value = 2;
            
            command2.Parameters.Add("@DbPaidBy", OleDbType.Integer).Value = nPayType;
            command2.Parameters.AddWithValue("@DbReference", OleDbType.VarChar).Value = StrWebhookID;
            command2.Parameters.AddWithValue("@DbAppliedto", OleDbType.LongVarChar).Value = strJobNo;
            command2.Parameters.AddWithValue("@DbRPostingNo", OleDbType.Empty);

            OleDbDataAdapter adapter = new OleDbDataAdapter(command2);
            adapter.Fill(dataset, "dataset");

            // Links the new payment number to the job number and the amount paid.
            command2 = new OleDbCommand(@"INSERT INTO PayApplied ([PayNo],[JobNo], [Amount])"
                               + "VALUES (@DbPayNo, @DbJobNo, @DbAmount)", connection);


            command2.Parameters.Add("@DbPayNo", OleDbType.Integer).Value = nPayNumber;
            // int.Parse needs JobNo to hold an integer. A failure lands in the catch block after
            // the Payments row has already been added.
            command2.Parameters.Add("@DbJobNo", OleDbType.Integer).Value = int.Parse(strJobNo);
            command2.Parameters.Add("@DbAmount", OleDbType.Currency).Value = StrAmountPaid;

            adapter = new OleDbDataAdapter(command2);
            adapter.Fill(dataset, "dataset");

            
            // Only jobs that are not ORDER get an AuditTrail entry, numbered as the largest
            // TransNo plus one.
            if (JobType != Constants.ORDER)
            {
                DataTable tableTrans = GetDataTable("SELECT * FROM AuditTrail");
                int LastTransNo = 0;


                foreach (DataRow rr in tableTrans.Rows)
                {

                    int t = rr.Field<int>("TransNo");
                    LastTransNo = Math.Max(t, LastTransNo);

                }
                LastTransNo++;

                command2 = new OleDbCommand(@"INSERT INTO AuditTrail ([TransNo], [TransDate], [JobNo], [Paid], [Balance]) VALUES(@DbTransNo, @DbTransDate, @DbJobNo, @DbPaid, @DbBalance)", connection);
                command2.Parameters.Add("@DbTransNo", OleDbType.Integer).Value = LastTransNo;
                command2.Parameters.Add("@DbTransDate", OleDbType.Date).Value = strPaidDate;
                command2.Parameters.Add("@DbJobNo", OleDbType.BigInt).Value = int.Parse(strJobNo);
                // Paid and Balance in the audit row both record the payment as a negative amount.
                command2.Parameters.Add("@DbPaid", OleDbType.Currency).Value = "-" + PaidD;
                command2.Parameters.Add("@DbBalance", OleDbType.Currency).Value = "-" + PaidD;

                OleDbDataAdapter adapter2 = new OleDbDataAdapter(command2);
                adapter2.Fill(dataset, "dataset");
            }
        }

        catch (Exception theEx)
        {
            {
                // Any failure, from parsing to a rejected insert, is logged here. Statements that
                // ran before the failure stay in place, because each one runs on its own.
                Files.WritePayPalLog("EXCEPTION IN DATABASE: "+ theEx.Message);
            }
        }
    }

    //-------------------------------------
    public static string ElsaVexPayInvoicePaid(PaymentModel payment, PaymentModelSavedCard.Root saveCardPayment)
    {
        // Applies one gateway payment to one or more jobs listed in the payload, selected by
        // JobID. It returns "" on success or a time-stamped message that it also writes to the
        // _ElsaVexPayWebhookLog log.
        TestConnection();
        DataSet dataset = new DataSet("dataset");
        OleDbConnection connection = new OleDbConnection(GetConnectionString());
        string r = "";
        List<string> untouchedInvoices = new List<string>();
        decimal paymentAmount;
        List<InvoiceDetails> invoicesPaid = new List<InvoiceDetails>();
        string customerid;
        decimal surcharge = new decimal(0);
        long transid;
        string paymentType = "";
        // A null payment means the saved-card payload supplies the amounts, the invoice list, the
        // customer and the transaction ID. The two payloads store the approved total and the
        // transaction ID in different places.
        if (payment == null)
        {
            decimal.TryParse(saveCardPayment.surchargeDetails.surchargeAmount, out surcharge);
            // The recorded amount leaves out the surcharge. Example: approved total 103.00 with
            // surcharge "3.00" gives 100.00. A surcharge that cannot be parsed counts as 0.
            paymentAmount = saveCardPayment.amountDetails.approvedTotalAmount - surcharge;
            invoicesPaid = saveCardPayment.invoicesPaid;
            customerid = saveCardPayment.requestDetails.customerId;
            transid = saveCardPayment.transactionID;
            paymentAmount = decimal.Round(paymentAmount, 2);
        }
        else
        {
            decimal.TryParse(payment.surchargeDetails.surchargeAmount, out surcharge);
            paymentAmount = payment.gatewayResponse.amountDetails.approvedTotalAmount - surcharge;
            invoicesPaid = payment.invoicesPaid;
            customerid = payment.requestDetails.customerId;
            transid = payment.gatewayResponse.transactionID;
            paymentAmount = decimal.Round(paymentAmount, 2);
        }
            

        try
        {

            DataTable tableElsaVexPay = GetDataTable("SELECT * FROM ElsaVexPay");
            // Needs at least one row in the ElsaVexPay table. Its PaymentType selects the payment
            // type.
            DataRow pp = tableElsaVexPay.Rows[0];
            string strPayType = "";
            string strJobNos = "";
            int nPayType = 0;
            int nPayGroup = 2;
            strPayType = pp["PaymentType"].ToString();
            string payTypeName = "";
            DataTable pt = GetDataTable("SELECT * FROM PaymentTypes");
            DataRow[] rowsPt1 = pt.Select("No = " + strPayType );
            foreach (DataRow rr in rowsPt1)
            {
                // The payment type's name is used only in the note text added to each job.
                payTypeName = rr["Name"].ToString();
            }


            DataTable tableAlerts = GetDataTable("SELECT * FROM CustomerAlerts");
            DataRow[] rowsAlerts;
            rowsAlerts = tableAlerts.Select("AlertType = 251");
            string OText = "";
            foreach (DataRow rr in rowsAlerts)
            {
                OText = rr["AlertText"].ToString();
            }
            string[] optionArr = OText.Split(',');

            // First pass: every invoice is checked before anything is written. The first failure
            // returns at once and leaves all jobs unchanged.
            foreach (InvoiceDetails ic in invoicesPaid)
            {
                // ic.invoiceID is matched against JobID and must parse as an integer, or the job
                // counts as not found.
                DataTable data = GetOrderJobs("JobID", ic.invoiceID);
                if (data.Rows.Count == 0)
                {
                    untouchedInvoices.Add(ic.invoiceID.ToString());
                    r = DateTime.Now.ToString("MM/dd/yyyy h:mm tt") + "- Order in batch not found - payment not received, Job Id: " + ic.invoiceID.ToString() + " Amount: " + ic.paymentAmount; 
                    Files.WriteErrorLog(r, "_ElsaVexPayWebhookLog");
                    
                    return r;
                }
                // Rejects a payment larger than the job's current balance. A payment equal to the
                // balance is accepted and brings the balance to 0.
                if (ic.paymentAmount > (decimal)data.Rows[0]["Balance"])
                {
                    r = DateTime.Now.ToString("MM/dd/yyyy h:mm tt") + "- The amount paid from ElsaVex Pay was greater then the Job balance. JobID: " + ic.invoiceID.ToString() + " Amount: " + ic.paymentAmount;
                    Files.WriteErrorLog(r, "_ElsaVexPayWebhookLog");
                    return r;
                }
                // Only jobs of type HISTORY or ORDER can receive a payment.
                if (((byte)data.Rows[0]["JobType"] != Constants.HISTORY) && ((byte)data.Rows[0]["JobType"] != Constants.ORDER))
                {
                    r =  DateTime.Now.ToString("MM/dd/yyyy h:mm tt") + "- Amount paid from ElsaVex Pay did not target an Order. No amount applied";
                    Files.WriteErrorLog(r, "_ElsaVexPayWebhookLog");
                    return r;
                }
                // Collects the invoice numbers separated by spaces, for example "101 102 ". This
                // becomes the Appliedto text when the batch holds more than one invoice.
                strJobNos = strJobNos + ic.invoiceNumber + " ";
            }

            foreach (InvoiceDetails ic in invoicesPaid)
            {
                // Second pass: the job is read again, so the balances used here are the ones
                // currently in the database.
                DataTable data = GetOrderJobs("JobID", ic.invoiceID);

                decimal paidOld = (decimal)data.Rows[0]["Paid"];
                    // Same sign rule as the other payment methods. Example: Paid -40 and payment
                    // 25 give 65, stored as "-65"; Balance 90 becomes 65.
                    decimal paid = paidOld * new decimal(-1) + ic.paymentAmount;
                    decimal oldBalance = Convert.ToDecimal(data.Rows[0]["Balance"]);
                    decimal balance = oldBalance - ic.paymentAmount;




                    string strNote = data.Rows[0]["InvoiceNote"].ToString();
                    // A customer ID of "31" or "0" from the gateway is replaced with the job's own
                    // CusNo. Once it has been replaced, later invoices in the batch keep that
                    // value.
                    if (customerid == "31" || customerid == "0")
                    {
                        customerid = data.Rows[0]["CusNo"].ToString();
                    }
                    // For a batch, PayGroup stays at its default of 2. Only a single invoice can
                    // set it to 1, and only when that job is an ORDER.
                    if (invoicesPaid.Count == 1)
                    {
                        if ((byte)data.Rows[0]["JobType"] == Constants.ORDER)
                        {
                            nPayGroup = 1;
                        }
                        else
                        {
                            nPayGroup = 2;
                        }
                    }
                    if (optionArr[10] == "1")
                    {
                        // The amount is formatted with two decimals, for example 12.5 becomes
                        // "12.50". The note is then placed according to options 10 and 7, as in
                        // the other payment methods.
                        var sAmount = ic.paymentAmount.ToString("0.00");
                        if (optionArr[7] == "0")
                        {
                            strNote = strNote + "\r\nPayment $" + sAmount + " " + payTypeName+ " " + DateTime.Now.ToString("MM/dd/yyyy");
                        }
                        else
                        {
                            strNote = "Payment $" + sAmount + " " + payTypeName + " " + DateTime.Now.ToString("MM/dd/yyyy") + "\r\n" + strNote;
                        }

                    }

                    OleDbCommand commandjob = new OleDbCommand(@"UPDATE Jobs
                                                         SET [Balance] = @DbBalance,
                                                             [Paid]    = @DbPaid,
                                                         [DatePaid]    = @DbPaidDate,
                                                         [InvoiceNote] = @DbInvoiceNote
                                                    WHERE JobID = @DbJobId", connection);

                    commandjob.Parameters.Add("@DbBalance", OleDbType.Currency).Value = balance;
                    commandjob.Parameters.Add("@DbPaid", OleDbType.Currency).Value = "-" + paid;

                    commandjob.Parameters.Add("@DbPaidDate", OleDbType.Date).Value = DateTime.Now.ToString("MM/dd/yyyy");
                    commandjob.Parameters.Add("@DbInvoiceNote", OleDbType.VarChar).Value = strNote;
                    // The UPDATE selects the job by JobID, the same key used for the lookup.
                    commandjob.Parameters.Add("@DbJobId", OleDbType.LongVarChar).Value = ic.invoiceID;


                    OleDbDataAdapter adapter2 = new OleDbDataAdapter(commandjob);
                    adapter2.Fill(dataset, "dataset");

                
                    // Non-ORDER jobs get an AuditTrail row whose JobType is HISTORY and whose
                    // PropID is 0. Paid and Balance both hold the negative amount paid on this
                    // invoice.
                    if ((byte)data.Rows[0]["JobType"] != Constants.ORDER)
                    {
                        DataTable tableTrans = GetDataTable("SELECT * FROM AuditTrail");
                        int LastTransNo = 0;

                        foreach (DataRow tr in tableTrans.Rows)
                        {

                            int t = tr.Field<int>("TransNo");
                            LastTransNo = Math.Max(t, LastTransNo);

                        }
                        LastTransNo++;

                        OleDbCommand commandTrans = new OleDbCommand(@"INSERT INTO AuditTrail ([TransNo], [TransDate], [JobNo], [Paid], [Balance], [JobType], [PropID]) VALUES(@DbTransNo, @DbTransDate, @DbJobNo, @DbPaid, @DbBalance, @DbJobTypes, @DbPropID)", connection);

                        commandTrans.Parameters.Add("@DbTransNo", OleDbType.Integer).Value = LastTransNo;
                        commandTrans.Parameters.Add("@DbTransDate", OleDbType.Date).Value = DateTime.Now.ToString("MM/dd/yyyy");
                        // int.Parse needs invoiceNumber to be an integer, or the catch block ends
                        // the method after this job has already been updated.
                        commandTrans.Parameters.Add("@DbJobNo", OleDbType.BigInt).Value = int.Parse(ic.invoiceNumber);
                        commandTrans.Parameters.Add("@DbPaid", OleDbType.Currency).Value = "-" + ic.paymentAmount;
                        commandTrans.Parameters.Add("@DbBalance", OleDbType.Currency).Value = "-" + ic.paymentAmount;
                        commandTrans.Parameters.Add("@DbJobType", OleDbType.Integer).Value = Constants.HISTORY;
                        commandTrans.Parameters.Add("@DbPropID", OleDbType.Integer).Value = 0;
                        OleDbDataAdapter adapter4 = new OleDbDataAdapter(commandTrans);
                        adapter4.Fill(dataset, "dataset");
                    }
            }

            DataTable tablepay = GetDataTable("SELECT * FROM Payments");
            DataTable tablecus = GetDataTable("SELECT * FROM Customers");
            DataTable pt1 = GetDataTable("SELECT * FROM PaymentTypes");
            DataRow[] rowsPt = pt1.Select("No = '" + strPayType + "'");

            // Needs a PaymentTypes row whose No matches the configured type. The No column is read
            // as a byte.
            nPayType = (byte)rowsPt[0]["No"];
 
            int nPayNumber = 0;


            foreach (DataRow rr in tablepay.Rows)
            {

                int t = rr.Field<int>("PayNo");
                nPayNumber = Math.Max(t, nPayNumber);

            }

            int i = 1;
            bool success = false;
            string appliedTo = "";
            // A single invoice records its own number in Appliedto; a batch records the
            // space-separated list.
            if (invoicesPaid.Count > 1)
                appliedTo = strJobNos;
            else
                appliedTo = invoicesPaid[0].invoiceNumber;
            do
            {
                // Each attempt moves the number further: i = 1..4 adds 1, 2, 3 and 4. From a
                // maximum of 500, the tries are 501, 503, 506 and 510, at most four in all.
                nPayNumber = nPayNumber + i;
                success = AddPayment(nPayNumber, DateTime.Now.ToString("MM/dd/yyyy"), paymentAmount.ToString(), customerid, nPayGroup, nPayType, transid.ToString(), appliedTo, surcharge.ToString());
                i++;
            } while (i < 5 && !success);
            // The job balances were updated in the pass above, so this failure leaves them changed
            // while no payment row exists.
            if (!success)
            {
                r = DateTime.Now.ToString("MM/dd/yyyy h:mm tt") + "- Payment could not be added - payment not applied, Transaction ID: " + transid;
                Files.WriteErrorLog(r, "_ElsaVexPayWebhookLog");
                return r;
            }

            // Every invoice gets a PayApplied row that points to the PayNo whose insert succeeded,
            // with that invoice's share of the payment.
            foreach (InvoiceDetails ic in invoicesPaid)
            {
                OleDbCommand command2 = new OleDbCommand(@"INSERT INTO PayApplied ([PayNo],[JobNo], [Amount])"
                               + "VALUES (@DbPayNo, @DbJobNo, @DbAmount)", connection);


                command2.Parameters.Add("@DbPayNo", OleDbType.Integer).Value = nPayNumber;
                command2.Parameters.Add("@DbJobNo", OleDbType.VarChar).Value = ic.invoiceNumber;
                command2.Parameters.Add("@DbAmount", OleDbType.Currency).Value = ic.paymentAmount;

                OleDbDataAdapter adapter = new OleDbDataAdapter(command2);
                adapter.Fill(dataset, "dataset");
            }
        }

        catch (Exception theEx)
        {
            // Any exception is logged and returned as the result, and the caller receives it as a
            // non-empty string.
            r = DateTime.Now.ToString("MM/dd/yyyy h:mm tt") +"EXCEPTION IN DATABASE: "+ theEx.Message;
            Files.WriteErrorLog(r, "_ElsaVexPayWebhookLog");
            return r;
        }
        // An empty string tells the caller the payment was applied.
        return "";

    }

    //-------------------------------------
    public static string ElsaVexPayInvoicePaid(string StrInvoiceID, string StrAmountPaid, string StrTransactionID, string customerno, string StrSurcharge = "0.00")
    {
        // Applies one payment to the job found by JobNo. It returns "" on success or a logged,
        // time-stamped message. The customer number and the surcharge come from the caller.
        TestConnection();
        DataSet dataset = new DataSet("dataset");
        OleDbConnection connection = new OleDbConnection(GetConnectionString());
        string r ="";
        try
        {


            DataTable tableElsaVexPay = GetDataTable("SELECT * FROM ElsaVexPay");
            DataRow pp = tableElsaVexPay.Rows[0];
            string strPayType = "";
            string strPayTypeDataSource = "";
            int nPayType = 0;
            strPayType = pp["PaymentType"].ToString();
            string payTypeName = "";
            DataTable pt = GetDataTable("SELECT * FROM PaymentTypes");
            // Here the PaymentType value is placed into the filter without quotes, so it must be
            // numeric for Select to work.
            DataRow[] rowsPt1 = pt.Select("No = " + strPayType);
            foreach (DataRow rr in rowsPt1)
            {
                payTypeName = rr["Name"].ToString();
            }
            // Up to two rows can come back: one JobType 3 and one JobType 0 with the same JobNo.
            // Each one is processed by the loop below.
            DataTable data = GetOrderJobs("JobNo", StrInvoiceID);

            if (data.Rows.Count == 0)
            {
                r = DateTime.Now.ToString("MM/dd/yyyy h:mm tt") + "- Order not found - payment not received, Order No: " + StrInvoiceID;
                Files.WriteErrorLog(r, "_ElsaVexPayWebhookLog");
                return r;
            }
            string strCusNo = "0";
            string strJobNo = "0";
            string strNote = "0";
            string strPaidDate = " " + DateTime.Now.ToString("MM/dd/yyyy");
            string strJobType = "0";
            int JobType = 0;
            DataTable tableAlerts = GetDataTable("SELECT * FROM CustomerAlerts");
            DataRow[] rowsAlerts;
            rowsAlerts = tableAlerts.Select("AlertType = 251");
            string OText = "";
            foreach (DataRow rr in rowsAlerts)
            {
                OText = rr["AlertText"].ToString();
            }
            string[] O_arr = OText.Split(',');
            decimal newBal = new decimal(0);
            decimal Paid = new decimal(0);

            // The checks below run inside the loop for each row, so a later row can still return
            // after an earlier row has been updated.
            foreach (DataRow rr in data.Rows)
            {
                // An amount that cannot be parsed leaves Paid at 0, but decimal.Parse a few lines
                // down still throws on it, and the catch block reports the error.
                decimal.TryParse(StrAmountPaid, out Paid);
                
                string strBalance = rr["Balance"].ToString();
                string strOldPaid = rr["Paid"].ToString();
                // Rejects a job with no balance left, and a payment above the balance. Example:
                // Balance 80.00 with a payment of 80.00 passes, and 80.01 is rejected.
                if ((decimal.Parse(strBalance) == new decimal(0)) || Paid > decimal.Parse(strBalance))
                {
                    r = DateTime.Now.ToString("MM/dd/yyyy h:mm tt") + "- The amount paid from ElsaVex Pay was greater then the Job balance.";
                    Files.WriteErrorLog(r, "_ElsaVexPayWebhookLog");
                    return r;
                }
                newBal = decimal.Parse(strBalance) - decimal.Parse(StrAmountPaid);
                decimal newPaid = decimal.Parse(strOldPaid) * new decimal(-1) + decimal.Parse(StrAmountPaid);
                // The gateway values "31" and "0" mean the job's own customer is used. Any other
                // value is written to the payment as given.
                if (customerno == "31" || customerno == "0")
                {
                    strCusNo = rr["CusNo"].ToString();
                }
                else
                {
                    strCusNo = customerno;
                }
                strJobNo = rr["JobNo"].ToString();
                strNote = rr["InvoiceNote"].ToString();

                // A job whose CusNo is empty or 0 stops the payment, since the Payments row needs
                // a customer.
                if (strCusNo == null || strCusNo == "" || strCusNo == "0")
                {
                    r = DateTime.Now.ToString("MM/dd/yyyy h:mm tt") + "- Customer ID is blank or 0";
                    Files.WriteErrorLog(r, "_ElsaVexPayWebhookLog");
                    return r;
                }

                strJobType = rr["JobType"].ToString();
                int.TryParse(strJobType, out JobType);

                if ((JobType != Constants.HISTORY) && (JobType != Constants.ORDER))
                {
                    r = DateTime.Now.ToString("MM/dd/yyyy h:mm tt") + "- Amount paid from ElsaVex Pay did not target an Order. No amount applied";
                    Files.WriteErrorLog(r, "_ElsaVexPayWebhookLog");
                    return r;
                }
                // Filters on both JobNo and the row's own JobType, so only this row of the pair is
                // updated.
                OleDbCommand commandjob = new OleDbCommand(@"UPDATE Jobs
                                                         SET [Balance] = @DbBalance,
                                                             [Paid]    = @DbPaid,
                                                         [DatePaid]    = @DbPaidDate,
                                                         [InvoiceNote] = @DbInvoiceNote
                                                    WHERE JobNo = @DbJobNo AND JobType = @DbJobType", connection);
                
                commandjob.Parameters.Add("@DbBalance", OleDbType.Currency).Value = newBal;
                commandjob.Parameters.Add("@DbPaid", OleDbType.Currency).Value = "-" + newPaid;
                
                commandjob.Parameters.Add("@DbPaidDate", OleDbType.Date).Value = strPaidDate;

                if (O_arr[10] == "1")
                {
                    if (O_arr[7] == "0")
                    {
                        decimal.TryParse(StrAmountPaid, out Paid);
                        // decimal.Round keeps the existing scale and rounds half to even. For
                        // example, 12.345 becomes 12.34, and 12.5 stays "12.5" in the note.
                        Paid = decimal.Round(Paid, 2);
                        strNote = strNote + "\r\nPayment $" + Paid.ToString() + " " + payTypeName +" "+ strPaidDate;
                    }
                    else
                    {
                        decimal.TryParse(StrAmountPaid, out Paid);
                        Paid = decimal.Round(Paid, 2);
                        strNote = "Payment $" + Paid.ToString() + " " + payTypeName +" "+ strPaidDate  + "\r\n" + strNote;
                    }
                    
                    commandjob.Parameters.Add("@DbInvoiceNote", OleDbType.VarChar).Value = strNote;
                }
                else
                {
                    commandjob.Parameters.Add("@DbInvoiceNote", OleDbType.VarChar).Value = strNote;
                }
                commandjob.Parameters.Add("@DbJobNo", OleDbType.LongVarChar).Value = StrInvoiceID;
                commandjob.Parameters.Add("@DbJobType", OleDbType.Integer).Value = JobType;

                OleDbDataAdapter adapter2 = new OleDbDataAdapter(commandjob);
                adapter2.Fill(dataset, "dataset");
            }


            DataTable tablepay = GetDataTable("SELECT * FROM Payments");
            DataTable tablecus = GetDataTable("SELECT * FROM Customers");


            DataTable pt1 = GetDataTable("SELECT * FROM PaymentTypes");
            DataRow[] rowsPt = pt1.Select("No = '" + strPayType + "'");
            // strPayTypeDataSource keeps the No of the last matching row, and nPayType stays 0
            // when none matches.
            foreach (DataRow rr in rowsPt)
            {
                strPayTypeDataSource = rr["No"].ToString();
            }
            int.TryParse(strPayTypeDataSource, out nPayType);            


            int nPayNumber = 0;

            foreach (DataRow rr in tablepay.Rows)
            {
                int t = rr.Field<int>("PayNo");
                nPayNumber = Math.Max(t, nPayNumber);
            }

            int i = 1;
            bool success = false;
            int pgroup = 0;
            // PayGroup follows the JobType of the last row processed: 1 for ORDER, 2 otherwise.
            if (JobType == Constants.ORDER)
            {
                pgroup = 1;
            }
            else
            {
                pgroup = 2;
            }
            do
            {                  
                // The assignment inside the argument list advances nPayNumber before each try,
                // giving max+1, +3, +6 and +10 over four tries. The value that succeeded is the
                // one PayApplied uses below.
                success = AddPayment(nPayNumber = nPayNumber + i, strPaidDate, StrAmountPaid, strCusNo, pgroup, nPayType, StrTransactionID, strJobNo, StrSurcharge);
                i++;
            } while (i < 5 && !success);
            if (!success)
            {
                r = DateTime.Now.ToString("MM/dd/yyyy h:mm tt") + "- Payment could not be added - payment not applied, Transaction ID: " + StrTransactionID;
                Files.WriteErrorLog(r, "_ElsaVexPayWebhookLog");
                return r;
            }

            {
                OleDbCommand command2 = new OleDbCommand(@"INSERT INTO PayApplied ([PayNo],[JobNo], [Amount])"
                               + "VALUES (@DbPayNo, @DbJobNo, @DbAmount)", connection);

            
                command2.Parameters.Add("@DbPayNo", OleDbType.Integer).Value = nPayNumber;
                // int.Parse needs the job number to be an integer.
                command2.Parameters.Add("@DbJobNo", OleDbType.Integer).Value = int.Parse(strJobNo);
                command2.Parameters.Add("@DbAmount", OleDbType.Currency).Value = StrAmountPaid;

                OleDbDataAdapter adapter = new OleDbDataAdapter(command2);
                adapter.Fill(dataset, "dataset");
            }


            if (JobType != Constants.ORDER)
            {
                DataTable tableTrans = GetDataTable("SELECT * FROM AuditTrail");
                int LastTransNo = 0;


                foreach (DataRow rr in tableTrans.Rows)
                {

                    int t = rr.Field<int>("TransNo");
                    LastTransNo = Math.Max(t, LastTransNo);

                }
                LastTransNo++;

                OleDbCommand command2 = new OleDbCommand(@"INSERT INTO AuditTrail ([TransNo], [TransDate], [JobNo], [Paid], [Balance], [JobType], [PropID]) VALUES(@DbTransNo, @DbTransDate, @DbJobNo, @DbPaid, @DbBalance, @DbJobTypes, @DbPropID)", connection);
                command2.Parameters.Add("@DbTransNo", OleDbType.Integer).Value = LastTransNo;
                command2.Parameters.Add("@DbTransDate", OleDbType.Date).Value = strPaidDate;
                command2.Parameters.Add("@DbJobNo", OleDbType.BigInt).Value = int.Parse(strJobNo);
                // Paid holds the amount parsed in the row loop, rounded to two places only when
                // the note option ran. Both audit columns record it as a negative.
                command2.Parameters.Add("@DbPaid", OleDbType.Currency).Value = "-" + Paid;
                command2.Parameters.Add("@DbBalance", OleDbType.Currency).Value = "-" + Paid;
                command2.Parameters.Add("@DbJobType", OleDbType.Integer).Value = Constants.HISTORY;
                command2.Parameters.Add("@DbPropID", OleDbType.Integer).Value = 0;
                OleDbDataAdapter adapter2 = new OleDbDataAdapter(command2);
                adapter2.Fill(dataset, "dataset");
            }
        }

        catch (Exception theEx)
        {
            // Any exception is logged and returned as the method's result.
            r = DateTime.Now.ToString("MM/dd/yyyy h:mm tt") + "EXCEPTION IN DATABASE: " + theEx.Message;
            Files.WriteErrorLog(r, "_ElsaVexPayWebhookLog");
            return r;
        }
        return "";

    }

    //-------------------------------------
    public static string ElsaVexPayInvoicePaidOld(string StrInvoiceID, string StrAmountPaid, string StrTransactionID)
    {
        // Applies a payment to an order found by JobNo. It first refuses a transaction ID already
        // recorded in Payments, then writes Payments rows without a surcharge through
        // AddPaymentOld.
        TestConnection();
        DataSet dataset = new DataSet("dataset");
        OleDbConnection connection = new OleDbConnection(GetConnectionString());
        string r = "";
        try
        {


            DataTable tableElsaVexPay = GetDataTable("SELECT * FROM ElsaVexPay");
            DataRow pp = tableElsaVexPay.Rows[0];
            string strPayType = "";
            string strPayTypeDataSource = "";
            int nPayType = 0;
            strPayType = pp["PaymentType"].ToString();
            DataTable data = GetOrderJobs("JobNo", StrInvoiceID);
            // The filter repeats the one GetOrderJobs used. StrInvoiceID is placed into the
            // expression unquoted, so it must be numeric.
            DataRow[] rowsJob = data.Select("JobNo = " + StrInvoiceID + " AND JobType = 3 OR JobNo = " + StrInvoiceID + " AND JobType = 0");

            if (rowsJob.Length == 0)
            {
                r = DateTime.Now.ToString("MM/dd/yyyy h:mm tt") + "- Order not found - payment not received, Order No: " + StrInvoiceID;
                Files.WriteErrorLog(r, "_ElsaVexPayWebhookLog");
                return r;
            }
            DataTable tableRef = new DataTable("dataset");
            // A Payments row whose Reference equals the transaction ID means this webhook was
            // already handled. A null ID is sent as DBNull.
            using (OleDbCommand cmd = new OleDbCommand("SELECT * FROM Payments WHERE Reference = ?", connection))
            {
                cmd.Parameters.AddWithValue("@Reference", (object)StrTransactionID ?? DBNull.Value);
                using (OleDbDataAdapter adapter = new OleDbDataAdapter(cmd))
                {
                    adapter.Fill(tableRef);
                }
            }
            // Returns before any write, so a repeated delivery of the same transaction changes
            // nothing.
            if (tableRef.Rows.Count > 0)
            {
                r = DateTime.Now.ToString("MM/dd/yyyy h:mm tt") + "- Transaction already received - payment not applied again, Transaction ID: " + StrTransactionID;
                Files.WriteErrorLog(r, "_ElsaVexPayWebhookLog");
                return r;
            }
            string strCusNo = "0";
            string strJobNo = "0";
            string strNote = "0";
            string strPaidDate = " " + DateTime.Now.ToString("MM/dd/yyyy");
            string strJobType = "0";
            int JobType = 0;
            DataTable tableAlerts = GetDataTable("SELECT * FROM CustomerAlerts");
            DataRow[] rowsAlerts;
            rowsAlerts = tableAlerts.Select("AlertType = 251");
            string OText = "";
            foreach (DataRow rr in rowsAlerts)
            {
                OText = rr["AlertText"].ToString();
            }
            string[] O_arr = OText.Split(',');
            decimal newBal = new decimal(0);
            decimal Paid = new decimal(0);

            foreach (DataRow rr in rowsJob)
            {
                decimal.TryParse(StrAmountPaid, out Paid);
                string strBalance = rr["Balance"].ToString();
                string strOldPaid = rr["Paid"].ToString();
                // Same rule as the other overload: a zero balance, or a payment above the balance,
                // stops the method.
                if ((decimal.Parse(strBalance) == new decimal(0)) || Paid > decimal.Parse(strBalance))
                {
                    r = DateTime.Now.ToString("MM/dd/yyyy h:mm tt") + "- The amount paid from ElsaVex Pay was greater then the Job balance.";
                    Files.WriteErrorLog(r, "_ElsaVexPayWebhookLog");
                    return r;
                }
                newBal = decimal.Parse(strBalance) - decimal.Parse(StrAmountPaid);
                decimal newPaid = decimal.Parse(strOldPaid) * new decimal(-1) + decimal.Parse(StrAmountPaid);
                strCusNo = rr["CusNo"].ToString();
                strJobNo = rr["JobNo"].ToString();
                strNote = rr["InvoiceNote"].ToString();

                strJobType = rr["JobType"].ToString();
                int.TryParse(strJobType, out JobType);

                if ((JobType != Constants.HISTORY) && (JobType != Constants.ORDER))
                {
                    r = DateTime.Now.ToString("MM/dd/yyyy h:mm tt") + "- Amount paid from ElsaVex Pay did not target an Order. No amount applied";
                    Files.WriteErrorLog(r, "_ElsaVexPayWebhookLog");
                    return r;
                }
                OleDbCommand commandjob = new OleDbCommand(@"UPDATE Jobs
                                                         SET [Balance] = @DbBalance,
                                                             [Paid]    = @DbPaid,
                                                         [DatePaid]    = @DbPaidDate,
                                                         [InvoiceNote] = @DbInvoiceNote
                                                    WHERE JobNo = @DbJobNo AND JobType = @DbJobType", connection);
                
                commandjob.Parameters.Add("@DbBalance", OleDbType.Currency).Value = newBal;
                commandjob.Parameters.Add("@DbPaid", OleDbType.Currency).Value = "-" + newPaid;
                
                commandjob.Parameters.Add("@DbPaidDate", OleDbType.Date).Value = strPaidDate;

                if (O_arr[10] == "1")
                {
                    if (O_arr[7] == "0")
                    {
                        decimal.TryParse(StrAmountPaid, out Paid);
                        Paid = decimal.Round(Paid, 2);
                        strNote = strNote + "\r\nPayment $" + Paid.ToString() + " ElsaVex Pay" +" "+ strPaidDate;
                    }
                    else
                    {
                        decimal.TryParse(StrAmountPaid, out Paid);
                        Paid = decimal.Round(Paid, 2);
                        // The note label here is fixed text rather than the payment type's name.
                        // The space before the date comes from strPaidDate.
                        strNote = "Payment $" + Paid.ToString() + " ElsaVex Pay"  + strPaidDate  + "\r\n" + strNote;
                    }
                    
                    commandjob.Parameters.Add("@DbInvoiceNote", OleDbType.VarChar).Value = strNote;
                }
                else
                {
                    commandjob.Parameters.Add("@DbInvoiceNote", OleDbType.VarChar).Value = strNote;
                }
                commandjob.Parameters.Add("@DbJobNo", OleDbType.LongVarChar).Value = StrInvoiceID;
                commandjob.Parameters.Add("@DbJobType", OleDbType.Integer).Value = JobType;

                OleDbDataAdapter adapter2 = new OleDbDataAdapter(commandjob);
                adapter2.Fill(dataset, "dataset");
            }


            DataTable tablepay = GetDataTable("SELECT * FROM Payments");
            DataTable tablecus = GetDataTable("SELECT * FROM Customers");



            DataTable pt = GetDataTable("SELECT * FROM PaymentTypes");
            DataRow[] rowsPt = pt.Select("No = '" + strPayType + "'");

            foreach (DataRow rr in rowsPt)
            {
                strPayTypeDataSource = rr["No"].ToString();
            }
            int.TryParse(strPayTypeDataSource, out nPayType);


            int nPayNumber = 0;


            foreach (DataRow rr in tablepay.Rows)
            {

                int t = rr.Field<int>("PayNo");
                nPayNumber = Math.Max(t, nPayNumber);

            }
            int i = 1;
            bool success = false;

            int pgroup = 0;
            if (JobType == Constants.ORDER)
            {
                pgroup = 1;
            }
            else
            {
                pgroup = 2;
            }
            do
            {
               
                // Same retry sequence as the other overloads, but AddPaymentOld writes no
                // Surcharge column.
                success = AddPaymentOld(nPayNumber = nPayNumber + i, strPaidDate, StrAmountPaid, strCusNo, pgroup, nPayType, StrTransactionID, strJobNo);
                i++;
            } while (i < 5 && !success);
            if (!success)
            {
                r = DateTime.Now.ToString("MM/dd/yyyy h:mm tt") + "- Payment could not be added - payment not applied, Transaction ID: " + StrTransactionID;
                Files.WriteErrorLog(r, "_ElsaVexPayWebhookLog");
                return r;
            }

            {
                OleDbCommand command2 = new OleDbCommand(@"INSERT INTO PayApplied ([PayNo],[JobNo], [Amount])"
                               + "VALUES (@DbPayNo, @DbJobNo, @DbAmount)", connection);


                command2.Parameters.Add("@DbPayNo", OleDbType.Integer).Value = nPayNumber;
                command2.Parameters.Add("@DbJobNo", OleDbType.Integer).Value = int.Parse(strJobNo);
                command2.Parameters.Add("@DbAmount", OleDbType.Currency).Value = StrAmountPaid;

                OleDbDataAdapter adapter = new OleDbDataAdapter(command2);
                adapter.Fill(dataset, "dataset");
            }


            if (JobType != Constants.ORDER)
            {
                DataTable tableTrans = GetDataTable("SELECT * FROM AuditTrail");
                int LastTransNo = 0;


                foreach (DataRow rr in tableTrans.Rows)
                {

                    int t = rr.Field<int>("TransNo");
                    LastTransNo = Math.Max(t, LastTransNo);

                }
                LastTransNo++;

                OleDbCommand command2 = new OleDbCommand(@"INSERT INTO AuditTrail ([TransNo], [TransDate], [JobNo], [Paid], [Balance], [JobType], [PropID]) VALUES(@DbTransNo, @DbTransDate, @DbJobNo, @DbPaid, @DbBalance, @DbJobTypes, @DbPropID)", connection);
                command2.Parameters.Add("@DbTransNo", OleDbType.Integer).Value = LastTransNo;
                command2.Parameters.Add("@DbTransDate", OleDbType.Date).Value = strPaidDate;
                command2.Parameters.Add("@DbJobNo", OleDbType.BigInt).Value = int.Parse(strJobNo);
                command2.Parameters.Add("@DbPaid", OleDbType.Currency).Value = "-" + Paid;
                command2.Parameters.Add("@DbBalance", OleDbType.Currency).Value = "-" + Paid;
                command2.Parameters.Add("@DbJobType", OleDbType.Integer).Value = Constants.HISTORY;
                command2.Parameters.Add("@DbPropID", OleDbType.Integer).Value = 0;
                OleDbDataAdapter adapter2 = new OleDbDataAdapter(command2);
                adapter2.Fill(dataset, "dataset");
            }
        }

        catch (Exception theEx)
        {
            r = DateTime.Now.ToString("MM/dd/yyyy h:mm tt") + "EXCEPTION IN DATABASE: " + theEx.Message;
            Files.WriteErrorLog(r, "_ElsaVexPayWebhookLog");
            return r;
        }
        return "";

    }

    //-------------------------------------
    public static int AddNew(DataTable table, string sTableName, string sPrimary, int nRow)
    {
        // Returns the identity of the new row, or 0 when nRow is out of range, the table has no
        // columns or the insert fails.
        string insertString = GetInsertString(table, sTableName, sPrimary, nRow);
        return ExecuteInsert(insertString);
    }

    //----------------------
    public static int ExecuteInsert(string sSQL)
    {
        // Runs any statement. For an INSERT it returns the new identity; for an INSERT into
        // Customers it returns the affected row count; otherwise, or when an error occurs, it
        // returns 0.
        OleDbConnection connection = new OleDbConnection(GetConnectionString());
        OleDbCommand command = new OleDbCommand(sSQL, connection);
        int nResult = 0;
        try
        {
            connection.Open();
            int i = command.ExecuteNonQuery();
            // Nothing is read back when the statement affected no rows, so the result stays 0.
            if (i > 0)
            {
                // Inserts into Customers return the row count, so AddCustomer gets 1 and never an
                // identity value.
                if (sSQL.Contains("INSERT INTO Customers"))
                {
                    connection.Close();
                    return i;
                }
                if (sSQL.Contains("INSERT INTO"))
                {
                    // @@Identity reports the last identity generated on this connection, so it
                    // must run on the same open connection straight after the insert.
                    command.CommandText = "SELECT @@Identity";
                    nResult = (int)command.ExecuteScalar();
                }
            }
        }
        catch (Exception ex)
        {
            // Errors, including an empty SQL string from GetInsertString, are only written to the
            // console. The caller receives 0.
            Console.WriteLine(ex.Message);
        }
        connection.Close();
        
        return nResult;
    }

    //-------------------------------------
    private static bool AddPayment(int LastPayNo, string TodaysDate, string StrAmountPaid, string CusNo, int PayGroup, int PaymentTypeNo, string StrTransactionID, string JobNo, string StrSurcharge)
    {
        // Inserts one Payments row with the given PayNo. It returns true on success and false on
        // any exception, which drives the callers' retry with a higher PayNo.
        decimal amount = new decimal(0);
        decimal.TryParse(StrAmountPaid, out amount);
        // The amount is rounded to two places, half to even. For example, "12.345" is stored as
        // 12.34, and text that cannot be parsed is stored as 0.
        amount = decimal.Round(amount, 2);
        try
        {
            DataSet dataset = new DataSet("dataset");
            OleDbConnection connection = new OleDbConnection(GetConnectionString());
            // Twelve placeholders are bound by position, so the Add calls below must stay in the
            // same order as this column list.
            OleDbCommand command2 = new OleDbCommand(@"INSERT INTO Payments ([PayNo], [Date], [Amount], [CusNo], [PayGroup], [PaidBy], [Reference], [Appliedto], [PostingNo], [PaymentSource], [Surcharge], [ProcessedBy])"
                               + "VALUES (@DbPayNo, @DbDate, @DbAmount, @DbCusNo, @DbPayGroup, @DbPaidBy, @DbReference, @DbAppliedto, @DbPostingNo, @DbPaymentSource, @DbSurcharge, @DbProcessedBy)", connection);


            command2.Parameters.Add("@DbPayNo", OleDbType.Integer).Value = LastPayNo;
            command2.Parameters.Add("@DbDate", OleDbType.Date).Value = TodaysDate;
            command2.Parameters.Add("@DbAmount", OleDbType.Currency).Value = amount;
            command2.Parameters.Add("@DbCusNo", OleDbType.Integer).Value = CusNo;
            command2.Parameters.Add("@DbPayGroup", OleDbType.Integer).Value = PayGroup;
            command2.Parameters.Add("@DbPaidBy", OleDbType.Integer).Value = PaymentTypeNo;
            command2.Parameters.AddWithValue("@DbReference", OleDbType.VarChar).Value = StrTransactionID;
            command2.Parameters.AddWithValue("@DbAppliedto", OleDbType.LongVarChar).Value = JobNo;
            command2.Parameters.AddWithValue("@DbRPostingNo", OleDbType.Empty);
            // Every row written here gets PaymentSource 2 and ProcessedBy 0.
            command2.Parameters.Add("@DbPaymentSource", OleDbType.Integer).Value = 2;
            command2.Parameters.Add("@DbSurcharge", OleDbType.Currency).Value = StrSurcharge;
            command2.Parameters.Add("@DbProcessedBy", OleDbType.Integer).Value = 0;

            OleDbDataAdapter adapter = new OleDbDataAdapter(command2);
            adapter.Fill(dataset, "dataset");
            return true;
        }
        catch (Exception theEx)
        {
            // The failed PayNo is written to the _CardConnectWebhookLog log, not to the log the
            // callers use.
            Files.WriteErrorLog(DateTime.Now.ToString("MM/dd/yyyy h:mm tt") + "EXCEPTION IN DATABASE - AddPaymentNo - " + LastPayNo + " " + theEx.Message, "_CardConnectWebhookLog");
            return false;
        }
    } 
    
    //-------------------------------------
    private static bool AddPaymentOld(int LastPayNo, string TodaysDate, string StrAmountPaid, string CusNo, int PayGroup, int PaymentTypeNo, string StrTransactionID, string JobNo)
    {
        // Same as AddPayment but without the Surcharge column, so it binds eleven placeholders.
        decimal amount = new decimal(0);
        decimal.TryParse(StrAmountPaid, out amount);
        amount = decimal.Round(amount, 2);
        try
        {
            DataSet dataset = new DataSet("dataset");
            OleDbConnection connection = new OleDbConnection(GetConnectionString());
            OleDbCommand command2 = new OleDbCommand(@"INSERT INTO Payments ([PayNo], [Date], [Amount], [CusNo], [PayGroup], [PaidBy], [Reference], [Appliedto], [PostingNo], [PaymentSource], [ProcessedBy])"
                               + "VALUES (@DbPayNo, @DbDate, @DbAmount, @DbCusNo, @DbPayGroup, @DbPaidBy, @DbReference, @DbAppliedto, @DbPostingNo, @DbPaymentSource, @DbProcessedBy)", connection);


            command2.Parameters.Add("@DbPayNo", OleDbType.Integer).Value = LastPayNo;
            command2.Parameters.Add("@DbDate", OleDbType.Date).Value = TodaysDate;
            command2.Parameters.Add("@DbAmount", OleDbType.Currency).Value = amount;
            command2.Parameters.Add("@DbCusNo", OleDbType.Integer).Value = CusNo;
            command2.Parameters.Add("@DbPayGroup", OleDbType.Integer).Value = PayGroup;
            command2.Parameters.Add("@DbPaidBy", OleDbType.Integer).Value = PaymentTypeNo;
            command2.Parameters.AddWithValue("@DbReference", OleDbType.VarChar).Value = StrTransactionID;
            command2.Parameters.AddWithValue("@DbAppliedto", OleDbType.LongVarChar).Value = JobNo;
            command2.Parameters.AddWithValue("@DbRPostingNo", OleDbType.Empty);
            command2.Parameters.Add("@DbPaymentSource", OleDbType.Integer).Value = 2;
            command2.Parameters.Add("@DbProcessedBy", OleDbType.Integer).Value = 0;

            OleDbDataAdapter adapter = new OleDbDataAdapter(command2);
            adapter.Fill(dataset, "dataset");
            return true;
        }
        catch (Exception theEx)
        {
            Files.WriteErrorLog(DateTime.Now.ToString("MM/dd/yyyy h:mm tt") + "EXCEPTION IN DATABASE - AddPaymentNo - " + LastPayNo + " " + theEx.Message, "_CardConnectWebhookLog");
            return false;
        }
    }

    //-------------------------------------
    public static string UpdateJobStatus(int nJobID, int nNewStatus)
    {
        // The format arguments are reversed on purpose: {1} is the new status and {0} is the job.
        string SQLCmd = string.Format("UPDATE Jobs SET Jobs.Status={1} WHERE JobID = {0}", nJobID, nNewStatus);
        return ExecuteUpdate(SQLCmd);
    }

    //-------------------------------------
    public static string ExecuteUpdate(string sSQL)
    {
        // For callers that do not need the row count.
        int nRowsAffected = 0;
        return ExecuteUpdate(sSQL, ref nRowsAffected);
    }

    //-------------------------------------
    public static string ExecuteUpdate(string sSQL, ref int nRowsAffected)
    {
        // Returns "" when the statement ran, or the error message if it threw. nRowsAffected keeps
        // the count, which stays 0 after an error.
        nRowsAffected = 0;
        string sErr= "";
        using (OleDbConnection connection = new OleDbConnection(GetConnectionString()))
        {
            // Opening is outside the try, so a connection failure throws to the caller instead of
            // returning a message.
            connection.Open();
            OleDbCommand command = new OleDbCommand(sSQL, connection);
            try
            {
                nRowsAffected = command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                sErr = ex.Message;
            }
        }
            return sErr;
    }

    //-------------------------------------
    public static string GetInsertString(DataTable table, string sTableName, string sPrimary, int nRow=0)
    {
        // Builds an INSERT for row nRow of the table. Column types come from the DataTable, and
        // text limits come from the database schema of sTableName.
        DataRowCollection rows = table.Rows;
        DataColumnCollection cols = table.Columns;
        // An out-of-range row or a table with no columns yields "", which ExecuteInsert turns into
        // a result of 0.
        if (nRow >= rows.Count || cols.Count == 0)
            return "";

        OleDbConnection con = new OleDbConnection(GetConnectionString());
        con.Open();
        // The restriction array is catalog, schema, table and column, so this reads the column
        // list of sTableName only.
        DataTable tableStructure = con.GetOleDbSchemaTable(
            OleDbSchemaGuid.Columns, new object[4] { null, null, sTableName, null });
        con.Close();
        // Keying the schema rows on COLUMN_NAME lets Rows.Find look up a column's maximum length
        // by name below.
        tableStructure.PrimaryKey = new DataColumn[] { tableStructure.Columns["COLUMN_NAME"] };

        DataRow dr = rows[nRow];
        string sCols = "";
        string sVals = "";
        string sComma = "";
        string sName;
        string sValue = "";
        foreach (DataColumn col in cols)
        {
            sName = col.ColumnName;
            sValue = dr[col].ToString();
            switch (col.DataType.ToString())
            {
                case "System.Int32":
                case "System.Byte":
                    // The integer primary key is left out so the database can assign it. The name
                    // match ignores case.
                    if (sPrimary.Equals(sName, StringComparison.CurrentCultureIgnoreCase))
                        continue; //ignore PK field 
                    // A null or blank integer is written as 0.
                    if (sValue == "") sValue = "0";
                    break;
                case "System.String":
                    if (string.IsNullOrEmpty(sValue))
                    {
                        // An empty or null string becomes the SQL empty literal ''.
                        sValue="''";
                        break;
                    }
                    DataRow rCol = tableStructure.Rows.Find(sName);
                    // Text longer than the column allows is cut to fit. For example, a
                    // 60-character value in a column of 50 keeps its first 50 characters.
                    int nMax = Functions.ToInt(rCol["CHARACTER_MAXIMUM_LENGTH"]);
                    if (nMax > 0 && sValue.Length > nMax)
                        sValue = sValue.Substring(0, nMax);
                    sValue = sValue.Replace("\"", "\"\"");
                    // Double quotes inside the text are doubled, and the value is wrapped in
                    // double quotes. For example, He said "hi" becomes "He said ""hi""".
                    sValue = "\"" + sValue + "\"";
                    break;
                case "System.DateTime":
                    // A real date is wrapped as #...# using the current culture's text. An empty
                    // or MinValue date clears sName, so the column is left out and the database
                    // default applies.
                    if (sValue != "" && sValue != DateTime.MinValue.ToString())
                        sValue = "#" + sValue + "#";
                    else
                        sName = "";
                    break;
                case "System.Decimal":
                    // A zero or blank decimal is written as 0.0000.
                    if (sValue == "" || sValue == "0")
                        sValue = "0.0000";
                    break;
                default:
                    // Any other type, such as Boolean or Double, is written as its text, with
                    // blank written as 0.
                    if (string.IsNullOrEmpty(sValue))
                        sValue = "0";
                    break;
            }
            // Only columns that were not skipped are added. sComma starts empty, so the first
            // column gets no leading comma.
            if (!string.IsNullOrEmpty(sName))
            {
                sCols = sCols + sComma + "[" + col.ColumnName + "]";
                sVals = sVals + sComma + sValue;
                sComma = ",";
            }
        }
        // Example result: INSERT INTO Contacts ([CusNo],[First],[DateIn]) VALUES
        // (12,"Ann",#3/1/2024 12:00:00 AM#).
        return string.Format("INSERT INTO {0} ({1}) VALUES ({2})", sTableName, sCols, sVals);
    }

    //-------------------------------------
    public static string GetSqlByID(string sDataSetName, int nID, int nJobType=0)
    {
        // Returns the SQL for a named query template with the ID filled in. An unknown name
        // returns "", which GetDataTable turns into an empty table.
        string sSQL = "";
        // The Access Format pattern used by every date column in these templates.
        const string DD = "'MM/DD/YYYY'";
        switch (sDataSetName)
        {
            case "JOB_1":
                sSQL = "SELECT * FROM Jobs WHERE JobID=?";
                break;

            case "ITM_1":
                sSQL = "SELECT * FROM Items WHERE ItemID = ? ";
                break;

            case "CUS_1":
                sSQL = "SELECT * FROM Customers WHERE CusNo=?";
                break;

            case "CON_1":
                sSQL = "SELECT * FROM Contacts WHERE ContactNo=?";
                break;

            case "SHP_1":
                sSQL = "SELECT * FROM Shipto WHERE ShiptoNo=?";
                break;

            case "EMP_1":
                sSQL = "SELECT * FROM Employees WHERE EmpNo=?";
                break;

            case "TAX_1":
                sSQL = "SELECT * FROM Taxes WHERE Taxes.[No]=?";
                break;

            case "JOB_1DATES":
                // The date columns and their labels depend on nJobType. Order-like types get the
                // full set of dates, while quotes and templates show only DateIn, under a
                // different label.
                sSQL = "SELECT Format(DateIn, " + DD + ") as ";
                // The Source column is empty when FromJobNo is 0. Otherwise it names the source
                // type by its number (0 Order, 1 Quote, 2 Template, 3 History, else Web) followed
                // by the number.
                string sourceCol = "IIF(FromJobNo=0, '', (IIF(FromJobType=0, 'Order', IIF(FromJobType=1, 'Quote', IIF(FromJobType=2, 'Template', IIF(FromJobType=3, 'History', 'Web'))))) & ' ' & FromJobNo ) as [Source]";
                switch (nJobType)
                {
                    case Constants.ORDER: //orders
                    case Constants.HISTORY: //invoices
                    case Constants.WEBORDER: //weborders
                        sSQL = sSQL + "[Ordered], Format(DateProof, " + DD + ") as [Proof], Format(Jobs.DateDue, " + DD + ") & ' ' & TimeDue as [Due], "
                            + "Format(DateShipped, " + DD + ") as [Shipped], Format(DateReorder, " + DD + ") as [ReOrder], " + sourceCol;
                        break;
                    case Constants.QUOTE: //quotes
                    case Constants.WEBQUOTE: //webquotes
                        sSQL = sSQL + "[Requested]";
                        break;
                    case Constants.TEMPLATE: //templates
                        sSQL = sSQL + "[Created]";
                        break;

                }
                sSQL = sSQL + " FROM Jobs WHERE JobID=?";
                break;

            case "JOB_1TOTALS":
                sSQL = "SELECT Subtotal, Discount, Tax, Shipping, Postage";
                // Only the order-like types add the payment columns after the base totals.
                switch (nJobType)
                {
                    case Constants.ORDER: sSQL = sSQL + ", Paid, LateFee, Writeoff, Balance"; break;
                    case Constants.HISTORY: sSQL = sSQL + ", Paid, LateFee, Writeoff, Balance"; break;
                    case Constants.WEBORDER: sSQL = sSQL + ", Paid, LateFee, Writeoff, Balance"; break;
                }
                sSQL = sSQL + " FROM Jobs WHERE JobID=?";
                break;

            case "BILLTO_ADDRESS":
                sSQL = "SELECT Name, Address, Address2, City & ' ' & State & ' ' & Zip as [CityState] FROM Customers WHERE CusNo=?";
                break;

            case "SHIPTO_ADDRESS":
                sSQL = "SELECT Attention, Company, Address, Address2, City & ' ' & State & ' ' & Zip as [CityState] FROM Shipto WHERE ShiptoNo=?";
                break;

            case "CUS_SHIPTO_LIST": //combo list
                sSQL = "SELECT Shipto.Attention as [Attention], Shipto.Company as [Company], "
                     + "Shipto.Address as [Address], Shipto.Address2, Shipto.City, Shipto.State, Shipto.Zip, Shipto.ShiptoNo "
                     + "FROM Shipto "
                     + "WHERE Shipto.Type < 2 and Shipto.CusNo=? ORDER BY Company, Address";
                break;

            case "CUS_BILLTO_SHIPTO_LIST":
                // The UNION adds the customer's own billing address as an extra row with ShiptoNo
                // 0, labeled "Bill To ->". Sorting by ShiptoNo puts it first.
                sSQL = "SELECT Shipto.Attention as [Attention], Shipto.Company as [Company], Shipto.Address as [Address], Shipto.Address2, Shipto.City, Shipto.State, Shipto.Zip, Shipto.ShiptoNo "
                + "FROM Shipto WHERE Shipto.Type < 2 and Shipto.CusNo=? UNION SELECT 'Bill To ->', Customers.Name, Customers.Address, Customers.Address2, Customers.City, Customers.State, Customers.Zip, 0 "
                + "FROM Customers WHERE Customers.CusNo=? ORDER BY ShiptoNo, Company, Address";
                break;

            case "CUS_BUYERS":
                sSQL = "SELECT Contacts.[Title], Contacts.[First], Contacts.[Last], Contacts.Email, Contacts.Phone, Contacts.Phone2, Contacts.Cell, ContactNo "
                        + "FROM Contacts WHERE CusNo=? ORDER BY Contacts.[First], Contacts.[Last]";
                break;

            case "BUYER_INFO":
                sSQL = "SELECT First & ' ' & Last as [Name], Email, Phone, Phone2, Cell FROM Contacts WHERE ContactNo=?";
                break;

            case "JOB_INFO":
                sSQL = "SELECT Jobs.JobNo, Jobs.Title, Contacts.First,Contacts.Last, Contacts.Email, "
                + "Contacts.Phone, Contacts.Phone2, Contacts.Cell, "
                + "Format(DateIn, " + DD + ") as [Ordered], "
                + "Format(DateProof, " + DD + ") as [Proof], "
                + "Format(Jobs.DateDue, " + DD + ") & ' ' & TimeDue as [Due], "
                + "Format(DateShipped, " + DD + ") as [Shipped], "
                + "Format(DateReorder, " + DD + ") as [ReOrder], "
                + "IIF(Jobs.ShiptoNo <> 0, (Shipto.Company & ' ' & Shipto.Address), (Customers.Name & ' ' & Customers.Address)) as [To], Jobs.JobID "
                + "FROM (ShipTo RIGHT JOIN (Contacts RIGHT JOIN (Customers RIGHT JOIN Jobs ON Customers.CusNo = Jobs.CusNo) "
                + "ON Contacts.ContactNo = Jobs.BuyerNo) ON ShipTo.ShiptoNo = Jobs.ShiptoNo) INNER JOIN JobTypes ON Jobs.JobType = JobTypes.JobType "
                + "WHERE Jobs.JobID=? ";
                break;
        }
        // Every question mark is replaced with the same ID, which is how the two placeholders in
        // CUS_BILLTO_SHIPTO_LIST both receive the customer number.
        sSQL = sSQL.Replace("?", nID.ToString());
        sSQL = sSQL.Replace("%d", DD);
        return sSQL;
    }

    //-------------------------------------
    public static DataTable GetCusJobList(int nCusNo, int nJobType, bool bShowPrices)
    {
        // Example: type 3 and customer 12 give the filter "Jobs.JobType=3 and Jobs.CusNo=12 ".
        // GetJobList then reads the type back from that text.
        return GetJobList(string.Format("Jobs.JobType={0} and Jobs.CusNo={1} ", nJobType, nCusNo), bShowPrices);
    }

    //-------------------------------------
    public static DataTable GetJobList(string sFilter, bool bShowPrices)
    {
        // The job type is taken from the filter text, so a filter without "JobType=" is treated as
        // type 0.
        int nJobType = GetJobTypeFromFilter(sFilter);
        string sJobNo = JobTypeName(nJobType);
        string sCols1 = "Jobs.JobNo as [" + sJobNo + "#], ";
        // The Web# column is added only when nJobType is 3 or less. It shows FromJobNo only when
        // FromJobType is 4 or more and FromJobNo is not 0.
        string sCols2 = ((nJobType > 3) ? "" : "IIF((FromJobType<4 or FromJobNo=0), '', FromJobNo) as [Web#], ");
        string sCols3 = "Jobs.Title, Jobs.CusNo as [Cust#], "
                        + "Contacts.First & ' ' & Contacts.Last as [Ordered by], " + DT("DateIn");
        // With prices on, $ Balance shows a balance above 0.01 only for type 0 or 4 jobs with
        // Status above 1, and for every type 3 job. All other cells are left blank.
        string sCols4 = ((bShowPrices == false) ? "" :
        "IIF( (Jobs.Balance>0.01 and ((Jobs.JobType=0 and Jobs.Status>1) or (Jobs.JobType=3) or (Jobs.JobType=4 and Jobs.Status>1) ) ), Jobs.Balance, '') as [$ Balance], ");
        string sSELECT = "SELECT " + sCols1 + sCols2 + sCols3;
        const string Tables = " FROM ((Contacts RIGHT JOIN (Customers RIGHT JOIN Jobs ON Customers.CusNo = Jobs.CusNo) "
        + "ON Contacts.ContactNo = Jobs.BuyerNo)) INNER JOIN JobTypes ON Jobs.JobType = JobTypes.JobType ";
        string sWHERE = " WHERE " + sFilter;
        // Lists are sorted by type, then job number, newest first. The HISTORY case below sorts by
        // ship date instead.
        string sORDER = " ORDER BY Jobs.JobType DESC, JobNo DESC";
        switch (nJobType)
        {
            case Constants.ORDER: //order
                sSELECT = sSELECT + DT("DateDue") + DT("DateShipped") + sCols4;
                break;
            case Constants.WEBORDER: //webOrder
                sSELECT = sSELECT + DT("DateDue") + sCols4;
                break;
            case Constants.HISTORY: //invoice
                sSELECT = sSELECT + DT("DateShipped") + DT("DateReorder") + sCols4;
                sORDER = " ORDER BY Jobs.DateShipped DESC, Jobs.JobNo DESC";
                break;
        }
        // The JobID is always the last column, under the HIDE_JOBID label, after the type-specific
        // date and balance columns.
        string sRESULT = sSELECT + "Jobs.JobID as [HIDE_JOBID] " + Tables + sWHERE + sORDER;
        return GetDataTable(sRESULT, "JOB_LIST");
    }

    //-------------------------------------
    public static string DT(string sField, string sAs = "", string sComma = ", ")
    {
        // Example: DT("DateIn") returns "Format(DateIn, 'MM/DD/YYYY') as [DateIn], ". sAs renames
        // the column, and sComma changes what follows it.
        return string.Format("Format({0}, 'MM/DD/YYYY') as [{1}]{2}", sField, (sAs == "" ? sField : sAs), sComma);
    }

    //-------------------------------------
    public static string ItemStatus()
    {
        string columnIIF = "IIF(Items.SerNo<>0 and x=0, 'Done', IIF(Items.SerNo<>0, 'To-Do', IIF(x=0,'Schedule', IIF(x=1,'Hold', " +
                           "IIF(x=2,'Wait', IIF(x=3,'Proof', IIF(x=17,'Done', 'In Production'))))))) as [Status], ";
        // Every lowercase x in the template becomes Items.Status, so a new label added to the
        // template must not contain a lowercase x.
        return columnIIF.Replace("x", "Items.Status");
    }

    //-------------------------------------
    public static DataTable GetItemList(string sFilter, bool bShowPrices, bool bShowServices = false)
    {
        // For main items (SubNo 0), a price above 0.01 shows as is, a price between 0 and 0.01
        // shows "No Charge", and anything else shows "?". Sub-items get no price.
        string sPrice = bShowPrices ? "IIF(Items.SubNo=0, IIF(Items.Price>0.01,Items.Price, IIF(Items.Price>0,'No Charge','?'))) as [Price], " : "";
        // Services are hidden by limiting the filter to print rows with SerNo 0.
        if (bShowServices == false)
            WebPage.AddToFilter(ref sFilter, "Items.SerNo=0");
        string sSELECT = "SELECT Jobs.JobNo & '-' & Items.ItemNo as [Item No], Items.Description, Items.ChargeQty AS [Quantity], " + sPrice;
        string sTABLES = " FROM ProductTypes INNER JOIN (Items INNER JOIN Jobs ON Items.JobID = Jobs.JobID) ON ProductTypes.[No] = Items.Side1 ";
        string sWHERE = " WHERE " + sFilter;
        string sORDER = " ORDER BY Jobs.JobNo, Items.ItemNo, Items.SubNo";
        const string Cols2 = "Items.ItemID as [HIDE_ITEMID] ";
        // The job type is read from the filter after SerNo has been added, and it chooses the date
        // and status columns.
        int nJobType = GetJobTypeFromFilter(sFilter);
        switch (nJobType)
        {
            case Constants.ORDER: //orders
                if (nJobType == Constants.ORDER) //orders
                    sSELECT = sSELECT + DT("DateIn") + ItemStatus();
                break;
            case Constants.HISTORY:
            case Constants.WEBORDER:
                sSELECT = sSELECT + DT("DateIn") ;   //show In date for invoices, and weborders - where Status is not relevant
                break;
            case Constants.QUOTE:
            case Constants.WEBQUOTE:
                sSELECT = sSELECT + DT("DateIn");
                break;            
        }
        // The ItemID is always the last column, under HIDE_ITEMID.
        string sRESULT = sSELECT + Cols2 + sTABLES + sWHERE + sORDER;
        return GetDataTable(sRESULT, "ITEM_LIST");
    }

    //-------------------------------------
    public static string GetItemFilter(int nItemID, int nType, bool bServices)
    {
        // Returns "" when the item does not exist. Otherwise it returns a WHERE clause scoped to
        // the item's job.
        DataSets.ItemsRow itemrow = GetItemRow(nItemID);
        if (itemrow == null) return "";
        string sFilter = string.Format(" WHERE Items.JobID={0}{1}", itemrow.JobID, (bServices?"":" and Items.SerNo=0") );
        // Type 1 selects this exact item and sub-item, type 2 selects every sub-item of the item,
        // and type 3 selects SubNo below 2. Any other type keeps the whole job.
        switch (nType)
        {
            case 1: sFilter = sFilter + string.Format(" and Items.ItemNo={0} and Items.SubNo={1}", itemrow.ItemNo, itemrow.SubNo); break;
            case 2: sFilter = sFilter + string.Format(" and Items.ItemNo={0}", itemrow.ItemNo); break;
            case 3: sFilter = sFilter + " and Items.SubNo<2"; break;
        }
        return sFilter;
    }

    //-------------------------------------
    public static DataTable GetItemTable(int nItemID, bool bAllSubs, bool bServices, bool bPrices, bool bAllFields)
    {
        DataSets.ItemsRow itemrow = GetItemRow(nItemID);
        if (itemrow == null) return null;
        int nJobID      = itemrow.JobID;
        byte nItemNo    = itemrow.ItemNo;
        // A SubNo of 0 means GetItemsTable adds no SubNo filter, so asking for all sub-items
        // passes 0.
        int nSubNo      = (bAllSubs?0:itemrow.SubNo);
        return GetItemsTable(nJobID, nItemNo, nSubNo, bServices, bPrices, bAllFields);
    }

    //-------------------------------------
    public static DataTable GetItemsTable(int nJobID, int nItemNo, int nSubNo, bool bServices, bool bPrices, bool bAllFields)
    {
        string sSELECT = "";
        string sORDER = " ORDER BY Items.ItemNo, Items.SubNo, Items.SortNo, Items.SerNo";
        string sWHERE = " WHERE Items.JobID=" + nJobID;
        // nItemNo 0 means every item. nSubNo above 0 selects one sub-item, -1 selects SubNo 0 and
        // 1, and 0 adds no SubNo filter.
        if (nItemNo > 0) sWHERE = sWHERE + string.Format(" and ItemNo = {0}", nItemNo);
        if (nSubNo > 0) sWHERE = sWHERE + string.Format(" and SubNo = {0}", nSubNo);
        if (nSubNo == -1) sWHERE = sWHERE + " and SubNo <= 1";
        if (bServices == false) sWHERE = sWHERE + " and Items.SerNo = 0";

        if (bAllFields)
            sSELECT = "SELECT * FROM Items";
        else
        {
            sSELECT = "SELECT IIF(Items.SerNo>0, '', IIF(Items.SubNo=0, Items.ItemNo, (Items.ItemNo & '.' & Items.SubNo))) AS [Item#_w_40], ";
            if (bServices)
            {
                // Employees see "Category: Service". Other users see Name2 when it is set, nothing
                // when Name2 is "~", and otherwise the category form.
                string sServiceName = WebUser.IsEmpLoggedIn() ?
                    "(ServiceCategories.CatName & ': ' & Services.Name)" :
                    "IIF(Services.Name2 = '~', '', IIF(Services.Name2 <> '', Services.Name2, (ServiceCategories.CatName & ': ' & Services.Name)))";
                sSELECT = sSELECT
                    + "IIF(Items.SerNo > 0, " + sServiceName + ", Items.Description) AS [Description], "
                    + "Items.ChargeQty AS [Quantity], Items.Price, "
                + "Items.ItemID as [HIDE_ITEMID] FROM ServiceCategories INNER JOIN (Items INNER JOIN Services ON Items.SerNo = Services.SerNo) ON ServiceCategories.CatNo = Services.CatNo";
            }
            else
            {
                sSELECT = sSELECT + "Items.Description, Items.ChargeQty AS [Quantity], Items.Price, "
                + "Items.ItemID as [HIDE_ITEMID] FROM Items";
            }
            // Prices are removed by deleting their text from the column list, so that text must
            // match the SELECT built above exactly.
            if (bPrices == false) sSELECT = sSELECT.Replace("Items.Price, ", "");
        }

        string sRESULT = sSELECT + sWHERE + sORDER;
        return GetDataTable(sRESULT, "ITEMS_TBL");
    }

    //-------------------------------------
    public static DataTable GetContact(int nContNo)
    {
        return GetDataByID("CON_1", nContNo);   
    }

    //-------------------------------------
    public static DataTable GetShipto(int nShipNo)
    {
        return GetDataByID("SHP_1", nShipNo);
    }

    //-------------------------------------
    public static DataTable GetDataByID(string sDataSetName, int nID, int nType = 0)
    {
        // Runs the GetSqlByID template and names the table after the template.
        return GetDataTable(GetSqlByID(sDataSetName, nID, nType), sDataSetName);
    }

    //-------------------------------------
    public static string GetCusName(int nCusNo)
    {
        // A customer number of 0 returns "" without a query.
        return nCusNo == 0 ? "" : GetFieldT("CUS_1", "Name", nCusNo);
    }

    //-------------------------------------
    public static string GetEmpName(int nEmpNo)
    {
        return nEmpNo == 0 ? "" : GetFieldT("EMP_1", "Name", nEmpNo);
    }

    //-------------------------------------
    public static string GetSavedPath(int nItmID)
    {
        // Returns the path recorded in Samples for the item, or "" when the ID is 0.
        return nItmID == 0 ?  "" : GetFieldT("SELECT [Path] FROM Samples WHERE ItemID = " + nItmID.ToString());
    }

    //-------------------------------------
    public static int GetParentNo(int nCusNo)
    {
        return GetFieldI("SELECT ParentNo FROM Customers WHERE CusNo=" + nCusNo.ToString());
    }
    
    //-------------------------------------
    public static DataTable NewJobSet()
    {
        // Each New...Set returns an empty table with the full schema of its database table, ready
        // for one row to be filled and saved.
        return GetEmptyTable("Jobs", "JobID");
    }

    //-------------------------------------
    public static DataTable NewItemSet()
    {
        return GetEmptyTable("Items", "ItemID");
    }

    //-------------------------------------
    public static DataTable NewContactSet()
    {
        return GetEmptyTable("Contacts", "ContactNo");
    }

    //-------------------------------------
    public static DataTable NewShiptoSet()
    {
        return GetEmptyTable("ShipTo", "ShiptoNo");
    }

    //-------------------------------------
    public static int SaveNewJob(DataTable table, int nRow = 0)
    {
        // Returns the new JobID, or 0 when the insert fails.
        return AddNew(table, "Jobs", "JobID", nRow);
    }

    //-------------------------------------
    public static int SaveNewContact(DataTable table, int nRow = 0)
    {
        return AddNew(table, "Contacts", "ContactNo", nRow);
    }
    //-------------------------------------
    public static int SaveNewShipTo(DataTable table, int nRow = 0)
    {
        return AddNew(table, "Shipto", "ShiptoNo", nRow);
    }

    //-------------------------------------
    public static int PasteJob(int nJobID, int nPasteAs)
    {
        // Copies a job as type nPasteAs with a new number, copies its items, and marks the source
        // job as converted where that applies. It returns the new JobID, or 0.
        DataTable jobs = GetDataByID("JOB_1", nJobID);
        DataRow job = jobs.Rows[0];
        // GetNextJobNo may move a JobTypes counter forward even if the save below fails.
        int nNewJobNo = GetNextJobNo(nPasteAs);
        int nSourceNo = (int)job["JobNo"];
        byte nSourceType = (byte)job["JobType"];
        job["JobType"] = nPasteAs;
        job["JobNo"] = nNewJobNo;
        // The copy records where it came from, and GetSqlByID shows this in the Source column.
        job["FromJobType"] = nSourceType;
        job["FromJobNo"] = nSourceNo;
        job["DateIn"] = DateTime.Today.Date;
        job["DateDue"] = DateTime.MinValue;
        job["BuyerNo"] = WebUser.BuyNo;
        job["Creator"] = "1";
        job["Status"] = "0";
        job["WOrderPrinted"] = "0";
        job["InvoicePrinted"] = "0";
        job["Shipping"] = "0";
        job["Postage"] = "0";
        job["Paid"] = "0";
        // The new balance is the sum of Subtotal, Discount and Tax. Example: 100 + (-10) + 7.20 =
        // 97.20, with shipping and postage zeroed above and not included.
        job["Balance"] = Functions.ToDec(job["Subtotal"]) + Functions.ToDec(job["Discount"]) + Functions.ToDec(job["Tax"]);
        int nNewJobID = SaveNewJob(jobs, 0);
        if(nNewJobID != 0)
        {
            // Items are copied in item, sub-item, service and sort order, so they are inserted in
            // that same order.
            DataTable items =  GetDataTable(string.Format("SELECT * FROM Items WHERE JobID = {0} ORDER BY ItemNo, SubNo, SerNo, SortNo", nJobID));
            for (int i = 0; i < items.Rows.Count; i++)
                SaveNewItem(items, i, nNewJobID, 0, "");
            int nNewStatus = -1;
            // A pasted quote, web order or web quote gets status 3. GetJobStatus shows that as
            // Accepted for quotes and Approved for web jobs.
            switch (nSourceType) 
            {
                case Constants.QUOTE: nNewStatus = 3; break; // quote >> accepted
                case Constants.WEBORDER: case Constants.WEBQUOTE: nNewStatus = 3; break;
            }
            if (nNewStatus > -1) UpdateJobStatus(nJobID, nNewStatus);
        }
        return nNewJobID;
    }

    //-------------------------------------
    public static int SaveNewItem(DataTable table, int nRow, int nNewJobID, int nNewItemNo, string sItemDoc)
    {
        // Prepares row nRow as a copy for the new job, inserts it, and links a sample file when
        // one is known. It returns the new ItemID.
        DataRow row = table.Rows[nRow];
        int nItemID = (int)row["ItemID"];
        int nSerNo = (int)row["SerNo"];
        // Print rows (SerNo 0) get Up set to the negative of their source ItemID, status 0 and the
        // source's saved sample path. Service rows get status 1.
        if (nItemID != 0 && nSerNo == 0)
        { // is a print item
            row["Up"] = -nItemID;
            row["Status"] = 0;
            if (sItemDoc == "") sItemDoc  = GetSavedPath(nItemID);
        }
        else row["Status"] = 1;
        row["EmpNo"] = 0;
        row["Days2"] = 0;
        row["Tag1"] = 0;
        row["Tag2"] = 0;
        // Moves the copy to the new job. A positive nNewItemNo also renumbers it.
        row["JobID"] = nNewJobID.ToString();
        if (nNewItemNo > 0) row["ItemNo"] = nNewItemNo.ToString();
        // ItemID is the primary key, so GetInsertString leaves it out and the database assigns a
        // new one.
        int nID = AddNew(table, "Items", "ItemID", nRow);
        if (sItemDoc != "")
            InsertToSamples(nID, sItemDoc);
        return nID;
    }

    //-------------------------------------
    public static void InsertToSamples(int nItemID, string sDocPath)
    {
        // Nothing is written when the item ID is 0 or the path is empty. Double quotes in the path
        // are doubled to fit the quoted literal.
        if (nItemID != 0 && !string.IsNullOrEmpty(sDocPath))
        {
            ExecuteInsert(string.Format("INSERT INTO Samples (ItemID, [Path]) VALUES ({0}, \"{1}\")", nItemID, sDocPath.Replace("\"", "\"\"")));
        }
    }

    //-------------------------------------
    public static string FormatAddress(string sDataSetName, int nID, string sBreak="<br/>")
    {
        // Runs an address template such as "BILLTO_ADDRESS" and joins its fields with sBreak.
        DataTable table = GetDataByID(sDataSetName, nID);
        return Functions.ToTextRows(table, sBreak);
    }

    //-------------------------------------
    public static int JobTypeNo(string sJobType)
    {
        // The match ignores case. "catalog" and "template" map to the same type.
        if (sJobType != null)
        {
            switch (sJobType.ToLower())
            {
                case "order": return Constants.ORDER;
                case "quote": return Constants.QUOTE;
                case "catalog": return Constants.TEMPLATE;
                case "template": return Constants.TEMPLATE;
                case "history": return Constants.HISTORY;
                case "weborder": return Constants.WEBORDER;
                case "webquote": return Constants.WEBQUOTE;
            }
        }
        // Null or unknown text falls back to TEMPLATE.
        return Constants.TEMPLATE;
    }

    //-------------------------------------
    public static string JobTypeName(int nJobType)
    {
        // Display names: QUOTE shows as "Estimate" and HISTORY as "Invoice". Unknown types show
        // "?".
        switch (nJobType)
        {
            case Constants.ORDER: return "Order";
            case Constants.QUOTE: return "Estimate";
            case Constants.TEMPLATE: return "Template";
            case Constants.HISTORY: return "Invoice";
            case Constants.WEBORDER: return "WebOrder";
            case Constants.WEBQUOTE: return "WebQuote";
        }
        return "?";
    }

    //-------------------------------------
    public static bool IsOrder(int nJobType) //order or weborder
    {
        switch (nJobType) { case Constants.ORDER: case Constants.WEBORDER: return true; } return false;
    }

    //-------------------------------------
    public static bool IsQuote(int nJobType) //quote or webquote
    {
        switch (nJobType){ case Constants.QUOTE: case Constants.WEBQUOTE: return true; }return false;
    }

    //-------------------------------------
    public static bool IsTemplate(int nJobType)
    {
        switch (nJobType){ case Constants.TEMPLATE: return true; }return false;
    }

    //-------------------------------------
    public static bool IsHistory(int nJobType)
    {
        switch (nJobType){ case Constants.HISTORY: return true; }return false;
    }

    //-------------------------------------
    public static string GetJobStatus(int nJobType, int nStatus)
    {
        // Returns a status label for the job type. Unlisted status values fall back to the first
        // label of each type.
        switch (nJobType)
        {
            case Constants.ORDER: // order normal
                switch (nStatus)
                {
                    default: return "In Progress";
                    case 1: return "On Hold";
                    case 2: return "Ready to Ship";
                    case 3: return "Shipped";
                }
            case Constants.QUOTE://quote
                switch (nStatus)
                {
                    default: return "Open";
                    case 3: return "Accepted";
                    case 4: return "Declined";
                }
            case Constants.TEMPLATE://templates
                switch (nStatus)
                {
                    default: return "Offset Printing";
                    case 1: return "Digital Printing";
                    case 2: return "Web Printing";
                }
            case Constants.HISTORY: return ""; // history is all jobtypes
            case Constants.WEBORDER: // weborders and 5 webquotes
            case Constants.WEBQUOTE: 
                switch (nStatus)
                {
                    case 1: return "In Review";
                    case 2: return "Needs Approval";
                    case 3: return "Approved";
                    case 4: return "Converted";
                    case 5: return "Cancelled";
                }
                // Status values outside 1..5 show as "In Review".
                return "In Review";
        }
        return "?";
    }

    //-------------------------------------
    public static string GetItmStatus(int nStatus)
    {
        // Fixed codes 0 to 4 and 17 have built-in names. Any other status is looked up as a
        // department number in ServiceDepartments.
        switch (nStatus)
        {
            case 0: return "Schedule";
            case 1: return "Hold";
            case 2: return "Wait";
            case 3: return "Proof";
            case 4: return "In Production";
            case 17: return "Done";
            default: return GetFieldT(string.Format("SELECT DepName FROM ServiceDepartments WHERE DepNo={0}", nStatus));
        }
    }

    //-------------------------------------
    public static int GetJobTypeFromFilter(string sFilter)
    {
        // Spaces are removed first, so "JobType = 3" still matches.
        sFilter = sFilter.Replace(" ", "");
        const string sLOOK = "JobType=";
        // The search ignores case and finds the first "JobType=", including one inside
        // "FromJobType=".
        int nPosType = sFilter.IndexOf(sLOOK, StringComparison.CurrentCultureIgnoreCase) ;
        if (nPosType > -1)
            return Functions.ToInt( sFilter.Substring(nPosType + sLOOK.Length, 1) );
        return 0;
    }

    //-------------------------------------------------------
    public static bool IsItemLocked(int nItemID)
    {
        int nMix = GetFieldI(string.Format("SELECT Mix FROM Items WHERE ItemID={0}", nItemID));
        // An item whose Mix is above 0 counts as locked.
        return nMix > 0;
    }

    //-------------------------------------
    public static int GetJobID(int nJobType, int nJobNo, int nCusNo)
    {
        string SQL = string.Format("SELECT JobID FROM Jobs WHERE JobType = {0} and JobNo = {1}", nJobType, nJobNo);
        // A customer number of 0 means the job is matched on type and number alone.
        if (nCusNo != 0) SQL = SQL + string.Format(" and CusNo = {0}", nCusNo);
        return GetFieldI(SQL);
    }

    //-------------------------------------
    public static int GetItemJobID(int nItemID)
    {
        return GetFieldI(string.Format("SELECT JobID FROM Items WHERE ItemID = {0}", nItemID));
    }

    //-------------------------------------
    public static int GetJobType(int nJobID)
    {
        return GetFieldI(string.Format("SELECT Jobs.JobType FROM Jobs WHERE Jobs.JobID={0}", nJobID));
    }

    //-------------------------------------
    public static int GetItemJobType(int nItemID)
    {
        return GetFieldI(string.Format("SELECT Jobs.JobType FROM Items INNER JOIN Jobs ON Items.JobID = Jobs.JobID WHERE Items.ItemID={0}", nItemID));
    }

    //-------------------------------------
    public static string GetJobTypeAndNo(int nJobID)
    {
        string orgstr = GetFieldT(string.Format("SELECT JobTypes.Name & ' ' & Jobs.JobNo FROM JobTypes INNER JOIN Jobs "
                    + "ON JobTypes.JobType = Jobs.JobType WHERE Jobs.JobID={0}", nJobID));
        // The JobTypes name "Standard" is shown as "Template".
        return orgstr.Replace("Standard", "Template");
    }

    //-------------------------------------
    public static decimal GetSubItemPrice(int nJobID, int nItemNo)
    {
        // Adds up the prices of the print rows of one item, leaving out prices within one cent of
        // zero.
        string SQL = string.Format("SELECT Sum(Price) FROM Items WHERE JobID={0} AND ItemNo={1} and SerNo=0 and (Price < -0.01 or Price > 0.01)", nJobID, nItemNo);
        return GetFieldD(SQL);
    }

    //-------------------------------------
    public static bool AllItemsPriced(int nJobID)
    {
        // Counts print rows whose price is effectively zero. The job counts as fully priced only
        // when there are none.
        string SQL = string.Format("SELECT Count(Price) FROM Items WHERE JobID={0} and SerNo=0 and (Price >= -0.0001 and Price <= 0.0001)", nJobID);
        int nNoPrices = GetFieldI(SQL);
        return nNoPrices == 0;
    }

    //-------------------------------------
    public static int ParseJobItemNo(string sJobItemNo, ref int nJobNo, ref int nItemNo, ref int nSubNo, int nJobType)
    { // nJobType known or -1
        // Splits text such as "1234-2-1" into job 1234, item 2 and sub-item 1.
        ArrayList jobItmNo = Functions.ToArrayList(sJobItemNo, "-", 3);
        nJobNo = Functions.ToInt(jobItmNo[0]);
        nItemNo = Functions.ToInt(jobItmNo[1]);
        nSubNo = Functions.ToInt(jobItmNo[2]);
        // With a known job type (0 or above), it also returns the JobID of that job number. With
        // -1, it only parses and returns 0.
        if (nJobType > -1)
        {
            string SQL = string.Format("SELECT JobID FROM Jobs WHERE JobType={0} and JobNo={1}", nJobType, nJobNo);
            return GetFieldI(SQL);
        }
        return 0;
    }

    //-------------------------------------
    public static int GetItemID(string sJobItemNo, int nJobType) // job#-item#-0
    {                                                                 // JobType is known
        int nJobNo = 0; int nItemNo = 0; int nSubNo = 0;
        ParseJobItemNo(sJobItemNo, ref nJobNo, ref nItemNo, ref nSubNo, nJobType);
        // The lookup needs both a job number and an item number. Otherwise it returns 0.
        if (nJobNo > 0 && nItemNo > 0)
        {
            return GetFieldI(string.Format("SELECT ItemID FROM Items INNER JOIN Jobs ON Items.JobID = Jobs.JobID WHERE JobType={0} and Jobs.JobNo={1} and ItemNo={2} and SubNo={3} and Items.SerNo=0",
                nJobType, nJobNo, nItemNo, nSubNo));
        }
        return 0;
    }

    //-------------------------------------
    public static DataTable GetItemsByJobNo(string sJobItemNo, int nNewQty, int nJobType, ref bool bDoPricing, int nNewSheets = 0)
    {
        // Returns the items to copy or price for "job-item-sub" text. bDoPricing is both an input,
        // limiting rows to SerNo 0, and an output, telling the caller whether to price.
        int nJobNo = 0; int nItemNo = 0; int nSubNo = 0;
        int nJobID = ParseJobItemNo(sJobItemNo, ref nJobNo, ref nItemNo, ref nSubNo, nJobType);
        DataTable item = new DataTable();
        if (nJobID > 0)
        {
            string SQL = "SELECT * FROM Items ";
            string sWHERE = string.Format("WHERE JobID={0}{1}", nJobID, (bDoPricing ? " and SerNo=0" : ""));
            string sORDER = " ORDER BY ItemNo, SubNo, SerNo, SortNo";
            // Item 0 means the whole order. Any mixed item in it switches pricing off.
            if (nItemNo == 0)
            { // do entire order
                item = GetDataTable(SQL + sWHERE + sORDER);
                if (bDoPricing && item.Rows.Count > 0)
                {
                    DataTable item_mix = GetDataTable(SQL + sWHERE + " and Items.Mix>0" + sORDER);
                    if (item_mix.Rows.Count > 0) bDoPricing = false;
                }
            }
            else
            { // do a specific item no matching
                item = GetDataTable(SQL + sWHERE + string.Format(" and ItemNo={0}", nItemNo) + sORDER);
                if (item.Rows.Count > 0)
                {
                    DataRow rowitem = item.Rows[0];
                    int nOldQty = (int)rowitem["ChargeQty"];
                    byte nOldFlat = (byte)rowitem["Side1"];
                    bool bMix = (byte)rowitem["Mix"]>0;
                    // A new quantity counts as a change only when it is above 0 and differs from
                    // the stored ChargeQty.
                    bool bGetSubItems = (nNewQty > 0 && nNewQty != nOldQty);
                    // Candidate items are print rows of the same job that share the first item's
                    // Side1 value.
                    string SQL_QTY = string.Format("SELECT ItemNo FROM Items WHERE JobID={0} and SerNo=0 and Side1 = {1}", 
                                    nJobID, nOldFlat);
                    string SQL_ADDQTY = string.Format(" and ChargeQty = {0}", nNewQty);
                    string SQL_ADDSHTS = string.Format(" and Sheets = {0}", nNewSheets);
                    int nNewItmNo = 0;
                    

                    // For mixed items, the match uses quantity and sheets when a sheet count is
                    // given, or quantity alone when it changed. Pricing is then always switched
                    // off.
                    if (bMix)
                    { // mixed media needs matching
                        if (nNewSheets > 0)
                            nNewItmNo = GetFieldI(SQL_QTY + SQL_ADDQTY + SQL_ADDSHTS);
                        else if (bGetSubItems)
                            nNewItmNo = GetFieldI(SQL_QTY + SQL_ADDQTY);
                        if (nNewItmNo > 0)
                            item = GetDataTable(SQL + sWHERE + string.Format(" and ItemNo={0}", nNewItmNo) + sORDER); 
                        else if (bDoPricing) item.Clear();
                        bDoPricing = false;
                    }
                    else if (nNewSheets > 0)
                    {
                        // For other items, a new sheet count loads the item with the same Side1
                        // and that sheet count. Pricing then runs only if the quantity also
                        // changed.
                        nNewItmNo = GetFieldI(SQL_QTY + SQL_ADDSHTS);
                        if (nNewItmNo > 0)
                        {
                            item = GetDataTable(SQL + sWHERE + string.Format(" and ItemNo={0}", nNewItmNo) + sORDER);
                            bDoPricing = bGetSubItems;
                        }
                    }
                }

            }
        }
        return item;
    }

    //-------------------------------------
    public static void CalculateTax(ref decimal cTaxable, decimal cShip, decimal cPostage, int nTaxNo, ref decimal cTax, ref decimal cTaxable2, ref decimal cTax2)
    {
        bool bSplitTax =  false;
        // No tax code zeroes all four outputs, including the taxable amount passed in.
        if (nTaxNo == 0)
        {
            cTaxable = 0; cTaxable2 = 0;
            cTax = 0; cTax2 = 0;
            return;
        }
        if (bSplitTax)
        {
            switch (nTaxNo)
            {
                default:
                    GetTaxAmount(ref cTaxable, cShip, cPostage, nTaxNo, ref cTax);
                    cTaxable2 = 0; cTax2 = 0;
                    break;
                case 2: // ex-tax1 applied to 2
                    GetTaxAmount(ref cTaxable, cShip, cPostage, nTaxNo, ref cTax);
                    cTaxable2 = cTaxable;
                    cTax2 = cTax;
                    break;
                case 3: // tax1 & tax2
                    cTaxable2 = cTaxable;
                    GetTaxAmount(ref cTaxable, cShip, cPostage, 1, ref cTax);
                    GetTaxAmount(ref cTaxable2, cShip, cPostage, 2, ref cTax2);
                    cTax = cTax + cTax2;
                    break;
            }
        }
        else
        {
            // Only the first tax is calculated; the second taxable amount and tax are set to 0.
            GetTaxAmount(ref cTaxable, cShip, cPostage, nTaxNo, ref cTax);
            cTaxable2 = 0; cTax2 = 0;
        }
    }

    //-------------------------------------
    public static void GetTaxAmount(ref decimal cTaxable, decimal cShip, decimal cPostage, int nTaxNo, ref decimal cTax)
    {
        // Adds shipping and postage to cTaxable when the tax row says so, then computes cTax. A
        // missing or zero code, or a near-zero taxable amount, zeroes both outputs.
        if (nTaxNo > 0)
        {
            DataTable table = GetDataByID("TAX_1", nTaxNo);
            if (table.Rows.Count > 0)
            {
                DataRow row = table.Rows[0];
                byte bTaxShipping = (byte)row["TaxShipping"];
                byte bTaxPostage = (byte)row["TaxPostage"];
                byte bRoundUp = (byte)row["RoundUp"];
                // TaxPercent is stored as a whole number scaled by 10,000. For example, 72500
                // times 0.0001 is passed on as 7.25 percent.
                int nTaxPercent = (int)row["TaxPercent"];
                if (bTaxShipping > 0) cTaxable = cTaxable + cShip;
                if (bTaxPostage > 0) cTaxable = cTaxable + cPostage;
                // Amounts within 0.0001 of zero count as zero, so no tax is charged on them.
                if (cTaxable < -.0001M || cTaxable > .0001M)
                {
                    // Example: 100 taxable plus 10 shipping at 7.25% is 7.975. That truncates to
                    // 7.97, or to 7.98 when RoundUp is set.
                    CalculateAmount(cTaxable, ref cTax, 0.0001 * nTaxPercent, true, (bRoundUp > 0));
                    return;
                }
            }
        }
        cTaxable = 0; cTax = 0;
    }

    //-------------------------------------
    public static void CalculateAmount(decimal cCurr1, ref decimal cCurr2, double dPercent, bool bMax100, bool bRoundup)
    {
        // A zero rate, a zero amount or an amount of exactly 0.0001 gives 0 without any
        // arithmetic.
        if (dPercent == 0 || cCurr1 == 0 || cCurr1 == .0001M)
        {
            cCurr2 = 0; return;
        }
        // When bMax100 is set, the rate is clamped to between -100 and 100 percent.
        if (bMax100)
        {
            if (dPercent > 100.0) dPercent = 100.0;
            else if (dPercent < -100.0) dPercent = -100.0;
        }
        // The offset is added before truncating. 0.00499 rounds down at half a cent, while 0.00999
        // lifts any fraction up to the next cent. For example, 10.01 at 6% is 0.6006, giving 0.60
        // normally or 0.61 with round-up.
        double OFFSET = bRoundup ? 0.00999 : 0.00499;
        double dPrice = (double)cCurr1 * 0.01 * dPercent;
        if (dPrice < 0) dPrice -= OFFSET;
        else if (dPrice > 0) dPrice += OFFSET;
        cCurr2 = (decimal)dPrice;
        // Truncating after multiplying by 100 keeps two decimals, moving toward zero. Negative
        // amounts get the offset subtracted first, so they round the same way in the other
        // direction.
        cCurr2 = decimal.Truncate(cCurr2 * 100) / 100;
    }

    //-------------------------------------
    public static DataSets.JobsDataTable GetJobs(string sSQL)
    {
        // Loads rows into the typed Jobs table. It returns null when the query finds nothing or
        // throws, so callers must check for null.
        using (OleDbConnection connection = new OleDbConnection(GetConnectionString()))
        {
            try
            {
                connection.Open();
                OleDbCommand command = new OleDbCommand(sSQL, connection);
                OleDbDataAdapter adapter = new OleDbDataAdapter(command);
                OleDbCommandBuilder builder = new OleDbCommandBuilder(adapter);
                DataSets.JobsDataTable table = new DataSets.JobsDataTable();

                if (adapter.Fill(table) > 0)
                    return table;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }
        return null;
    }

    //-------------------------------------
    public static DataSets.JobsRow GetJobRow(int nJobID)
    {
        DataSets.JobsDataTable table = GetJobs(string.Format("SELECT * FROM Jobs WHERE JobID={0}", nJobID));
        // Returns the first row, or null when no job has that ID.
        return table != null ? (DataSets.JobsRow)table.Rows[0] : null;
    }


    //-------------------------------------
    public static DataSets.ItemsDataTable GetItems(string sSQL)
    {
        // Same pattern as GetJobs, for the typed Items table. It returns null when there are no
        // rows or an error occurs.
        using (OleDbConnection connection = new OleDbConnection(GetConnectionString()))
        {
            try
            {
                connection.Open();
                OleDbCommand command = new OleDbCommand(sSQL, connection);
                OleDbDataAdapter adapter = new OleDbDataAdapter(command);
                OleDbCommandBuilder builder = new OleDbCommandBuilder(adapter);
                DataSets.ItemsDataTable table = new DataSets.ItemsDataTable();

                if (adapter.Fill(table) > 0)
                    return table;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }
        return null;
    }

    //-------------------------------------
    public static DataSets.ItemsRow GetItemRow(int nItemID)
    {
        DataSets.ItemsDataTable table = GetItems(string.Format("SELECT * FROM Items WHERE ItemID={0}", nItemID));
        // Returns the first row, or null when no item has that ID. GetItemFilter and GetItemTable
        // rely on this null.
        return table != null ? (DataSets.ItemsRow)table.Rows[0] : null;
    }
}
