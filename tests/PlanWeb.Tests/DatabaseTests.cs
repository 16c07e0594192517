using System;
using System.Data;
using Xunit;

// DataBase on the Jet stand-in: rows go in through GetInsertString and ExecuteInsert, come back
// through GetDataTable, GetFieldT/I/D and GetJobs/GetItems with Jet's types, and the Jet SQL
// the code writes (&, +, IIF, dates, parameters, @@Identity) gives what Jet gives.
public class DatabaseTests
{
    /// <summary>
    /// The title with both kinds of quote mark, the 60-character PO and the CRLF note test quoting,
    /// cutting to the column's size and line breaks on the way in and out. Balance has four decimal
    /// places, which come back whole.
    /// </summary>
    static int AddJob(int nJobType, int nJobNo, DateTime dateIn, int nBuyerNo = 0)
    {
        DataTable jobs = DataBase.NewJobSet();
        DataRow job = jobs.Rows[0];
        job["JobType"] = nJobType;
        job["JobNo"] = nJobNo;
        job["Title"] = "Cards \"gold\" for O'Neil";
        job["PO"] = new string('7', 60);
        job["DateIn"] = dateIn;
        job["BuyerNo"] = nBuyerNo;
        job["Balance"] = 12.3456m;
        job["WOrderNote"] = "line 1\r\nline 2";
        return DataBase.SaveNewJob(jobs);
    }

    static int AddItem(int nJobID, int nItemNo, int nSubNo, decimal dPrice)
    {
        DataTable items = DataBase.NewItemSet();
        DataRow item = items.Rows[0];
        item["SubNo"] = nSubNo;
        item["Description"] = "Business cards";
        item["Width"] = 3.5f;
        item["Price"] = dPrice;
        // Only a main item, SubNo 0, is given a saved file path.
        return DataBase.SaveNewItem(items, 0, nJobID, nItemNo, nSubNo == 0 ? "cards.pdf" : "");
    }

    [Fact]
    public void JobAndItemGoInWithTheirIdentityAndComeBackTyped()
    {
        new TestSite();
        string sInsert = DataBase.GetInsertString(DataBase.NewJobSet(), "Jobs", "JobID");
        // The identity column is left to the database, so the insert string built from a blank job
        // set does not name it.
        Assert.DoesNotContain("[JobID]", sInsert);
        Assert.DoesNotContain("[DateDue]", sInsert);   // a date left at MinValue stays out

        int nJobID = AddJob(0, 41, DateTime.Today);
        Assert.Equal(1, nJobID);
        Assert.Equal(2, AddJob(0, 42, DateTime.Today));

        DataSets.JobsRow job = DataBase.GetJobRow(nJobID);
        Assert.Equal(12.3456m, job.Balance);
        // JobType comes back as a byte and JobNo as an int.
        Assert.Equal((byte)0, job["JobType"]);
        Assert.Equal(41, job["JobNo"]);
        Assert.Equal(DateTime.Today, job["DateIn"]);
        Assert.Equal("Cards \"gold\" for O'Neil", job["Title"]);
        Assert.Equal(new string('7', 50), job["PO"]);   // cut to the column's Text(50)
        Assert.Equal("line 1\r\nline 2", job["WOrderNote"]);
        // An unknown JobID gives null, not an exception.
        Assert.Null(DataBase.GetJobRow(99));

        int nItemID = AddItem(nJobID, 1, 0, 10.5m);
        Assert.Equal(1, nItemID);
        DataSets.ItemsRow item = DataBase.GetItemRow(nItemID);
        Assert.Equal(nJobID, item.JobID);
        Assert.Equal((byte)1, item.ItemNo);
        Assert.Equal(3.5f, item.Width);
        Assert.Equal(10.5m, item.Price);
        Assert.Equal("cards.pdf", DataBase.GetSavedPath(nItemID));
        Assert.Equal(nJobID, DataBase.GetItemJobID(nItemID));
        Assert.Equal(10.5m, DataBase.GetSubItemPrice(nJobID, 1));
        Assert.Equal("Business cards", DataBase.GetFieldT("SELECT Description FROM Items WHERE ItemID=" + nItemID));

        // a customer copies the template customer 10; its number is no counter, so no identity
        Assert.Equal(20, DataBase.AddCustomer(20, "Web Customer"));
        // Adding customer 20 again returns 20 and leaves the first name in place.
        Assert.Equal(20, DataBase.AddCustomer(20, "Other name"));
        Assert.Equal("Web Customer", DataBase.GetCusName(20));
        Assert.Equal((byte)1, DataBase.GetDataByID("CUS_1", 20).Rows[0]["WebAccess"]);
    }

    [Fact]
    public void JobNumbersCountOnPerJobType()
    {
        new TestSite();
        // On a fresh site, type 0 takes 1 and type 3 then takes 2, since the two draw from one
        // sequence. Type 1 starts its own count at 1. Type 4 is the highest web order plus one: 1
        // with none, 8 after web order 7.
        Assert.Equal(1, DataBase.GetNextJobNo(0));
        Assert.Equal(2, DataBase.GetNextJobNo(3));     // invoices share the order numbers
        Assert.Equal(1, DataBase.GetNextJobNo(1));
        Assert.Equal(1, DataBase.GetNextJobNo(4));     // web orders: the highest one + 1
        AddJob(4, 7, DateTime.Today);
        Assert.Equal(8, DataBase.GetNextJobNo(4));
        // After the two numbers drawn for types 0 and 3, JobTypes row 10 holds 2 in its Name
        // column.
        Assert.Equal("2", DataBase.GetFieldT("SELECT [Name] FROM JobTypes WHERE JobType = 10"));
    }

    [Fact]
    public void ExecuteUpdateCountsRowsAndReturnsTheError()
    {
        new TestSite();
        int nJobID = AddJob(0, 5, DateTime.Today);
        AddJob(0, 6, DateTime.Today);
        Assert.Equal("", DataBase.UpdateJobStatus(nJobID, 2));
        Assert.Equal(2, DataBase.GetFieldI("SELECT Status FROM Jobs WHERE JobID=" + nJobID));
        int nRows = 0;
        // The table-qualified column in SET is accepted. Both type-0 jobs match, so nRows is 2 and
        // Paid sums to 2 × 1.25 = 2.5.
        Assert.Equal("", DataBase.ExecuteUpdate("UPDATE Jobs SET Jobs.Paid = 1.25 WHERE JobType = 0", ref nRows));
        Assert.Equal(2, nRows);
        Assert.Equal(2.5m, DataBase.GetFieldD("SELECT Sum(Paid) FROM Jobs"));
        // A failing statement returns its error text and sets the row count back to 0, and
        // ExecuteInsert gives 0 in place of an identity.
        Assert.NotEqual("", DataBase.ExecuteUpdate("UPDATE NoTable SET x = 1", ref nRows));
        Assert.Equal(0, nRows);
        Assert.Equal(0, DataBase.ExecuteInsert("INSERT INTO NoTable (x) VALUES (1)"));
    }

    [Fact]
    public void ValuesComeBackInJetTypes()
    {
        TestSite site = new TestSite();
        // The statement uses Jet literals: True for Yes/No, a date between # signs and a
        // double-quoted string. The call returns the new ShipID, 1.
        Assert.Equal(1, DataBase.ExecuteInsert("INSERT INTO ShippedItems (ShipBy, QtyShipped, Weight, ShipChargeAdded, Shipped, ShipAmt, Tracking) "
            + "VALUES (3, 250, 2.75, True, #3/9/2024 2:30:00 PM#, 9.95, \"1Z999\")"));

        DataRow back = DataBase.GetDataRow("SELECT * FROM ShippedItems");
        Assert.Equal(1, back["ShipID"]);
        Assert.Equal((byte)3, back["ShipBy"]);
        Assert.Equal(250, back["QtyShipped"]);
        Assert.Equal(2.75, back["Weight"]);
        Assert.Equal(true, back["ShipChargeAdded"]);
        Assert.Equal(new DateTime(2024, 3, 9, 14, 30, 0), back["Shipped"]);
        Assert.Equal(9.95m, back["ShipAmt"]);
        Assert.Equal("1Z999", back["Tracking"]);
        Assert.Equal(1, DataBase.GetFieldI("SELECT Count(*) FROM ShippedItems WHERE ShipChargeAdded = True"));

        // Jet's Integer; counts and the highest of a Long come back as Long
        site.Sql("CREATE TABLE Counters (N SMALLINT)");
        site.Sql("INSERT INTO Counters (N) VALUES (300)");
        // The cross join of one Counters row with one ShippedItems row makes Count 1.
        DataRow counts = DataBase.GetDataRow("SELECT N, Count(N) AS [Rows], Max(QtyShipped) AS [Most] FROM Counters, ShippedItems");
        Assert.Equal((short)300, counts["N"]);
        Assert.Equal(1, counts["Rows"]);
        Assert.Equal(250, counts["Most"]);
    }

    [Fact]
    public void AmpersandJoinsNullAsEmptyTextAndPlusKeepsNull()
    {
        new TestSite();
        int nJobID = AddJob(0, 41, DateTime.Today);
        Assert.Equal("Order 41", DataBase.GetJobTypeAndNo(nJobID));
        AddJob(2, 3, DateTime.Today);
        Assert.Equal("Template 3", DataBase.GetJobTypeAndNo(2));   // JobTypes names it Standard

        DataBase.ExecuteInsert("INSERT INTO Contacts (CusNo, [First], Email) VALUES (10, 'Ann', 'ann@example.com')");
        // & treats the Null Last as empty text, so the name is "Ann " with its trailing space.
        Assert.Equal("Ann ", DataBase.GetDataByID("BUYER_INFO", 1).Rows[0]["Name"]);
        // + with a Null operand gives Null, which GetFieldT returns as empty text; with two texts,
        // + joins them.
        Assert.Equal("", DataBase.GetFieldT("SELECT [First] + ' ' + [Last] FROM Contacts"));
        Assert.Equal("Ann!", DataBase.GetFieldT("SELECT [First] + '!' FROM Contacts"));

        // a job with no buyer: Contacts' columns are Null in the join
        DataRow row = DataBase.GetJobList("Jobs.JobType=0", true).Rows[0];
        // Both names are Null, and & around the space leaves a single space.
        Assert.Equal(" ", row["Ordered by"]);
        Assert.Equal(41, row["Order#"]);
    }

    [Fact]
    public void IifNestsAndGivesNullWithoutAFalsePart()
    {
        new TestSite();
        int nJobID = AddJob(0, 41, DateTime.Today);
        AddItem(nJobID, 1, 0, 10.5m);
        AddItem(nJobID, 1, 1, 0.005m);
        AddItem(nJobID, 2, 0, 0.005m);
        AddItem(nJobID, 3, 0, 0m);
        DataBase.ExecuteUpdate("UPDATE Items SET Status = 17 WHERE ItemNo = 3");

        DataTable list = DataBase.GetItemList("Jobs.JobType=0", true);
        // The four rows cover the nested IIF's branches: the price as text, Null for the sub item,
        // "No Charge" and "?".
        Assert.Equal(new object[] { "10.5", DBNull.Value, "No Charge", "?" }, Column(list, "Price"));
        Assert.Equal(new object[] { "41-1", "41-1", "41-2", "41-3" }, Column(list, "Item No"));
        Assert.Equal(new object[] { "Hold", "Hold", "Hold", "Done" }, Column(list, "Status"));

        DataTable items = DataBase.GetItemsTable(nJobID, 0, 0, false, true, false);
        // GetItemsTable numbers the sub item 1.1 after its item, where the list repeated 41-1.
        Assert.Equal(new object[] { "1", "1.1", "2", "3" }, Column(items, "Item#_w_40"));
    }

    [Fact]
    public void DatesFollowJet()
    {
        new TestSite();
        DateTime today = DateTime.Today;
        AddJob(0, 1, today);
        // Each job falls in exactly one filter: today, 45 days back, mid-June last year and three
        // years back.
        AddJob(0, 2, today.AddDays(-45));
        AddJob(0, 3, new DateTime(today.Year - 1, 6, 15));
        AddJob(0, 4, today.AddYears(-3));
        // jobsIn adds the filter that WebPage.GetDateFilter(n) gives to the type-0 condition and
        // returns the Order# column.
        Func<int, object[]> jobsIn = n => Column(DataBase.GetJobList("Jobs.JobType=0 and " + WebPage.GetDateFilter(n), false), "Order#");

        Assert.Equal(new object[] { 1 }, jobsIn(1));          // = #today#
        Assert.Equal(new object[] { 1 }, jobsIn(2));          // >= Date()-30
        Assert.Equal(new object[] { 2 }, jobsIn(3));          // between Date()-31 and Date()-60
        Assert.Equal(new object[] { 3 }, jobsIn(6));          // between #1/1# and #12/31# of last year
        Assert.Equal(new object[] { 4 }, jobsIn(8));          // < #1/1# two years ago
        // GetJobList gives DateIn as text in MM/dd/yyyy.
        Assert.Equal(today.ToString("MM/dd/yyyy"), DataBase.GetJobList("Jobs.JobNo=1", false).Rows[0]["DateIn"]);
    }

    [Fact]
    public void NamedParametersBindByPosition()
    {
        new TestSite();
        for (int nJobNo = 1; nJobNo <= 3; nJobNo++)
            AddJob(0, nJobNo, DateTime.Today);
        // Each call hands out the next link number, 1 then 2, and stores it on the job asked for;
        // job 2, never asked, keeps 0.
        Assert.Equal(1, DataBase.GetJobLinkID(3));
        Assert.Equal(2, DataBase.GetJobLinkID(1));
        Assert.Equal(new object[] { 2, 0, 1 }, Column(DataBase.GetDataTable("SELECT JobLinkID FROM Jobs ORDER BY JobID"), "JobLinkID"));
    }

    static object[] Column(DataTable table, string sName)
    {
        // Values are copied as they are, so Null stays DBNull.Value, and xUnit compares the arrays
        // item by item.
        object[] values = new object[table.Rows.Count];
        for (int i = 0; i < values.Length; i++)
            values[i] = table.Rows[i][sName];
        return values;
    }
}
