/*
 * Prices printing-job items from item rows and service definitions held in an OLE DB database, and
 * can write the computed cost, price and quantities back. The repricing entry points
 * (GetPriceList, PriceOneJob, RepriceJob, GetItemPrice, CompareCostPrice) all go through PriceIt.
 * PriceIt loads one item's rows, sorts each attached service into paper, press, wide-format medium
 * or printer, or finishing, and stores what it finds in instance fields. It then runs
 * CalcPaperQty, CalcPressQty and PriceService in that order, because each later step reads the
 * sheet, pass, impression and waste totals that the earlier ones leave in those fields. Totals
 * collect in m_cDefCost and m_cDefPrice and messages in PriceInfo, while CalculateTotal sums the
 * saved item prices into the job row with tax and balance.
 */
using System;
using System.IO;
using System.Web;
using System.Web.SessionState;
using System.Data;
using System.Data.OleDb;
using static DataSets;
using System.Collections;

/// <summary>
/// All per-item pricing state lives in fields rather than in parameters, and PriceIt resets it
/// through InitItemPricingMembers. One instance must therefore price one item at a time, and any
/// method that reads the fields must run after PriceIt has filled them.
/// </summary>
public class ItemPrice
{
	/// <summary>
	/// Added before a truncating cast to int, so the cast rounds up whenever the fraction is above
	/// 0.01: (int)(0.99 + 12.3) is 13, (int)(0.99 + 12.0) stays 12, and 12.005 gives 12.
	/// </summary>
	public         const    double ROUNDUP	= 0.99;
	/// <summary>
	/// Text and HTML log of what pricing did. PriceAllJobs starts it with a heading, and the other
	/// methods only append to it.
	/// </summary>
	private                   string      PriceInfo;
	/// <summary>
	/// ItemIDs of the item rows that PriceIt classified as paper and as press. When several rows of
	/// one kind exist, the last one read wins.
	/// </summary>
	private                    int        m_nPaperID;
	private                    int        m_nPressID;
	/// <summary>
	/// Service number of the press, used only to pick its row in ServiceDiffTables.
	/// </summary>
	private                    int        m_nPressSerNo;
	private                    int        m_nDocType;
	private                    int        m_nPriceLevel;
	/// <summary>
	/// Taken from the main row's Opt2. When nonzero, PriceIt rounds the total up to a step read
	/// from CustomerAlerts.
	/// </summary>
	private                    int        m_nRoundPrice;
	/// <summary>
	/// Charge quantity from the main row, at least 1, which a positive nNewQty replaces before the
	/// quantity steps run.
	/// </summary>
	private                    int        m_nItemQty;
	private                    int        m_nItemSheets;
	/// <summary>
	/// Plates sum the Out field of every plate service. Dummy plates are those whose service has
	/// QtyBy 0, and they are subtracted wherever real plates are needed.
	/// </summary>
	private                    int        m_nPlates, m_nDummyPlates;
	private                    int        m_nSheetsSet,  m_nPagesSet;
	private                    int        m_nStdSzSheets;
	private                    int        m_nRunSzSheets;	// Press & Finish Runsize with Waste
    private                    int        m_nFinSzSheets;	// Flat Size Sheets
	private                    int        m_nRunSzNoWaste;
	private                    double     m_dPapCaliper;
	private                    double     m_dPapSetup, m_dPapSpeed; 
	/// <summary>
	/// Coverage, register, bleed and print-as codes from the paper or medium row. Coverage and
	/// register also serve as row offsets into the job difference table and as factors in the
	/// built-in waste formula.
	/// </summary>
	private                    int        m_nCov, m_nReg, m_nBleed, m_nPrintAs;
	private                    int        m_nImpressions;
	private                    int        m_nPasses, m_nRunLength;
	/// <summary>
	/// Highest sides index over all papers. DoPriceTable uses it as the price-table column when
	/// columns break by sides.
	/// </summary>
	private                    int        m_nSidesColumn, m_nColorHead, m_nWash, m_nMix;
	/// <summary>
	/// True when the press service's TimeBy says to use the paper's setup time and speed instead of
	/// the press's own setup slots and run table.
	/// </summary>
	private                    bool       m_bUsePapStds;
	private                    int        m_nUseWasteBy;
	private                    bool       m_b2Sides;
	private                    int        m_nSides;
	private                    bool       m_bDigital;
	/// <summary>
	/// Press setup time and speed-reduction percent that CalcPaperWaste collects from the paper
	/// difference rows. CalcPaperQty turns the percent into an average over all papers.
	/// </summary>
	private                    double     m_dPapDifSetup;
	private                    int        m_nPapDifPercent;
	/// <summary>
	/// The press service's SetTime and ImpHour, reused as setup waste per plate and as percent run
	/// waste when the press waste method is UseServiceWaste.
	/// </summary>
	private                    double     m_dUseSetWaste, m_dUseRunWaste;
	/// <summary>
	/// Finishing waste summed from every non-paper, non-press service with WasteBy above 0. PriceIt
	/// caps these sums with row 20 of the waste table.
	/// </summary>
	private                    int        m_nFinSetWaste;
	private                    double     m_dFinWPercent;
	private                    float      m_fWidth, m_fHeight;

	/// <summary>
	/// Set when the main row's Mix is above 0. A locked item with a stored cost and price and no
	/// price table returns those values untouched, and GetPriceList stops after one quantity.
	/// </summary>
	private                    bool       m_bPriceLocked;
	private                    int        m_nWasSavedAs;
	/// <summary>
	/// Item totals in currency. The value -0.0001 marks "priced, nothing to charge", which keeps it
	/// apart from the 0 left after a failure.
	/// </summary>
	private                    decimal    m_cDefCost;
	private                    decimal    m_cDefPrice;
	/// <summary>
	/// When nonzero, DoPriceTable prices the whole item from the ServicePriceTables row with this
	/// SerNo and Opt1 = 1.
	/// </summary>
	private                    int        m_nPriceTableID; // ItemsRow.Out
	private                    int        m_nMediumID;
	private                    int        m_nPrinterID;
	/// <summary>
	/// Wide-format figures. Ups comes from the medium row, and the totals come from GetMatSizeQty
	/// or from the run sheets times the item size.
	/// </summary>
	private                    int        m_nUps;
	private                    int        m_nTotWidth;
	private                    int        m_nTotHeight;
	private                    int        m_nTotArea;
	private                    int        m_nPrintArea;

	// Pricing Tables
	private        DataTable     m_MarkupTbl;
	/// <summary>
	/// Row 0 holds run-length levels per column, the numbered rows hold setup waste in column 0 and
	/// waste per level after it, and row 20 holds the caps. Code reads row 20, so the table needs
	/// at least 21 rows.
	/// </summary>
	private        DataTable     m_WasteTbl;
	private        DataTable     m_SerDiffTbl;
	/// <summary>
	/// Rows 1 to 19 are filled by OpenDiffTable. Columns 1 to 4 are read as setup time, speed
	/// reduction percent, setup waste and run waste percent.
	/// </summary>
	private        int[,]        m_PapDiff;
	/// <summary>
	/// Same four columns as m_PapDiff, with column 0 holding a threshold. Row m_nSumRow collects
	/// the rows that apply to the job, and row m_nLimitRow caps that sum.
	/// </summary>
	private        int[,]        m_JobDiff;
	/// <summary>
	/// Nine pairs of run length and percent speed adjustment, read by GetSpeedAdj.
	/// </summary>
	private        int[,]        m_SpeedTbl;
	private        int           m_nSumRow;
	private        int           m_nLimitRow;
	private        int[]         m_SetTbl;
	private        int[]         m_RunTbl;
	/// <summary>
	/// The first index is the quantity-break row, and entry [r, 0] is that row's break quantity.
	/// The second index is the column, and entry [0, c] is that column's level. The cells hold
	/// prices that DoPriceTable divides by 10000.
	/// </summary>
	private        int[,]        m_PriceTbl   = null;	// Price Table Array [cols, rows]

	// Data for this Item
	private        ServicesDataTable SerTable;
	/// <summary>
	/// One ItmSerRow per service row of the item, in query order. Every service is priced in this
	/// order, and CompareCostPrice reads the computed values from it.
	/// </summary>
	private        ArrayList         ItmSerList;

	/// <summary>
	/// Returns one table of quantity and price rows for a job item, in one of three modes. If the
	/// lookup clears bPrice or no quantity is given, it lists stored prices with sub-items grouped.
	/// For "0" it lists every stored row as is. Otherwise it reprices at each comma-separated
	/// quantity.
	/// </summary>
	public DataSet GetPriceList(string sJobType, string sJobItemNo, string sQuantity)
	{
		string[] sQuantList = Functions.Split(sQuantity, ",", true);
		int      nQty       = Functions.ToInt(sQuantList[0]);
		DataSet  set        = new DataSet(sJobType + "_Item_" + sJobItemNo);
		DataTable table     = new DataTable("PriceRow");
		set.Tables.Add(table);
		table.Columns.Add("Quantity",  System.Type.GetType("System.Int32"));
		table.Columns.Add("Price",     System.Type.GetType("System.Decimal"));
		table.Columns.Add("Each",      System.Type.GetType("System.Decimal"));
		table.Columns.Add("ItemNo",    System.Type.GetType("System.Byte"));
		table.Columns.Add("Description",  System.Type.GetType("System.String"));
		bool     bPrice     = true;
		int      nJobType   = DataBase.JobTypeNo(sJobType);
		DataTable servtable = DataBase.GetItemsByJobNo(sJobItemNo, nQty, nJobType, ref bPrice);
		// With no rows, the result is one row with zero price whose description is the item number
		// text.
		if (servtable.Rows.Count == 0)
		{
			AddPriceRow(table, nQty, 0, 0, sJobItemNo);
			return set;
		}

		byte     nLastItemNo    = 0;
		int      nChgQty        = 0;
		int      nLastChgQty    = 0;
		string   sDescription   = "";
		string   sLastDescript  = "";
		byte     nItemNo        = 0;
		byte     nSubNo         = 0;
		decimal  cPrice         = 0;
		decimal  cTotalPrice    = 0;
		DataRow  row            = servtable.Rows[0];

		if (!bPrice || sQuantity == "")
		{
			// A SubNo 0 row is emitted directly, while rows with SubNo above 0 are summed and
			// emitted as one row when the next item or SubNo 0 row starts. For rows (1,0,$10),
			// (2,1,$5), (2,2,$3), (3,0,$7) this gives $10, $8 and $7.
			for (int n = 0; n < servtable.Rows.Count; n++)
			{
				row  = servtable.Rows[n];
				nItemNo     = (byte)row["ItemNo"];
				nSubNo      = (byte)row["SubNo"];
				cPrice      = (decimal)row["Price"];
				nChgQty     = (int)row["ChargeQty"];
				sDescription= row["Description"].ToString();
				if (cTotalPrice > 0)
				{
					if (nSubNo == 0 || nLastItemNo != nItemNo)
					{
						AddPriceRow(table, nLastChgQty, cTotalPrice, nLastItemNo, sLastDescript);
						cTotalPrice = 0;
					}
				}
				if (nSubNo == 0)
					AddPriceRow(table, nChgQty, cPrice, nItemNo, sDescription);
				else
				{
					cTotalPrice += cPrice;
				}
				// Only SubNo 0 or 1 rows set the label, so a grouped row takes its quantity and
				// the text before the first '|' from its first part.
				if (nSubNo <= 1)
				{
					string[] strings = Functions.Split(sDescription, "|", true);
					nLastChgQty = nChgQty;
					sLastDescript = strings[0];
				}
				nLastItemNo = nItemNo;
			}

			// Emits the last group, which no following row has flushed.
			if (cTotalPrice > 0) 
				AddPriceRow(table, nLastChgQty, cTotalPrice, nLastItemNo, sLastDescript);

		}
		else if (sQuantity == "0")
		{
			for (int n = 0; n < servtable.Rows.Count; n++)
			{
				row = servtable.Rows[n];
				AddPriceRow(table, (int)row["ChargeQty"], (decimal) row["Price"], (byte) row["ItemNo"], row["Description"].ToString());
			}
		}
		else
		{
			// Each positive quantity sums the default price of every sub-row. If any sub-row fails
			// to price, that quantity gets a zero total.
			foreach (string s in sQuantList)
			{
				nQty = Functions.ToInt(s);
				cTotalPrice = 0;
				if (nQty > 0)
				{
					for (int n = 0; n < servtable.Rows.Count; n++)
					{
						row = servtable.Rows[n];
						int  nJobID  = (int)row["JobID"];
						nItemNo  = (byte)row["ItemNo"];
						nSubNo   = (byte)row["SubNo"];
						nLastItemNo = nItemNo;
						if (PriceIt(nJobID, nItemNo, nSubNo, nQty, 0, false))
						{
							cTotalPrice += m_cDefPrice;
						}
						else
						{
							cTotalPrice = 0;
							break;
						}
					}

					// Quantity rows carry no item number or description, so those columns stay
					// empty.
					AddPriceRow(table, nQty, cTotalPrice);
					// Stops after this row when the last PriceIt found the price locked, and caps
					// the list at 10 rows.
					if (m_bPriceLocked || table.Rows.Count >= 10)
						break;
				}
			}
		}

		return set;
	}

	/// <summary>
	/// Each is price divided by quantity to four places, set only when both are positive, so 125.00
	/// for 500 gives 0.25. ItemNo and Description stay empty for 0 and "", and the description is
	/// HTML-encoded.
	/// </summary>
	public void AddPriceRow(DataTable table, int nQty, decimal dPrice, byte nItemNo = 0, string sDesc = "")
	{
		 DataRow row  = table.NewRow();
		 row["Quantity"] = nQty;
		 row["Price"]    = dPrice;
		 if (nQty > 0 && dPrice > 0) 
			row["Each"] = (System.Math.Round(dPrice / (decimal)nQty, 4));
		 if (nItemNo > 0) 
			row["ItemNo"] = nItemNo;
		 if (sDesc != "") 
			row["Description"] = WebPage.Encode(sDesc);
		 table.Rows.Add(row);
	}

    // Reprice All Jobs
	public string PriceAllJobs(string sJobType)
	{
		// Starts the log with a heading, then adds each job's number and its comparison table in
		// job-number order.
		int nJobType = DataBase.JobTypeNo(sJobType);
		PriceInfo    = string.Format("<h2>Price All {0}s</h2><br/>", sJobType);
		string sql         = string.Format("SELECT JobID, JobNo FROM Jobs WHERE JobType = {0} ORDER BY JobNo", nJobType);
		DataTable dt       = DataBase.GetDataTable(sql, "dataset");
		foreach (DataRow row in dt.Rows)
        {
			PriceInfo += string.Format("<h3>{0}</h3>", row["JobNo"]);
			PriceInfo += PriceOneJob((int) row["JobID"]);
        }
		return PriceInfo;
	}

	/// <summary>
	/// Reprices each main row (SerNo 0) of the job in memory without saving, and SetPriceDiff
	/// records new values against stored ones. The CCur(0) columns exist only to hold those
	/// results.
	/// </summary>
	public string PriceOneJob(int nJobID)
	{
		string  sql  = "SELECT ItemNo, SubNo, Cost, CCur(0) as NewCost, CCur(0) as CostDif, Price, CCur(0) as NewPrice, CCur(0) as PriceDif FROM Items";

		sql += " WHERE SerNo = 0 and JobID = " + nJobID;
		sql += " ORDER BY ItemNo, SubNo";
		DataTable dt  = DataBase.GetDataTable(sql, "dataset");
		foreach (DataRow row in dt.Rows)
        {
			PriceIt(nJobID, (byte)row["ItemNo"], (byte)row["SubNo"]);
			SetPriceDiff(row);
		}
		return Functions.ToHtmlTable(dt);
	}

	public decimal RepriceJob(int nJobID)
	{
		// A zero or unknown job id returns 0 and touches nothing.
		if (nJobID == 0 || DataBase.GetFieldI("SELECT JobID FROM Jobs WHERE JobID=" + nJobID) == 0)
		{
			return 0;
		}
		string sql  = string.Format("SELECT ItemNo, SubNo, ActualQty, ChargeQty, Mix, Regis, Out, Price FROM Items WHERE SerNo = 0 and JobID = {0} ORDER BY ItemNo, SubNo"
									, nJobID);
		DataTable dt  = DataBase.GetDataTable(sql, "dataset");
		foreach (DataRow row in dt.Rows)
		{
			// Mix above 0 means locked. Regis equal to RegPriceType.Price means the stored price
			// was entered by hand.
			bool bLocked    = (byte)row["Mix"] > 0;
			bool bItemSaved = (byte)row["Regis"] == (byte)RegPriceType.Price;
			int  nOut       = (int)   row["Out"];
			decimal cPrice  = (decimal)row["Price"];
			// A hand-entered price is passed on as the target, so PriceIt scales the services to
			// keep it.
			decimal cSetPrice = bItemSaved ? cPrice : 0;
			// A locked row with a nonzero price and no price table (Out 0) is left alone. Every
			// other row is repriced and saved.
			if (!bLocked || cPrice == 0 || nOut != 0)
			{
				PriceIt(nJobID, (byte)row["ItemNo"], (byte)row["SubNo"], 0, cSetPrice, true);
			}
		}
		return CalculateTotal(nJobID);
	}

	/// <summary>
	/// Opens the job row through an adapter with a command builder, so the changes written to
	/// jobrow below can be saved with adapt.Update.
	/// </summary>
	public decimal CalculateTotal(int nJobID)
	{
		string sql   = string.Format("SELECT * FROM Jobs WHERE JobID={0}", nJobID);
		OleDbConnection conn = new OleDbConnection(DataBase.GetConnectionString());
		conn.Open();
		OleDbCommand     comm  = new OleDbCommand(sql, conn);
		OleDbDataAdapter adapt = new OleDbDataAdapter(comm);
		OleDbCommandBuilder bld= new OleDbCommandBuilder(adapt);
		JobsDataTable   jobtable  = new JobsDataTable();

		// An unknown job returns 0 without changes.
		if (adapt.Fill(jobtable) == 0)
		{
			conn.Close();
			return 0;
		}

		sql = string.Format("SELECT Count(ItemNo) FROM Items WHERE JobID = {0} and SerNo = 0", nJobID);
		int nNoItems = DataBase.GetFieldI(sql);
		// Counts main rows whose price is exactly 0. Rows marked -0.0001 are not counted, so
		// "nothing to charge" rows do not block the subtotal.
		int nNoPrices= DataBase.GetFieldI(sql + " and Price = 0");
		DataBase.RunSQL(string.Format("SELECT * FROM Items WHERE JobID = {0} and SerNo = 0", nJobID));

		JobsRow jobrow   = (JobsRow) jobtable.Rows[0];

		jobrow.Cost      = 0;
		jobrow.Subtotal  = 0;
		jobrow.Taxable   = 0;
		jobrow.Taxable2  = 0;
		jobrow.Tax       = 0;
		jobrow.Tax2      = 0;

		if (nNoItems == 0)
		{
			// The 0.0001 subtotal is a marker, and the balance below treats it as 0.
			jobrow.Subtotal  = 0.0001M;	// Don't print $0.00 on Quote or Online Quote
		}
		else
		{
			// When No Prices Done Yet, the Tax should not be Calculated
			sql = string.Format("SELECT Sum(Price) FROM Items WHERE JobID = {0} and SerNo = 0 and (Price < -0.0001 OR Price > 0.0001)", nJobID);
			// The sum skips the ±0.0001 markers.
			jobrow.Subtotal  = DataBase.GetFieldD(sql);
			// Replace changes every "Price", the WHERE clause included, so cost is summed over
			// rows whose cost is outside ±0.0001.
			string sqlc      = sql.Replace("Price", "Cost");
			jobrow.Cost      = DataBase.GetFieldD(sqlc);

			// One unpriced item zeroes the subtotal, and tax is not calculated.
			if (nNoPrices > 0)
			{
				jobrow.Subtotal = 0;
			}
			else if (jobrow.Subtotal == 0)
			{
				// Quote or Phone Quote
				jobrow.Subtotal = 0.0001M;
			}
			else
			{
				decimal cTax, cTax2, cTaxable, cTaxable2;
				// Only main rows with Bleed = 0 go into the taxable amount. The same amount starts
				// both the first and the second tax base.
				cTaxable      = DataBase.GetFieldD(sql + " and Bleed = 0");
				cTaxable2     = cTaxable;						// Second Tax
				cTax          = 0;
				cTax2         = 0;
				DataBase.CalculateTax(ref cTaxable, jobrow.Shipping, 0, jobrow.TaxNo, ref cTax, ref cTaxable2, ref cTax2);
				jobrow.Taxable   = cTaxable;
				jobrow.Taxable2  = cTaxable2;
				jobrow.Tax       = cTax;
				jobrow.Tax2      = cTax2;
			}
		}
		// Markers of 0.0001 or less count as 0 in the balance.
		decimal cSubtotal      = (jobrow.Subtotal > 0.0001M) ? jobrow.Subtotal : 0;
		jobrow.Balance   = cSubtotal + jobrow.Discount + jobrow.Shipping + jobrow.Postage + jobrow.Tax + jobrow.Latefee
							   + jobrow.Paid + jobrow.Writeoff;
		try
		{
			// Errors while saving are ignored, and the computed subtotal is returned either way.
			adapt.Update(jobtable);
		}
		catch(Exception)
		{
		}

		conn.Close();
		return jobrow.Subtotal;
	}

	/// <summary>
	/// Writes the totals from the last PriceIt, new minus stored, into the CCur(0) columns. A
	/// failed PriceIt leaves totals of 0, so the difference is then minus the stored value.
	/// </summary>
	public void SetPriceDiff(DataRow row)
	{
		row["NewCost"]  = m_cDefCost.ToString();
		row["NewPrice"] = m_cDefPrice.ToString();
		decimal cost    = m_cDefCost - (decimal) row["Cost"];
		decimal price   = m_cDefPrice- (decimal) row["Price"];
		row["CostDif"]  = cost.ToString();
		row["PriceDif"] = price.ToString();
	}

	/// <summary>
	/// Sums each row's default price at the new quantity. Any failure or a null table gives 0.
	/// </summary>
	public decimal GetItemPrice(int nItemID, int nNewQty)
	{
		DataTable dt = DataBase.GetItemTable(nItemID, true, false, true, true);
		decimal cTotal   = 0;
		if (dt != null)
		{
			for (int n = 0; n < dt.Rows.Count; n++)
			{
				DataRow row = dt.Rows[n];
				int  nJobID  = (int)row["JobID"];
				int  nItemNo = (byte)row["ItemNo"];
				int  nSubNo  = (byte)row["SubNo"];
				if (PriceIt(nJobID, nItemNo, nSubNo, nNewQty, 0, false))
				{
					cTotal += m_cDefPrice;
				}
				else
				{
					cTotal = 0;
					break;
				}
			}
		}
		return cTotal;
	}

	/// <summary>
	/// Prices one item at a new quantity without saving and lists every service with stored and new
	/// values. The main row takes the item totals, and service rows are matched to ItmSerList by
	/// ItemID. The table is appended to PriceInfo.
	/// </summary>
	public void CompareCostPrice(int nJobID, int nItemNo, int nSubNo, int nNewQty)
	{
		PriceIt(nJobID, nItemNo, nSubNo, nNewQty);
		string sql   = string.Format(@"SELECT IIF(Items.SerNo=0, Items.Description, ServiceCategories.CatName & ': ' & Services.Name) as [Service],
					Items.ActualTime, Items.ChargeTime, Items.TimeCost, Items.ActualQty, Items.ChargeQty, Items.MatCost,
					Items.Cost, CCur(0) as NewCost, CCur(0) as CostDif, Items.Price, CCur(0) as NewPrice, CCur(0) as PriceDif,
					ServiceCategories.CatNo as [CatNo_HIDE], Items.SerNo as [SerNo_HIDE], Items.ItemID as [ItemID_HIDE]
				FROM ServiceCategories INNER JOIN (Items INNER JOIN Services ON Items.SerNo = Services.SerNo) ON ServiceCategories.CatNo = Services.CatNo
				WHERE Items.JobID = {0} AND Items.ItemNo = {1} AND Items.SubNo = {2} AND Items.SerNo > -1
				ORDER BY Items.SortNo, ServiceCategories.SortNo, Services.SortNo, Services.Name", nJobID, nItemNo, nSubNo);
		DataTable dt  = DataBase.GetDataTable(sql, "dataset");

		foreach (DataRow row in dt.Rows)
		{
			if ((int)row["SerNo_HIDE"] == 0)
			{
				// Main Item
				SetPriceDiff(row);
			}
			else
			{
				foreach (ItmSerRow isr in ItmSerList)
				{
					if (isr.itm.ItemID == (int)row["ItemID_HIDE"])
					{
						row["NewCost"]  = isr.itm.Cost.ToString();
						row["NewPrice"] = isr.itm.Price.ToString();
						row["CostDif"]  = (isr.itm.Cost  - (decimal) row["Cost"] ).ToString();
						row["PriceDif"] = (isr.itm.Price - (decimal) row["Price"]).ToString();
					}
				}
			}
		}
		PriceInfo  += Functions.ToHtmlTable(dt); 
	}

    // * Price It ***
	private bool PriceIt(int nJobID, int nItemNo, int nSubNo, int nNewQty = 0, decimal cNewPrice = 0, bool bSaveResult = false)
	{
		// The pricing state belongs to this instance and is reset here for each item.
		InitItemPricingMembers();
		// Returns true with totals in m_cDefCost and m_cDefPrice. It returns false when the item
		// has no rows, a service is missing, any service cannot be priced, or saving fails. A
		// positive nNewQty replaces the quantity, a positive cNewPrice is spread over the
		// services, and bSaveResult writes the rows back through the command builder.
		ItemsDataTable    itms     = new ItemsDataTable();
		OleDbConnection   conn     = new OleDbConnection(DataBase.GetConnectionString());
		conn.Open();
		//  Fill Data Table with Result Set
		string  sql     = string.Format(@"SELECT * FROM Items WHERE JobID={0} and ItemNo={1} and SubNo={2} and SerNo > -1 ORDER BY ItemNo, SubNo, SerNo, SortNo"
                                       , nJobID, nItemNo, nSubNo);
		OleDbCommand    comm    = new OleDbCommand(sql, conn);
		OleDbDataAdapter adapt  = new OleDbDataAdapter(comm);
		OleDbDataAdapter subadapt = new OleDbDataAdapter();
		OleDbCommandBuilder bld = new OleDbCommandBuilder(adapt);

		// No rows means nothing to price, and the totals stay 0.
		if (adapt.Fill(itms) == 0)
		{
			conn.Close();
			return false;
		}

		string sQty           = "";
		int nPapCatNo         = 0;
		int nPapOut           = 0;

		// Classify Items & Services in Job by Kind
		foreach (ItemsRow item in itms.Rows)
		{
			// Rows are ordered by SerNo, so the main row (SerNo 0) is read first and its quantity
			// and sizes are set before any service is classified.
			int nSerNo = item.SerNo;
			if (nSerNo == 0)
			{
				// Max(1, …) keeps the quantity and sheet count usable as divisors later on.
				m_nItemQty            = Math.Max(1, item.ChargeQty);
				m_nItemSheets         = Math.Max(1, item.Sheets);
				// The main row's Side2 holds the price level, Out the price table id, Opt1 the
				// document type and Opt2 the rounding flag.
				m_nPriceLevel         = item.Side2;
				m_nPriceTableID       = item.Out;	
				m_nDocType            = item.Opt1;
				m_nRoundPrice         = item.Opt2;
				m_fWidth              = item.Width;
				m_fHeight             = item.Height;
				m_bPriceLocked        = item.Mix > 0;
				m_nWasSavedAs         = item.Regis;
				// A locked item with stored cost and price and no price table returns them at
				// once. It ignores nNewQty and cNewPrice and saves nothing.
				if (m_bPriceLocked && item.Cost > 0 && item.Price > 0 && m_nPriceTableID==0)
				{
					m_cDefCost        = item.Cost;
					m_cDefPrice       = item.Price;
					conn.Close();
					return true;
				}
				continue;
			}
            string query          = string.Format("SELECT * FROM Services WHERE SerNo={0}", nSerNo);
            subadapt.SelectCommand = new OleDbCommand(query, conn);
            // Fill adds each service to SerTable, where Rows.Find locates it by SerNo. A missing
            // service ends pricing with false.
            if (subadapt.Fill(SerTable) == 0)
            {
                PriceInfo += " - Not found: " + query;
                conn.Close();
                return false;
            }
            ServicesRow  svc  = (ServicesRow)SerTable.Rows.Find(nSerNo);
            // Every service row is paired and queued before classification, so each kind,
            // finishing included, is priced in step 3.
            ItmSerRow    isr  = AddItemSerRow(item, svc);
			if (IsPAPER(svc.CatNo))
			{
				m_nPaperID            = item.ItemID;
				m_nCov                = item.Covrg;
				m_nReg                = item.Regis;
				m_nBleed              = item.Bleed;
				m_nPrintAs            = item.PrtAs;
				if (item.Side1 > 0 && item.Side2 > 0)
					m_b2Sides         = true;
				nPapCatNo             = svc.CatNo;
				m_dPapSetup           = svc.SetTime;
				m_dPapSpeed           = svc.ImpHour;
				// The run-size text taken from the paper note feeds the sheet-size difference
				// lookup in OpenDiffTable.
				isr.ParsePaperNote();
				sQty                  = isr.m_sRunSz;
			}
            else if (IsWIDE_MEDIUM(svc.CatNo))
            {
                m_nMediumID       = item.ItemID;
                m_nUps            = item.Up;
                m_nCov            = item.Covrg;
                m_nReg            = item.Regis;
                m_nBleed          = item.Bleed;
                if (item.Side1 > 1) m_b2Sides = true;
            }
            else if (IsPRINT(svc.CatNo))
			{
				m_nPressID            = item.ItemID;
				m_nPressSerNo         = item.SerNo;
				m_nWash               = item.Wash;
				m_nMix                = item.Mix;
				m_nColorHead          = svc.Colors;
				m_nUseWasteBy         = svc.WasteBy;
				m_dUseSetWaste        = svc.SetTime;
				m_dUseRunWaste        = svc.ImpHour;
				m_bUsePapStds         = svc.TimeBy == (byte)TimeBy.UsePaperStandards;
				m_bDigital            = IsDIGIT(svc.CatNo);
				// Scans the five setup slots, four columns each starting at SetFor1, for the slot
				// whose kind is 2. The column after it becomes nPapOut, so a time of 150 there
				// gives a paper setup of 1.5.
				if (!m_bUsePapStds)
				{
					int nCol = SerTable.Columns["SetFor1"].Ordinal;			// Get Column Number
					int nColQty = SerTable.Columns["QBreak1"].Ordinal;
					for (int n = 0; n < 5; n++)
					{
						if ((int) svc[nCol] == 2)	// Setup for Price/Paper
						{
							nPapOut = (int) svc[nCol+1];
							break;
						}
						nCol += 4;
					}
				}
			}
            else if (IsWIDE_PRINTER(svc.CatNo))
            {
                m_nPrinterID      = item.ItemID;
            }
            else
            {  
			    // Finishing & Other
			    if (IsPlate(svc.CatNo))
			    {
				    // Plate count is the sum of Out, and plates of a service with QtyBy 0 are
				    // counted as dummies.
				    m_nPlates        += item.Out;
				    m_nDummyPlates   += (svc.QtyBy > 0) ? 0 : item.Out;
			    }
			    // Finishing services that carry waste add SetTime as setup sheets and ImpHour as a
			    // percentage.
			    if (svc.WasteBy > 0)
			    {
				    m_nFinSetWaste   += (int)svc.SetTime;
				    m_dFinWPercent   += svc.ImpHour;
			    }
			}
		}

		// Loaded for every item. Row 0 holds cost levels and each later row holds markup
		// percentages, as GetMarkup reads them.
		m_MarkupTbl  = DataBase.GetDataTable("SELECT Markup1, Markup2, Markup3, Markup4, Markup5, Markup6, Markup7, Markup8, Markup9 FROM MarkupTable ORDER BY [No]",
			"dataset");

		// Reset Default Printing Quantities
		if (m_nPaperID > 0)
		{
			if (!m_bUsePapStds)
				m_dPapSetup       = 0.01 * nPapOut;		// Setup/Paper Number is Set Time

			// Get Waste Table Properties from DefaultsTable
			m_WasteTbl   = DataBase.GetDataTable("SELECT Setup, Waste1, Waste2, Waste3, Waste4, Waste5, Waste6, Waste7  FROM WasteTable ORDER BY [Level]", 
				"dataset");
	
			// Fills the paper and job difference tables and the speed table for the press. Without
			// a press, or without its row, the arrays stay zero.
			OpenDiffTable(m_nPressSerNo, nPapCatNo, sQty);

			// Get Max Setup Waste & Min Percent Waste from DefaultsTable
			int   nMaxSetWaste   = (int)  m_WasteTbl.Rows[20][0];
			double dMinPercWaste = (int)  m_WasteTbl.Rows[20][1] * 0.01;
			if (nMaxSetWaste > 0 && m_nFinSetWaste > nMaxSetWaste)
				m_nFinSetWaste   = nMaxSetWaste;
			if (dMinPercWaste > 0 && m_dFinWPercent > dMinPercWaste)
				m_dFinWPercent   = dMinPercWaste;
		}

		// Set Quantity of Item
		if (nNewQty > 0)
			m_nItemQty    = nNewQty;

		// 1: CALCULATE Paper Qty 
		CalcPaperQty();

		// 2: Press Setup & Run
		CalcPressQty(GetItemSerRow(m_nPressID));

		// 3: Price All Services
		bool bAllPriced = true;
		// CalcPressQty has already set the press quantity and CalcPaperQty the paper quantities.
		// PriceService computes the others in CalcSerQty.
		foreach (ItmSerRow isr in ItmSerList)
		{
			PriceService(isr);
			// A price of exactly 0 means the service could not be priced. Cost or price marked
			// -0.0001 stays out of the totals.
			if (isr.itm.Price == 0)
			{
				bAllPriced = false;
				PriceInfo += " - could not price " + isr.ser.Name;
			}
			if (isr.itm.Cost  != (-0.0001M)) // PriceService() to indicate 'no cost'
				m_cDefCost += isr.itm.Cost;
			if (isr.itm.Price != (-0.0001M))
				m_cDefPrice+= isr.itm.Price;
		}

		// One unpriced service zeroes both totals and returns false before anything is saved.
		if (!bAllPriced)
		{
			m_cDefCost   = 0;
			m_cDefPrice  = 0;
			conn.Close();
			return false;
		}

		// A fully priced item with nothing to charge gets the -0.0001 marker, so it differs from
		// the 0 a failure leaves.
		if (m_cDefCost == 0)
			m_cDefCost   = -0.0001M;
		if (m_cDefPrice == 0)
			m_cDefPrice  = -0.0001M;

		if (m_cDefPrice > (-0.0001M) && m_nRoundPrice > 0)
		{
			// Needs exactly two alert rows: comma lists of revenue limits and of round-off steps,
			// both in cents because revenue is price times 100. The step kept is the last positive
			// pair up to the first limit above revenue. For limits "10000,100000" and steps
			// "100,500", $123.45 picks 500 and rounds up to $125.00.
			DataTable dtAlert  = DataBase.GetDataTable("SELECT AlertText FROM CustomerAlerts WHERE CusNo = 0 AND AlertType = 254", "dataset");	// RoundOff
			if (dtAlert.Rows.Count == 2)
			{
				string sRoundOff0 = dtAlert.Rows[0][0].ToString();
				string sRoundOff1 = dtAlert.Rows[1][0].ToString();
				string[] sRound0   = Functions.Split(sRoundOff0, ",", false);
				string[] sRound1   = Functions.Split(sRoundOff1, ",", false);
				Int64 nRevenue = (Int64) ((double)m_cDefPrice * 100);
				int  nPriceMax = 0;
				if (sRound0.GetLength(0) == sRound1.GetLength(0))
				{
					for (int n = 0; n < sRound0.GetLength(0); n++)
					{
						int nRevLimit = Functions.ToInt(sRound0[n]);
						int nLevel  = Functions.ToInt(sRound1[n]);
						if (nRevLimit > 0 && nLevel > 0)
							nPriceMax = nLevel;
						if (nRevLimit > nRevenue)
							break;
					}
				}
				if (nPriceMax > 0)
				{
					Int64 nLevel = (Int64) ((double) nRevenue / (double) nPriceMax + 0.9999);
					decimal cRev =  (decimal)((double)nPriceMax * (double)nLevel * 0.01);
					SetItemPrice(cRev);
				}
			}
		}

		// Keeps the price after rounding but before the price table and any target price, for the
		// SavedAs comparison below.
		decimal cRevPrice     = m_cDefPrice;

		// 4: PriceTable
		bool bDoPriceTable    = (m_nPriceLevel == (int)PriceLevels.PL_USE_TABLE && m_nPriceTableID != 0);
		// The main row is wrapped without a service row, so DoPriceTable reads the item's own
		// table (Opt1 = 1). Its result replaces any cNewPrice the caller passed.
		if (bDoPriceTable)
		{
			foreach (ItemsRow itm in itms.Rows)
			{
			 if (itm.SerNo == 0)
			 {
				ItmSerRow itmRow      = new ItmSerRow();
				itmRow.itm        = itm;
				cNewPrice = DoPriceTable(itmRow);
			 }
			}
		}

		// SetItemPrice changes nothing unless cNewPrice is positive and differs from the current
		// total.
		SetItemPrice(cNewPrice);

		// Save
		foreach (ItemsRow itm in itms.Rows)
		{
			if (itm.SerNo == 0)
			{
				// Regis records how the computed price compares with the price stored before this
				// run. The new quantity, cost and price are then written to the main row.
				if (cRevPrice == m_cDefPrice)
					itm.Regis    = (byte)SavedAs.SavedDefault;
				else if (cRevPrice < itm.Price)
					itm.Regis    = (byte)SavedAs.SavedMore;
				else
					itm.Regis    = (byte)SavedAs.SavedLess;
				itm.ChargeQty    = m_nItemQty;
				itm.Cost         = m_cDefCost;
				itm.Price        = m_cDefPrice;
				continue;
			}

			ItmSerRow isr    = GetItemSerRow(itm.ItemID);
			itm.ItemArray    = isr.itm.ItemArray;
		}

		// Only repricing with bSaveResult writes to the database. A failed update returns false
		// but leaves the computed totals in the fields.
		if (bSaveResult)
		{
			try
			{
				adapt.Update(itms);
			}
			catch (Exception)
			{
				conn.Close();	
				return false;
			}
		}

		conn.Close();

		return true;
	}

    // Calculate Paper Qty
	private void CalcPaperQty()
	{
		// Walks every paper service and builds the sheet, page, pass, impression and waste totals
		// that GetQtyBy, DoSetRunTables and DoPriceTable read later. With no paper, the totals
		// come from the item's own sheets and quantity instead.
		m_nSheetsSet     = 0;
		m_nPagesSet      = 0;
		m_nStdSzSheets   = 0;
		m_nRunSzSheets   = 0;
		m_nFinSzSheets   = 0;
		m_nRunSzNoWaste  = 0;
		m_nImpressions   = 0;	// Total How Many Impressions
		m_nPasses        = 0;
		m_dPapDifSetup   = 0;
		m_nPapDifPercent = 0;
		m_dPapCaliper    = 0;
		int   nPapers    = 0;
		foreach (ItmSerRow isr in ItmSerList)
		{
			if (IsPAPER(isr.ser.CatNo))
			{
				nPapers++;
				ItemsRow  item  = isr.itm;
				ServicesRow ser = isr.ser;

				int nSheets      = item.Sheets;	// Sheets per Doc
				int nPages       = item.Pages;	// Pages per Doc
				// The first paper uses all real plates (plates minus dummies). Later papers use
				// their Data1 less an equal share of the dummies, and the count is at least 1, so
				// 8 plates with 2 dummies and one paper give 6.
				int nPlates      = Math.Max(1, nPapers > 1 ? item.Data1 - m_nDummyPlates / nPapers : m_nPlates - m_nDummyPlates);	// Plates not Dummys
				int nPapUp       = Math.Max(1, item.Out);	// Paper Out, Including Outs (Size) and Ups (Impositions)
				int nPapUps      = Math.Max(1, item.Up);	// Up / Impositions Only
				int nSetQty      = Math.Max(1, ser.Multiply);				// Multiplier for Run Length
				byte nSide1      = item.Side1;
				byte nSide2      = item.Side2;
				// Sides are ordered so side 1 is the larger, which the sides helpers expect.
				if (nSide1 < nSide2)
					swap(ref nSide1, ref nSide2);
				byte nPapColors  = GetSidesPrinted(nSide1, nSide2);
				byte nSidesNdx   = GetSidesNdx(nSide1, nSide2);
				m_nSidesColumn   = Math.Max(nSidesNdx, m_nSidesColumn);
				double dCaliper  = (GetCaliper(ser, item.IsNoteNull() ? "" : item.Note));
				int    nPasses   = GetPasses(nSide1, nSide2);							// Head Passes
				int    nRunLen   = GetRunLength(nSetQty, nPapUps, nSheets);
				m_nRunLength     = Math.Max(nRunLen, m_nRunLength);
				m_nSheetsSet    += nSheets;
				m_nPagesSet     += nPages;
				m_nPasses       += nPasses;
				// Caliper is weighted by sheets here and divided by the total sheets after the
				// loop, which gives an average.
				m_dPapCaliper   += dCaliper * nSheets;

				// Finished sheets are quantity times sheets times the multiplier, so 500 × 4 × 1
				// gives 2000.
				int nSerQty      = (m_nItemQty * nSheets * nSetQty);
				int nPrtQty;
				// When printing as 2/1 or similar, the sheets per imposition decide the fraction
				// of a run. With PrintAs 5, 5 sheets on 4-up give 1.25. With the last branch, 3
				// sheets on 4-up give 0.5 for the overflow plus 0.25, which is 0.75.
				if (m_nPrintAs > 1 && nPapUps > 1)	// Printing 2/1 or 2x2, and Impositions
				{
					int n1       = nSheets / nPapUps;
					int n2       = nSheets % nPapUps;
					double dQty  = n1;
					if (m_nPrintAs < 5)		
						dQty     = (double)nSheets / (double)((nPapUps / 2) * 2);
					else if (m_nPrintAs == 5 )	// 2x2
					{
						if (n2 > 0)
							dQty    += 1f / (nPapUps	          / n2);
					}
					else
					{
						if (n2 > 0)
						{
							if (nPapUps/2 < n2)		// LIMIT: Max Size is NUP/2
							{
								n2  %= (nPapUps/2);
								dQty += 0.5;
							}
							if (n2 > 0)
								dQty+= 1d / ((nPapUps/2) / n2) / 2;
							else
								dQty += 0.5;
						}
					}
					nPrtQty     = (int)(ROUNDUP + m_nItemQty * nSetQty * dQty);
				}
				else if (nPapUps > 1)
					nPrtQty     = (int)(ROUNDUP + (((double)nSerQty / (double)nPapUps)));
				else
					nPrtQty     = nSerQty; 										// Default for Others
				isr.m_nSerQty    = (int)(ROUNDUP + (double)nPrtQty / (double) nPapUp);
				// The no-waste total is taken before either kind of waste is added.
				m_nRunSzNoWaste += nPrtQty;	// Flat Size Only No-Waste Press Runsize

				//  Calculate What Waste to Charge for and Add to Paper Qty
				int nUseWasteBy = ((m_nUseWasteBy==(int)WasteBy.UsePaperWasteRow) ? ser.WasteBy : m_nUseWasteBy);
				int nPapWaste=0, nFinWaste=0;
				item.Data2      = 0;
				if (m_nPressID > 0)		// Waste is Set by Press
				{
					nPapWaste   = CalcPaperWaste(nUseWasteBy, nPrtQty, nPapUp, nRunLen, nPasses, nPlates, ser.WasteBy);
					nPrtQty    += nPapWaste;
				}
				// Finishing waste is setup times the multiplier plus the percentage of finished
				// sheets, divided by ups. Setup 50, 2 % of 2000 and 4-up give (50 + 40) / 4 =
				// 22.5, rounded to 23, which is also stored in Data2.
				if (nUseWasteBy > 0 || (m_nPressID == 0 && ser.WasteBy > 0))	// Waste is Set by DefaultsTable
				{
					if (m_nFinSetWaste > 0  || m_dFinWPercent > 0)		// This is FINISHING WASTE
					{
						nFinWaste    = (int)((ROUNDUP) + ((m_nFinSetWaste * nSetQty) + 0.01 * m_dFinWPercent * (nSerQty)) / nPapUps);
						nPrtQty     += nFinWaste;
						item.Data2 = nFinWaste;	// Waste Qty
					}
				}

				int nRunQty      = 0;
				// Impressions are normally run sheets with waste times passes. ClicksByFinQty uses
				// finished sheets without waste instead.
				switch (m_nColorHead)
				{
					case 18:
						nRunQty  = (int)(ROUNDUP + nPrtQty * ((double)nPages / (double)nSheets));
						break;
					case (int)ColorHeads.ClicksByFinQty:
						nRunQty  = nSerQty * nPasses;
						break;
					default:
						nRunQty  = nPrtQty * nPasses;
						break;
				}
				m_nFinSzSheets  += nSerQty;
				m_nRunSzSheets  += nPrtQty;		// With Waste
				m_nImpressions  += nRunQty;
				isr.m_nRunQty    = nPrtQty;
				// The service quantity is run sheets divided by Out, rounded up and then to the
				// service Round. So 523 sheets, Out 2 and Round 50 give 262 and then 300.
				isr.m_nSerQty    = RoundQty((int)(ROUNDUP + (double)nPrtQty / (double) nPapUp), ser.Round);
				m_nStdSzSheets  += isr.m_nSerQty;
			}
		}
		
		// Without paper, every total is sheets times quantity. With ups above 1 they are divided
		// and rounded up, so 100 single sheets on 4-up give 25.
		if (nPapers == 0 || m_nSheetsSet == 0)
		{
			m_nSheetsSet     = m_nItemSheets;
			m_nPagesSet      = m_nSheetsSet;
			m_nStdSzSheets   = m_nSheetsSet * m_nItemQty;
			m_nFinSzSheets   = m_nSheetsSet * m_nItemQty;
			m_nRunSzNoWaste  = m_nSheetsSet * m_nItemQty;
			m_nRunSzSheets   = m_nSheetsSet * m_nItemQty;
			m_nImpressions   = m_nSheetsSet * m_nItemQty;
			m_nRunLength     = m_nItemQty;
			m_nPasses        = 1;
			if (m_nUps > 1)
			{
				m_nRunSzNoWaste = (int)(ROUNDUP + (double)m_nFinSzSheets / (double) m_nUps);
				m_nRunSzSheets  = m_nRunSzNoWaste;
				m_nStdSzSheets  = m_nRunSzNoWaste;
				m_nImpressions  = m_nRunSzNoWaste;
			}
		}
		else
		{
			// Turns the weighted caliper and the summed percent into averages over sheets and
			// papers.
			m_dPapCaliper   /= m_nSheetsSet;
			m_nPapDifPercent/= nPapers;
		}
		// A medium row computes and stores the material totals. A printer row without a medium
		// multiplies run sheets by the item's width and height.
		if (m_nMediumID > 0)
		{
			ItmSerRow isr = GetItemSerRow(m_nMediumID);
			GetMatSizeQty((int)QtyBy.ByTotMatArea, isr);
		}
		else if (m_nPrinterID > 0)
		{
			m_nTotWidth     = (int)(ROUNDUP + m_nRunSzSheets * m_fWidth);
			m_nTotHeight    = (int)(ROUNDUP + m_nRunSzSheets * m_fHeight);
			m_nPrintArea    = (int)(ROUNDUP + m_nRunSzSheets * m_fWidth * m_fHeight);
		}

	}

    // Calculate Paper Waste
	private int CalcPaperWaste(int nWasteBy, int nRunQty, int nPapOut, int nRunLength,
        int nPasses, int nPlates, int nPapDiffRow)
	{
		// Calculate Paper Waste
		int      nPapRun = nRunLength * nPasses;
		// nSetupWaste is setup waste from plates; nRunWaste is running waste from the run quantity.
		// The two are returned as one sum.
		int      nSetupWaste =0, nRunWaste=0;
		// Adjust PaperDifRow to Open File
		if (nPapDiffRow > (int)WasteBy.UseWasteTblRowX || (m_nUseWasteBy == (int)WasteBy.UsePaperWasteRow && (nPapDiffRow == (int)WasteBy.UseBuiltinWaste || nPapDiffRow == 0)) )	
			nPapDiffRow= 1;

		// Paper run is run length times passes. Setup waste comes from plates and run waste from
		// run quantity, using one of three methods: built-in formula, the press's own figures, or
		// a waste-table row. Any other method returns 0.
		if (nPapRun > 0)
		{
			//  a) Setup
			double   dSetup = 0.01 * m_PapDiff[nPapDiffRow, 1];
			// Each paper's setup difference times plates also adds to the press setup time that
			// DoSetRunTables uses.
			double   dPapWSetup = (nPlates * dSetup);
			m_dPapDifSetup  += dPapWSetup;
			m_nPapDifPercent+= m_PapDiff[nPapDiffRow, 2];

			//  b) Press Waste
			if (nWasteBy == (int)WasteBy.UseBuiltinWaste)		// Formula: =SetupTbl[1] + ( 0.3 * (LenTbl[2]+1) + 0.3 * (LenTbl[3]+1) ) * (Qty)^0.67
			{
				// With setup 1.0, coverage 0 and register 0, a run of 1000 gives 1.0 + 0.6 ×
				// 1000^0.67 ≈ 62.4. That is 0.0624 per sheet, so 1000 sheets get 63 waste. The
				// per-sheet rate never falls below 0.04.
				double  dSetupTbl  = m_dPapSetup + 0.01*(m_PapDiff[nPapDiffRow, 1] + m_JobDiff[m_nSumRow, 1]);
				double  dNumer     = dSetupTbl + (0.3 * (m_nCov+1) + 0.3 * (m_nReg+1)) * Math.Pow(nPapRun, 0.67);
				double  dUnitSheet = Math.Max(0.04, dNumer / nRunLength);
				nRunWaste          = (int)(ROUNDUP + nRunQty * dUnitSheet);
			}
			else if (nWasteBy == (int)WasteBy.UseServiceWaste)	// Table Column
			{
				// Setup 25 per plate on 4 plates gives 100, and 3 % of 1000 gives 30.
				nSetupWaste        = (int)(ROUNDUP + m_dUseSetWaste * nPlates);
				nRunWaste          = (int)(ROUNDUP + m_dUseRunWaste * 0.01 * nRunQty);
			}
			else if (nWasteBy > 0 && nWasteBy < m_WasteTbl.Rows.Count)	// Waste Table
			{
				// Brackets the run between the last level at or below it and the first level at or
				// above it, skipping columns with no waste. The row number must be below the
				// table's row count.
				int nPass          = nPapRun;
				int nCols          = m_WasteTbl.Columns.Count;
				int nL0=0, nL1=0, nL2=0;
				int nR0=0, nR1=0, nR2=0;
				for (int k = 1; k < nCols; k++)
				{
					int nWaste = (int) m_WasteTbl.Rows[nWasteBy][k];	
					if (nWaste > 0)
					{
						int nLevel = (int) m_WasteTbl.Rows[0][k];
						if (nLevel <= nPass)
						{
							nL0   = nLevel;
							nL1   = nWaste;
						}
						if (nLevel >= nPass)
						{
							nR0   = nLevel;
							nR1   = nWaste;
							break;
						}
					}
				}
				// Setup waste is the row's column 0 plus the paper and job difference setup waste,
				// times plates, rounded up.
				nSetupWaste    = (int) m_WasteTbl.Rows[nWasteBy][0] + m_PapDiff[nPapDiffRow, 3] +m_JobDiff[m_nSumRow, 3];
				nSetupWaste    =(int) (ROUNDUP + nSetupWaste * nPlates);
				double dNewWast=0.01 * Interpolate(nPass, nL0, nR0, nL1, nR1) ;
				double dUnitSht= 0.01 * (dNewWast + m_JobDiff[m_nSumRow, 4] + m_PapDiff[nPapDiffRow, 4]);
				nRunWaste      = (int)(ROUNDUP +  dUnitSht * nRunQty * nPasses);
			}
		}
		return (nSetupWaste + nRunWaste);
	}
    // Price One Press
	private void CalcPressQty(ItmSerRow isr)
	{
		// The press quantity comes from the press's own QtyBy, rounded by its Round, and Out
		// records the impressions. PriceService skips CalcSerQty for presses, so this value
		// stands.
		if (isr != null)
		{
            ServicesRow ser = isr.ser;
			ItemsRow item   = isr.itm;
            isr.m_nSerQty   = RoundQty(GetQtyBy((int)ser.QtyBy, isr), ser.Round);	// Press: Items Qty Not Machine Qty
			item.Up         = isr.m_nSetTime;
			item.Out        = m_nImpressions;
		}
	}
    // Price One Service
    private void CalcSerQty(ItmSerRow isr)
    {
        ItemsRow item         = isr.itm;
        ServicesRow ser       = isr.ser;
        // Plates count by their Out. Other services count by their QtyBy kind through GetQtyBy.
        int  nSerQty          = IsPlate(ser.CatNo) ? item.Out : GetQtyBy((int)ser.QtyBy, isr);
        int  nDivide          = ser.Divide;	// Used as Length or Circumference For LineFeet Charges (Round to Next)
        int  nMultiply        = ser.Multiply;	// Repeat Entered Qty
        string sOut           = Functions.GetCellT(ser, "AskHowMany"); // see if Out is Overriden
        int  nOut0            = item.Out;	// Save Original
        bool bDivideByItemQty = false;
        int  nMatSeg          = 0;
        int  nOverrideQty     = 0;
        // AskHowMany changes the quantity. '%' adds Out percent (Out 10 turns 1000 into 1100), '/'
        // divides by the item quantity, '#' multiplies by another quantity kind, '=' fixes it, and
        // a leading digit sets the multiplier.
        if (sOut != "")
        {
            switch (sOut[0])
            {
                case '%':
                    nSerQty  = (int)(ROUNDUP + (1 + 0.01 * item.Out) * nSerQty);
                    break;
                case '/':
                    bDivideByItemQty = true;    // Line Feed Use the Quantity, Not Sheets
                    if (sOut != "/")
                        nDivide      = nOut0;   // Reset If [/Nn]
                    break;
                case '#':
                    nMatSeg          = GetQtyBy(Functions.ToIntFromTo(sOut, 1, 2), isr);
                    break;
                case '=':
                    nOverrideQty     = Functions.ToIntFromTo(sOut, 1, 0);
                    break;
                default:
                    if (sOut[0] >= '1' && sOut[0] <= '9')
                        nMultiply    = Functions.ToInt(sOut);
                    else if (sOut[0] == '\\' && nDivide > 1)
                        bDivideByItemQty = true;
                    else if (nOut0 > 0)
                    {
                        if (sOut.EndsWith("%"))
                            nSerQty  = (int)(ROUNDUP + 0.01 * item.Out * nSerQty);	// = ROLL 10%
                        else
                            nMultiply= nOut0;
                    }
                    break;
            }
        }

        // LASERS etc
        if (nDivide > 1)
        {
            // For lift-based services the divisor shrinks with caliper, so 500 at caliper 0.008
            // becomes 250. Ceiling division then gives 1000 / 250 = 4, and document-size kinds add
            // one more cut, giving 5.
            if (ser.LiftBy > 0 && m_dPapCaliper > 0)
                nDivide      = (int)(ROUNDUP + nDivide * 0.004 / m_dPapCaliper);
            if (ser.QtyBy == (byte)QtyBy.ByItmQty && !bDivideByItemQty)
                nDivide     /= m_nSheetsSet;
            if (nDivide > 1)
            {
                nSerQty      = (int)((double)(nSerQty + nDivide - 1) / (double)nDivide);
                if (ser.QtyBy >= (byte)QtyBy.ByDocWidth && ser.QtyBy <= (byte)QtyBy.ByDocPerimeter)
                    nSerQty  += 1;
            }
        }
        // The divisor after its adjustments is kept on the row.
        isr.m_nLift      = nDivide;	// Stacking Printing
        // The fixed quantity wins. A zero quantity falls back to the multiplier, otherwise the
        // multiplier and the material segments multiply it.
        if (nOverrideQty > 0)
            nSerQty          = nOverrideQty;
        else if (nSerQty == 0)
            nSerQty          = nMultiply;
        else if (nMultiply > 1)
            nSerQty         *= nMultiply;
        if (nMatSeg > 1)
            nSerQty         *= nMatSeg;

        isr.m_nSerQty    = RoundQty(nSerQty, ser.Round);
    }

    // Price One Service
	private void PriceService(ItmSerRow isr)
	{
		// Sets quantity, time, time cost, material cost, cost and price on one service's item row.
		// DoSetRunTables supplies setup and run figures first, and the markup or price table then
		// turns cost into price. Cost and price -0.0001 mean nothing is charged.
		ItemsRow item      = isr.itm;
		ServicesRow  ser   = isr.ser;
        // The quantity stored before this run is kept, so a material cost already entered can be
        // rescaled to the new quantity.
        int   nTargetQty   = item.ActualQty;
        byte  nType        = ser.CostBy;

        if (IsPAPER(ser.CatNo))
        {
            if (item.Vendor == 4 || item.Vendor == 5)
                nType = (byte)CostBy.NoCostNoPrice;		// Customer or Vendor Supplied for NoCharge
        }
        else if (!IsPRINT(ser.CatNo))
            CalcSerQty(isr);
		bool bTime  = (nType == (byte)CostBy.TimeCostOnly || nType == (byte)CostBy.TimeAndMatCost);	// Cost Time && Both
		bool bMat   = (nType == (byte)CostBy.MatCostOnly || nType == (byte)CostBy.TimeAndMatCost);	// Cost Mat  && Both
		// A material-costed service with no computed quantity keeps its charge quantity.
		if (bMat && isr.m_nSerQty == 0)
			isr.m_nSerQty    = item.ChargeQty;
		item.ActualQty       = item.ChargeQty = isr.m_nSerQty;
        decimal cMatCost     = item.MatCost;             // If Quote, External Service Cost Already Set
		DoSetRunTables(isr);
        int nTimeMinutes     = isr.m_nSetTime + isr.m_nRunTime;
		// No-charge services still record time and get a quantity of at least 1.
		if (nType == (byte)CostBy.NoCostNoPrice)
        {
			if (isr.m_nSerQty == 0)
			{
				item.ActualQty = item.ChargeQty = isr.m_nSerQty    = 1;
			}
            item.ActualTime      = item.ChargeTime  = nTimeMinutes;
            item.TimeCost        = 0;
            item.MatCost         = 0;
            item.Cost            = -0.0001M;
            item.Price           = -0.0001M;
            return;
        }
        decimal cHrRate;
        // Time cost is minutes times the hourly rate over 60, rounded to cents. Without a service
        // rate, the earlier time cost sets it: $30 for 45 minutes gives $40 an hour.
        if (bTime)
        {
            if (nTimeMinutes == 0)
                    nTimeMinutes = item.ChargeTime;
            cHrRate      = ser.CostHr;
            if (cHrRate == 0 && item.TimeCost > 0 && item.ChargeTime > 0)
                cHrRate  = 60.0M * item.TimeCost / item.ChargeTime;
            item.ActualTime  = item.ChargeTime  = nTimeMinutes;
            item.TimeCost    = ((decimal) nTimeMinutes * cHrRate / 60.0M);
            item.TimeCost= MakeExactCents(item.TimeCost);
        }
        else
        {
            item.ActualTime  = item.ChargeTime  = nTimeMinutes;
            item.TimeCost    = 0;
        }

        if (bMat)
        {
            // With no run cost from the tables and a prior quantity, the unit cost is backed out
            // of the old material cost. For $60 with $10 setup over 2000 per thousand, the unit
            // cost is $25/M, so 3000 gives 7500 cents and MatCost is $85.
            if (isr.m_nRunCost == 0 && nTargetQty > 0)
            {
                int    nM       = ((ser.Unit==(byte)SerUnits.PER_1000)? 1000: 1);// Mat: /M = 1000, /unit=1 
                bool   bHr      =  (ser.Unit == 3);
                decimal cOH     = (decimal)System.Math.Max(1, ser.CostOH);
                decimal cMatSetup = (decimal)isr.m_nSetCost / 100;
                decimal cMatEach  = cMatCost - cMatSetup;
                decimal cMatTotal = 0;
                if (bHr)
                    cMatTotal   = cMatEach / cOH;
                else
                    cMatTotal   = cMatEach * nM / ((decimal)nTargetQty * cOH);
                if (bHr)
                     isr.m_nRunCost  = (int)(0.99M + 100 * cMatTotal * cOH);
                else
                     isr.m_nRunCost  = (int)(0.99M + 100 * cMatTotal * cOH * item.ChargeQty / nM);
            }
            item.MatCost = (0.01M) * (isr.m_nSetCost + isr.m_nRunCost);
            item.MatCost= MakeExactCents(item.MatCost);
        }
        else
        {
            isr.m_nSetCost       = 0;
            isr.m_nRunCost       = 0;
            item.MatCost         = 0;
        }
        item.Cost              = item.TimeCost + item.MatCost;  // End Cost
		// NoPrice marks the price as nothing to charge. AskPrice keeps the price already on the
		// row and skips markup.
		if (ser.PriceBy == (byte)PriceBy.NoPrice)	// DO NOT PRICE THIS SERVICE
        {
            item.Price             = -0.0001M;
            return;
        }
        else if (ser.PriceBy == (byte)PriceBy.AskPrice)	// ADJUST MANUALLY
        {
            return;
        }
        // Need a Markup
        double   dMarkup       = GetMarkup(isr); // Item.Cost
        if (dMarkup == (-1))	// DO NOT PRICE THIS SERVICE
            item.Price         = -0.0001M;
        else
        {
			// The price column adds setup and run prices in cents and applies the markup.
			if (ser.PriceBy == (byte)PriceBy.UsePriceColumn)	// Hours and Material Added
			{
				item.Price = (decimal) ((isr.m_nSetPrice + isr.m_nRunPrice) * 0.01 *dMarkup);
			}
			else if (ser.PriceBy == (byte)PriceBy.UsePriceTable)	// Price Table
			{ 
				decimal cSet = (decimal) isr.m_nSetPrice * 0.01M;
				decimal cRun = DoPriceTable(isr);
				item.Price   = (cSet + cRun) * (decimal)dMarkup;
			}
			else	// Time & Material use Internal Costs & Markup by %
			{
				item.Price     = item.Cost * (decimal)dMarkup;
				// For paper with Vendor 3 the cost drops to a tenth while the margin stays. Cost
				// 100 at markup 1.5 becomes cost 10 and price 60.
				if (IsPAPER(ser.CatNo) && item.Vendor == 3)	// 3=DefaultSupply
				{
					decimal cDiff  = item.Price - item.Cost;
					item.Cost  = item.Cost / 10;
					item.Price = item.Cost + cDiff;
				}
			}
            // An external service with no material cost takes its price as that cost.
            if (nType == (byte)CostBy.MatCostOnly && item.MatCost == 0)    // External Service
                item.MatCost = item.Price;	
            // A price below the service minimum is raised to it. A zero cost and a zero quantity
            // then take the minimum and 1.
            if (item.Price < ser.MinPrice)
            {
                item.Price   = ser.MinPrice;
                if (item.Cost == 0)
                    item.Cost= item.Price;
                if (item.ChargeQty == 0)
                    item.ChargeQty = 1;
            }
            item.Price    = MakeExactCents(item.Price);
        }

	}

    // Setup and Run
	private void DoSetRunTables(ItmSerRow isr)
	{
		// Five setup slots of four columns start at SetFor1: kind, time, cost and price. Each
		// slot's count comes from its kind, and time, cost and price are multiplied by that count
		// and summed. Digital presses set once, others once per real plate.
		ItemsRow    item   = isr.itm;
		ServicesRow ser    = isr.ser;
		int    nSetBy  = (IsDIGIT(ser.CatNo) ? 1 : (m_nPlates - m_nDummyPlates));	// Digital=1
		double dSetup  = 0;
		double dRun    = 0;
		double dRunTot = 0;
		int    nWoH    = 0;
		int    nSetCol = SerTable.Columns["SetFor1"].Ordinal;			// Get Column Number 
		for (int l = 0; l < 5; l ++)
		{
			int nOpt   = nSetCol + l * 4;
			int nSet   = (int) ser[nOpt];
			int nTimes = 0;
			switch (nSet)
			{
				case (int)SetBy.SetItem:	// Item
					nTimes  = 1;
					break;
				case (int)SetBy.SetPlate:	// Plates
					nTimes  = nSetBy;
					break;
				case (int)SetBy.SetPage:	// Pages
					nTimes  = GetQtyBy(2, isr);
					break;
				case (int)SetBy.SetSheet:	// Each
					nTimes  = GetQtyBy(3, isr);
					break;
				case (int)SetBy.SetSide2:	// 2-Sides
					nTimes  = (m_b2Sides) ? 1 : 0;
					break;
				case (int)SetBy.SetPass:	// Passes
					nTimes  = m_nPasses;
					break;
				case (int)SetBy.SetWash:	// Wash
					nTimes  = m_nWash;
					break;
				case (int)SetBy.SetMix:	// Mixed
					nTimes  = m_nMix;
					break;
				default:
					break;
			}
			if (nTimes > 0)
			{
				int nSetTime  = (int) ser[++nOpt];
				int nSetCost  = (int) ser[++nOpt];
				int nSetPrice = (int) ser[++nOpt];
				if (nSetTime > 0)
				{
					dSetup  = 0.01 * nSetTime;
					dRun    = nTimes * dSetup;
					dRunTot+= dRun;
					nWoH    ++;
				}
				if (nSetCost > 0)
					isr.m_nSetCost += nTimes * nSetCost;
				if (nSetPrice > 0)
					isr.m_nSetPrice+= nTimes * nSetPrice;
			}
		}
		// The press also gets the paper's setup per plate when it uses paper standards, the summed
		// paper difference setup, and the job difference setup per plate.
		if (item.ItemID == m_nPressID)
		{
			if (m_bUsePapStds)
			{
				dRun      = nSetBy * m_dPapSetup;
				dRunTot  += dRun;
			}
            if (m_dPapDifSetup != 0)
                dRunTot += m_dPapDifSetup;
			if (m_JobDiff[m_nSumRow, 1] > 0)
			{
				dSetup  = 0.01 * m_JobDiff[m_nSumRow, 1];
				dRun    = nSetBy * dSetup;
				dRunTot+= dRun;
			}
		}
		// Setup time rounds up to a whole unit.
		isr.m_nSetTime= (int)(0.9999 + dRunTot);

        // Run Speed
        int nStop0    = SerTable.Columns["QBreak1"].Ordinal;  // First Stop
        // The run table has nine breaks of four columns from QBreak1: quantity, speed, run cost
        // and run price. A nonzero second break enables the Step mode.
        int nStops    = (int)ser[nStop0 + 4];                 // Second Stop Qty
		int nStepBy   = (nStops>0) ? (int)ser.Step : 0;

		int    nQty  = isr.m_nSerQty;
		bool   bSQty = (nStepBy == (int)HowToInter.BY_SUM);
		bool   bQty  = (nQty > 1 && !(nStepBy < (int)HowToInter.BY_1STEP));
		bool   bInterpolate = (nStepBy == (int)HowToInter.BY_LINEAR || nStepBy == (int)HowToInter.BY_1LINEAR);

		int    nQty0, nQty1, nBelow, nAbove; 
		int    nStop, nStop0q;
		int    nOpt1, nOpt2, nOpt3;

		nQty0            = 0;
		nQty1            = 0;
		nAbove           = nStop0;
		nBelow           = nStop0;
		nOpt1            = (int)ser[nAbove + 1];
		nOpt2            = bSQty ? 0 : (int)ser[nAbove + 2];
		nOpt3            = bSQty ? 0 : (int)ser[nAbove + 3];
		// Finds the last break at or below the quantity (nAbove) and the first at or above it
		// (nBelow). BY_SUM instead adds each tier's span times its per-unit cost and price.
		for (nStop = (bQty ? 1 : 0); nStop < 9; nStop++)
		{
			// Wide printers choose the columns by register and coverage, not by quantity.
			if (IsWIDE_PRINTER(ser.CatNo))	// WIDE Printers
			{
				int n1   = (nStop0 + 1) + m_nReg * 4;	// Reg='Video or Color Mode'
				int n2   = (nStop0 + 2) + m_nCov * 4;	// Cov='Speed (Quality) '
				int n3   = (nStop0 + 3) + System.Math.Max(m_nCov, m_nReg) * 4;
				nOpt1= (int)ser[n1];
				nOpt2= (int)ser[n2];
				nOpt3= (int)ser[n3];
				nBelow   = 0;
				break;
			}
			nStop0q      = nStop0 + nStop * 4;
			int nStopQty = (int)ser[nStop0q];
			if (nStopQty > 0)
			{
				if (nStopQty <= nQty)
				{
					nAbove = nStop0q;
					if ((int)ser[nAbove+1] > 0)
						nOpt1= (int)ser[nAbove+1];
					if (bSQty)
					{
						int nStopDiff = nStopQty - nQty0;
						nOpt2   += (nStopDiff * (int)ser[nAbove+2]);
						nOpt3   += (nStopDiff * (int)ser[nAbove+3]);
					}
					else
					{
						if ((int)ser[nAbove+2] > 0)
							nOpt2= (int)ser[nAbove+2];
						if ((int)ser[nAbove+3] > 0)
							nOpt3= (int)ser[nAbove+3];
					}
					nQty0        = nStopQty;
				}
				if (nStopQty >= nQty)
				{
					if (bSQty)
					{
						int  nStopDif = nQty - nQty0;
						nOpt2    += (nStopDif * (int)ser[nStop0q+2]);
						nOpt3    += (nStopDif * (int)ser[nStop0q+3]);
						break;
					}
					nBelow   = nStop0q;
					nQty1    = nStopQty;
					break;
				}
			}
		}
		// With no upper break, the values of the last break reached apply.
		if (nBelow == nStop0)
			nBelow = 0;
		if (nBelow == 0 || nBelow == nStop0)
		{
			isr.m_dUnitsHr    = nOpt1 * 0.01;	// nPrintSpeed
			isr.m_nRunCost    = nOpt2;
			isr.m_nRunPrice   = nOpt3;
		}
		else if (bInterpolate)
		{
			// Linear modes interpolate between breaks. Breaks 1000 and 5000 with speeds 4000 and
			// 8000 give 6000 for a quantity of 3000.
			isr.m_dUnitsHr  = (0.01) * Interpolate(nQty, nQty0, nQty1, nOpt1, (int)ser[nBelow+1]);
			isr.m_nRunCost  = (int)Interpolate(nQty, nQty0, nQty1, nOpt2, (int)ser[nBelow+2]);
			isr.m_nRunPrice = (int)Interpolate(nQty, nQty0, nQty1, nOpt3, (int)ser[nBelow+3]);
		}
		else
		{
			if ((int)ser[nBelow+1] > 0)
				nOpt1= (int)ser[nBelow+1];
			if ((int)ser[nBelow+2] > 0)
				nOpt2= (int)ser[nBelow+2];
			if ((int)ser[nBelow+3] > 0)
				nOpt3= (int)ser[nBelow+3];
			isr.m_dUnitsHr  = nOpt1 * 0.01;	// nPrintSpeed
			isr.m_nRunCost  = nOpt2;
			isr.m_nRunPrice = nOpt3;
		}
		// Adjust for Paper
		if (item.ItemID == m_nPressID)
		{
			// Press speed is cut by the paper and job difference percents and then adjusted for
			// run length. 8000 less 10 % is 7200, less 5 % is 6840, and +10 % gives 7524.
			int nSpeed        = (int)(m_bUsePapStds ? m_dPapSpeed : isr.m_dUnitsHr);
			nStops            = m_nPapDifPercent;
			if (nStops != 0)
				nSpeed        = (int)(nSpeed * (1 - 0.01 * nStops));
			nStops            = m_JobDiff[m_nSumRow, 2];
			if (nStops != 0)
				nSpeed        = (int)(nSpeed * (1 - 0.01 * nStops));
			int nSpeedBy      = (int)ser[nStop0+5];
			if (m_bUsePapStds || nSpeedBy == 0)
			{
				double dAdj   = GetSpeedAdj(m_nRunLength);	// Adjust Paper Speed for Run Length
				if (dAdj != 0)
					nSpeed    = (int)(nSpeed * (1 + 0.01 * dAdj));
			}
            isr.m_dUnitsHr    = nSpeed;
		}
		// Run time is quantity over speed, in the same unit as 60 per hour, rounded up. So 5000 at
		// 6000 an hour gives 50.
		if (isr.m_dUnitsHr > 0)
			isr.m_nRunTime    = ((int)(0.9999 + 60.0 * nQty / isr.m_dUnitsHr));
		else
			isr.m_nRunTime    = 0;
		float fOH       = System.Math.Max(1, ser.CostOH);
		int   nPrice0   = 0;
		int   nCost0    = 0;
		// In step mode the first unit is charged at the first break's cost and price and the rest
		// at the chosen rate. BY_SUM totals already cover the whole quantity.
		if (bQty)
		{
			nQty           -= 1;
			nCost0          = (int)ser[nStop0+2];	//1st
			nPrice0         = (int)ser[nStop0+3];	//1st
		}
		else if (bSQty)
		{
			nQty            = 1;
		}
		// Per-thousand units scale by 0.001 and hour-only units use the rate once. Overhead
		// multiplies cost but not price.
		switch (ser.Unit)
		{
			default:	// Hr & Units (eg. Each)
				isr.m_nRunCost  = (int)(ROUNDUP +   (nCost0 +  nQty * isr.m_nRunCost) * fOH);		// Run
				isr.m_nRunPrice = (int)(ROUNDUP +   (nPrice0 + nQty * isr.m_nRunPrice));
				break;
			case (byte)SerUnits.PER_1000:	// /M = 1000
				isr.m_nRunCost  = (int)(ROUNDUP + (0.001 *  nCost0+ 0.001 * nQty *  isr.m_nRunCost) * fOH);		// Run
				isr.m_nRunPrice = (int)(ROUNDUP + (0.001 * nPrice0+ 0.001 * nQty *  isr.m_nRunPrice));
				break;
			case 3:	// Hour Only
				isr.m_nRunCost  = (int)(ROUNDUP +  isr.m_nRunCost  * fOH);		// Run
				break;
		}

	}

    // Price Table
	private decimal DoPriceTable(ItmSerRow isr)
	{
		// Loads a 13 × 11 integer grid from one ServicePriceTables row, starting at field 8 and
		// going row by row. Fields 2 to 6 give the column basis, row basis, price divisor,
		// interpolation mode and multiplier. The item row, the service row and their quantities
		// pick a cell, and the result is divided by 10000.
		ItemsRow item      = isr.itm;
		ServicesRow  ser   = isr.ser;

		bool     main_service = (item.SerNo == 0);
		string   query;

		int      nRows = 11;
		int      nCols = 13;
		if (main_service)
			query        = String.Format("SELECT * FROM ServicePriceTables WHERE SerNo = {0} and Opt1 = 1"
											       , m_nPriceTableID);
		else
			query        = String.Format("SELECT * FROM ServicePriceTables WHERE SerNo = {0} and Opt1 = 0"
											       , ser.SerNo);
		DataTable dt      = DataBase.GetDataTable(query, "dataset");
		// No table row means no table price, so the result is 0.
		if (dt.Rows.Count == 0)
			return 0;
		
		int nCell         = nRows * nCols;	// 143
		int nMinCol       = 8;	// Col 8
		int nTotalColumns = dt.Columns.Count;
		// The row needs 143 fields after field 8.
		if (nCell > (nTotalColumns-nMinCol))
		{
			PriceInfo    += "- Price Table does have enough fields.";
			return 0;
		}

		// *** load Price Table from Row
		m_PriceTbl        = new int[nCols, nRows];
		DataRow row       = dt.Rows[0];
		int n             = nMinCol;
		for (int col = 0; col < nCols; col++)
		{
			for (int row1 = 0; row1 < nRows; row1++)
			{
                m_PriceTbl[col, row1] =     Functions.ToInt(row.ItemArray[n++]);
			}
		}

		byte nSetBy       = (byte) dt.Rows[0].ItemArray[2];
		byte nRunBy       = (byte) dt.Rows[0].ItemArray[3];
		byte nPrBy        = (byte) dt.Rows[0].ItemArray[4];
		byte nTBy         = (byte) dt.Rows[0].ItemArray[5];
		byte nSep         = (byte) dt.Rows[0].ItemArray[6];
        // Without a second break quantity, interpolation modes are off.
        if (m_PriceTbl[2, 0] == 0)
            nTBy          = 0;
		bool bInterpolate = (nTBy == (byte)HowToInter.BY_LINEAR || nTBy == (byte)HowToInter.BY_1LINEAR);		// LENGTH
		bool bSType       = (nTBy >= (byte)HowToInter.BY_1STEP);
		bool bCostPerSqFt = (nTBy == (byte)HowToInter.BY_SUM);
		bool bDigital     = (!main_service && IsDIGIT(ser.CatNo));
		bool bQtyOnTop    = false;
		// Any column level equal to 1, with a matching multiplier, lets quantity beyond a column
		// be priced from the next column.
		for (int col = 2; col < nRows; col++)
		{
			if (m_PriceTbl[0, col] == 1)
			{
				if (nSep == 0 || (nSetBy > 0 && (nSetBy + 1) == nSep))
				{
					bQtyOnTop    = true;
				}
			}
		}

		int nSumColBy          = 0;
		int nPQty              = 0;
		int nPapSetBy          = 0;
		int nRunqty            = item.Out > 0 ? item.Out : (item.Sheets > 0 ? item.Sheets :  m_nSheetsSet);
		// A divisor mode of 2 prices per thousand, 3 yields 0 so GetSerPrice returns the cell
		// price alone, and other values multiply per unit.
		int nSetDiv            = (nPrBy == 3) ? 0 : ((nPrBy == 2) ? 1000: 1);
        int nPayDif            = 0;
		switch (nSetBy)
		{
			case (byte)ColBreaks.COLBREAK_ONE:
				nPapSetBy        = bDigital ? m_nPagesSet : m_nSheetsSet;	// Paper
				nSumColBy        =  1;							// Default=1
				break;
			case (byte)ColBreaks.COLBREAK_SHEETS:
				nPapSetBy        =  m_nSheetsSet;				// Paper
				break;
			case (byte)ColBreaks.COLBREAK_PAGES:
				nPapSetBy        =  m_nPagesSet;					// Paper
				break;
			case (byte)ColBreaks.COLBREAK_PASSES:
				nPapSetBy        =  m_nPasses;					// Paper
				break;
			case (byte)ColBreaks.COLBREAK_SIDES:
				// Columns broken by sides use the column's header value as a unit cost for
				// material, which also recomputes the item cost.
				nSumColBy        = m_nSidesColumn;				// or Paper
				nPayDif          = m_PriceTbl[0, nSumColBy];
				if (nPayDif > 0)
				{
					isr.m_nRunCost   = (int)(ROUNDUP + 0.01 * nPayDif * isr.m_nSerQty * System.Math.Max(1, ser.CostOH));
					item.MatCost = (0.01M) * (isr.m_nSetCost + isr.m_nRunCost);
					item.Cost    = item.TimeCost + item.MatCost;
				}
				break;
			case (byte)ColBreaks.COLBREAK_ASKED:
				nPapSetBy        = nRunqty;					// Paper
				break;
			case (byte)ColBreaks.COLBREAK_DOCWIDTH:
				nPapSetBy        = GetDocSizeQty(14, isr); break;
			case (byte)ColBreaks.COLBREAK_DOCLENGTH:
				nPapSetBy        = GetDocSizeQty(15, isr); break;
			case (byte)ColBreaks.COLBREAK_DOCPERIMETER:
				nPapSetBy        = GetDocSizeQty(16, isr); break;
			case (byte)ColBreaks.COLBREAK_DOCAREA:
				nPapSetBy        = GetDocSizeQty(17, isr); break;
            case (byte)ColBreaks.COLBREAK_DOCAREA_FEET:
                nPapSetBy        = GetDocSizeQty(17, isr, true); break;
			default:
				break;
		}
		// Picks the first column whose level reaches the quantity, or where levels stop rising.
		// With levels 1, 2, 4, 3 sheets fall in the third column.
		if (nSumColBy == 0)
		{
			nSumColBy = 1;
			for (; nSumColBy < nRows-1; nSumColBy++)
			{
				int nColLevel     =  m_PriceTbl[0, nSumColBy];		// Paper or PaperExtra
				int nNextColLevel =  m_PriceTbl[0, nSumColBy+1];	// If Next Col Price is OK then Count Extra as Separate
				if (nPapSetBy > nColLevel && nNextColLevel == 1)
				{
					if (bQtyOnTop)
					{
						nPQty        = nPapSetBy  - nColLevel;
						nPapSetBy    = nColLevel;
						break;
					}
				}
				if (nPapSetBy <= nColLevel || nNextColLevel <= nColLevel)
					break;
			}
		}
		// 4) Quantity
		int nPQty1    = 1;
		int nPCol     = 1;
		int nExtraQty = 0;
		int nPapRunBy = 0;
		switch (nRunBy)
		{
			case (byte)RowBreaks.ROWBREAK_ITEMQTY:
				nPapRunBy        = m_nItemQty;
				break;
			case (byte)RowBreaks.ROWBREAK_SERQTY:
				nPapRunBy        = isr.m_nSerQty;
				break;
			case (byte)RowBreaks.ROWBREAK_LINE1:
			case (byte)RowBreaks.ROWBREAK_TOTDOCAREA1:
				nPapRunBy        = GetDocSizeQty(21, isr, true); break;
			case (byte)RowBreaks.ROWBREAK_TOTDOCAREA2:
				nPapRunBy        = GetDocSizeQty(28, isr); break;
			case (byte)RowBreaks.ROWBREAK_TOTPRINTAREA1:
				nPapRunBy        = GetDocSizeQty(21, isr, true) * m_nSides; break;
			case (byte)RowBreaks.ROWBREAK_TOTPRINTAREA2:
				nPapRunBy        = GetDocSizeQty(28, isr) * m_nSides; break;
		}

		// 5) Find Quantity Break Row
		long nSqFtTotal = 0;
		int  nLastQty   = 0;
		int  nUpToQty   = 0;
		int  nLastRow   = nCols - 1;
		// Finds the first break row at or above the quantity: breaks 100, 250, 500, 1000 put 300
		// on the 500 row. An exact match, the last row or the first row turn interpolation off. A
		// falling break makes the part above it extra quantity priced from the next row.
		for (; nPCol <= nLastRow; nPCol++)
		{
			int nBreakQty = m_PriceTbl[nPCol, 0];
			int nNextQty  = m_PriceTbl[System.Math.Min(nPCol + 1, nLastRow), 0];
			// The cumulative mode adds each tier's span times its cell. Breaks 100 and 500 with
			// cells 50 and 40 give 100 × 50 + 200 × 40 = 13000 for 300 by service quantity, which
			// returns 1.30.
			if (bCostPerSqFt)
			{
				if (nPapRunBy < nBreakQty || nNextQty == 0 || nPCol == nLastRow)
					nUpToQty = nPapRunBy;
				else if (nBreakQty < nPapRunBy)
					nUpToQty = nBreakQty;
				else
					nUpToQty = nPapRunBy;
				int  nSegQty     = nUpToQty - nLastQty;
				long nCellPrice  = m_PriceTbl[nPCol, nSumColBy];
				if (nRunBy != (byte)RowBreaks.ROWBREAK_SERQTY)
					nSegQty     *= GetQtyBy(2, isr);
				nSqFtTotal      += nSegQty * nCellPrice;
				nLastQty         = nUpToQty;
			}
			if (nPapRunBy == nBreakQty)
			{
				bInterpolate = false;
				break;
			}
			if (nPCol == nLastRow)
			{
				if (nPapRunBy > nBreakQty)
					bInterpolate = false;
				break;
			}
			if (nPapRunBy > nBreakQty)
			{
				if (nNextQty == 0)
				{
					bInterpolate = false;
					break;
				}
				if (nBreakQty <= nNextQty)
					continue;
				nExtraQty    = nPapRunBy - nBreakQty;
				nPapRunBy    = nBreakQty;
				bInterpolate = false;
				nPQty1       = System.Math.Max(1, nNextQty);
				break;
			}
			if (nPCol == 1)
				bInterpolate = false;
			break;
		}

		if (bCostPerSqFt)
		{
			if (nSetDiv > 1)
				nSqFtTotal = (long)((double)nSqFtTotal / (double)nSetDiv);
			return (decimal)nSqFtTotal / 10000;
		}

		// 6) Separator Multiplier
		int nPapQty   = 1;
		// Units counted per cell are 1 for total-size multipliers, otherwise the service or item
		// quantity. The switch then sets how many times that charge repeats.
		int nCountQty = (nSep >= (byte)Multipliers.PER_TOTDOCWIDTH) ? 1 : ((nRunBy == (byte)RowBreaks.ROWBREAK_SERQTY) ? nPapRunBy : m_nItemQty);
		switch (nSep)
		{
			case (byte)Multipliers.PER_OLD:
				nPapQty  = ((nSetBy <= (byte)ColBreaks.COLBREAK_PASSES) ? nPapSetBy : m_nPagesSet);
				break;
			case (byte)Multipliers.PER_ONE:
				nPapQty  = 1;
				break;
			case (byte)Multipliers.PER_SHEET:
				nPapQty  = m_nSheetsSet;
				break;
			case (byte)Multipliers.PER_PAGE:
				nPapQty  = m_nPagesSet;
				break;
			case (byte)Multipliers.PER_PASS:
				nPapQty  = m_nPasses;
				break;
			case (byte)Multipliers.PER_SIDES:
				nPapQty  = m_nSides;
				break;
			case (byte)Multipliers.PER_ASKED:
				nPapQty  = nRunqty;
				break;
			case (byte)Multipliers.PER_SERQTY:
                nCountQty = item.ChargeQty - nExtraQty;
                if (nPrBy == 3)
                    nSetDiv  = 1;
				break;
			case (byte)Multipliers.PER_DOCWIDTH:
			case (byte)Multipliers.PER_DOCHEIGHT:
			case (byte)Multipliers.PER_DOCPERIMETER:
			case (byte)Multipliers.PER_DOCAREA:
				nPapQty  = GetDocSizeQty(14 + nSep - 9, isr); break;
			case (byte)Multipliers.PER_TOTDOCWIDTH:
			case (byte)Multipliers.PER_TOTDOCHEIGHT:
			case (byte)Multipliers.PER_TOTDOCPERIMETER:
			case (byte)Multipliers.PER_TOTDOCAREA:
				nPapQty  = GetDocSizeQty(18 + nSep - 13, isr); break;
            case (byte)Multipliers.PER_TOTDOCWIDTH_FEET:
                nPapQty  = GetDocSizeQty(18, isr, true); break;
            case (byte)Multipliers.PER_TOTDOCHEIGHT_FEET:
                nPapQty  = GetDocSizeQty(19, isr, true); break;
            case (byte)Multipliers.PER_TOTDOCPERIMETER_FEET:
                nPapQty  = GetDocSizeQty(20, isr, true); break;
            case (byte)Multipliers.PER_TOTDOCAREA_FEET:
                nPapQty  = GetDocSizeQty(21, isr, true); break;
            case (byte)Multipliers.PER_TOTDOCAREA_FEET2:
                nPapQty  = GetDocSizeQty(28, isr); break;
            case (byte)Multipliers.PER_TOTPRINTAREA_FEET:
                nPapQty  = GetDocSizeQty(21, isr, true) * m_nSides; break;
            case (byte)Multipliers.PER_TOTPRINTAREA_FEET2:
                nPapQty  = GetDocSizeQty(28, isr) * m_nSides; break;
		}
		// Pricing by service quantity with no multiplier and no next-column split is charged once.
		if (nRunBy == (byte)RowBreaks.ROWBREAK_SERQTY && nSep == 0 && nPQty == 0)
			nPapQty    = 1;
		if (!main_service && ser.QtyBy == 8)	// 8=Fixed
		{
            nCountQty   = isr.m_nSerQty - nExtraQty;
			nPapQty     = 1;
		}
		if (nPapQty < 1)
			nPapQty    = 1;

		// 7) First Unit Charge
		long nTotal       = 0;
		// Step types charge the first units, the sheets or pages of one set when rows break by
		// item quantity, at the first row's price, and those units leave the count.
		if (bSType && nPapRunBy > 0)
		{
			int nFirst    = 1;
			if (nRunBy == (byte)RowBreaks.ROWBREAK_ITEMQTY)
			{
				if (nSetBy == (byte)ColBreaks.COLBREAK_SHEETS)
					nFirst = m_nSheetsSet;
				if (nSetBy == (byte)ColBreaks.COLBREAK_PAGES)
					nFirst = m_nPagesSet;
			}
			nTotal        = m_PriceTbl[1, nSumColBy];
			nTotal       *= nFirst;
			nCountQty    -= nFirst;
		}

		long nPapPrice;
		// Main charge is cell price times count over the divisor, times the multiplier.
		if (nPapRunBy > 0)
		{
			nPapPrice    = GetCellPrice(nPapRunBy, nPCol, nSumColBy, bInterpolate);
			nTotal      += GetSerPrice(nCountQty, nPapPrice, nSetDiv) * nPapQty;
		}

		// 8) Charge for Quantity over the Break
		if (nExtraQty > 0)
		{
			// Extra quantity above a falling break is priced from the next row's cell without
			// interpolation.
			nPapPrice    = GetCellPrice(0, nPCol+1, nSumColBy, false);
			nTotal      += GetSerPrice(nExtraQty, nPapPrice, nPQty1) * nPapQty;
		}

		// 9) Charge Price in Next Column
		if (nPQty > 0)
		{
			// Quantity split off at the column step is charged from the next column the same way.
			nPapPrice    = GetCellPrice(nPapRunBy, nPCol, nSumColBy+1, bInterpolate);
			nTotal      += GetSerPrice(nCountQty, nPapPrice, nSetDiv) * nPQty;
			if (nExtraQty > 0)
			{
				nPapPrice    = GetCellPrice(0, nPCol+1, nSumColBy+1, false);
				nTotal      += GetSerPrice(nExtraQty * nPQty, nPapPrice, nPQty1);
			}
		}
		return (decimal)nTotal / 10000;
	}

    // Get Price From Cell
	private long GetCellPrice(int nQty, 
		int nPriceRow, int nPriceCol, bool bInterpolate)
	{
		// Interpolation runs between the previous row's break and this row's break, and a zero
		// quantity gives 0. Direct lookup falls back to the previous row when the cell is 0.
		long   nPrice = 0;
		if (bInterpolate)
		{
			if (nQty > 0)
			{
				nPrice   = (long) Interpolate(nQty, m_PriceTbl[nPriceRow-1, 0], m_PriceTbl[nPriceRow, 0],
					m_PriceTbl[nPriceRow-1, nPriceCol], m_PriceTbl[nPriceRow, nPriceCol]);
			}
		}
		else
		{
			nPrice       = m_PriceTbl[nPriceRow, nPriceCol];
			if (nPrice == 0 && nPriceRow > 1)
				nPrice   = m_PriceTbl[nPriceRow-1, nPriceCol];
		}
		return nPrice;
	}

    /// <summary>
    /// A divisor of 1 multiplies, a larger one prorates (2500 × 3000 / 1000 = 7500), and 0 returns
    /// the cell price alone.
    /// </summary>
    private long GetSerPrice(int nQty, long nCellPrice, int nPricePer)
    {
        if (nPricePer == 1)
            return nCellPrice * nQty;
        else if (nPricePer > 1)
            return (long) ((double)nCellPrice * (double)nQty / nPricePer);
        return nCellPrice;
    }

    private int GetCell(int nRow, int nCol)
    {
        return m_PriceTbl[nRow, nCol];
    }

	private void AskItemPrice(decimal cRevPrice)
	{}

    // Change Total Default Item Price
	private void SetItemPrice(decimal cNewPrice)
	{
		// Scales every charged service by new over old total and rounds to cents. The leftover
		// goes to the last one, so three prices of 30 moved to 100 become 33.33, 33.33 and 33.34.
		if (cNewPrice > 0 && m_cDefPrice > (-0.0001M) && cNewPrice != m_cDefPrice)
		{
			cNewPrice       = MakeExactCents(cNewPrice);
			PriceInfo      += String.Format(" - Changed default price {0} to {1} ", m_cDefPrice, cNewPrice);
			decimal cRatio  = decimal.Divide(cNewPrice, m_cDefPrice);
			m_cDefPrice     = cNewPrice;
			ItmSerRow isr   = null;
			foreach (ItmSerRow isr1 in ItmSerList)
			{
				if (isr1.itm.Price > (-0.0001M))
				{
					isr1.itm.Price = (Math.Round(isr1.itm.Price * cRatio, 2));
					cNewPrice     -= isr1.itm.Price;
					isr            = isr1;
				}
			}
			if (cNewPrice != 0 && isr != null)
			{
				isr.itm.Price += cNewPrice;
			}
		}
	}

    // Markup
	private double GetMarkup(ItmSerRow isr)
	{
        // Paper uses Markup2 with a digital press and Markup3 without a press, and -1 means do not
        // price. A value at or above the table's row count is a direct percent. A smaller positive
        // value selects a row, interpolated on cost against the levels in row 0.
        ItemsRow    itm = isr.itm;
        ServicesRow ser = isr.ser;
		int    nMarkupRows  = m_MarkupTbl.Rows.Count;
		int    nMarkup      = ser.Markup;	// Get Paper Markup
		double dMarkup      = 0;
		double dAdjust      = 1;

		if (IsPAPER(ser.CatNo))
		{
			if (m_bDigital)
                nMarkup = ser.Markup2;
			else if (m_nPressID == 0)
				nMarkup = ser.Markup3;	// Paper not Edited with Press
			if (nMarkup == (-1))
				return (-1);
		}

		if (nMarkup >= nMarkupRows) 	// Use Markup[x] Level
		{
			dMarkup  = nMarkup;
		}
		else if (nMarkup > 0)
		{	
			// Interpolate Current Items Cost on Markup Table
			int  nL0, nL1, nL2;
			int  nH0, nH1, nH2;
			nL0  = nH0 = nL1 = nL2 = nH1 = nH2 = 0;
			// Cost and levels are compared as ten-thousandths, matching the scaling of the table
			// levels.
			int  nCost  = (int)(itm.Cost * 10000);
			int  nCols  = m_MarkupTbl.Columns.Count;

			for (int k = 0; k < nCols; k++)
			{
				int nPct = (int) m_MarkupTbl.Rows[nMarkup][k];	
				if (nPct > 0)
				{
					int nLevel = (int) m_MarkupTbl.Rows[0][k] * 10000;
					if (nLevel <= nCost)
					{
						nL0   = nLevel;
						nL1   = nPct;
					}
					if (nLevel >= nCost)
					{
						nH0   = nLevel;
						nH1   = nPct;
						break;
					}
				}
			}
			dMarkup = Interpolate(nCost, nL0, nH0, nL1, nH1);						
		}
		dMarkup *= 0.01;

		// Get Bid/Spcl/Rush Multiplier
		if (m_nPriceLevel >= (int)PriceLevels.PL_1UP && m_nPriceLevel <= (int)PriceLevels.PL_50DN) // Special Markup
		{
			// Levels from PL_1UP add 1 % per step and levels from PL_1DN take 1 % per step, so
			// PL_1DN+2 gives -3 %. The adjustment then multiplies one plus the markup.
			int nPct    = (m_nPriceLevel >= (int)PriceLevels.PL_1DN ? (int)PriceLevels.PL_1DN - m_nPriceLevel - 1 : m_nPriceLevel - (int)PriceLevels.PL_1UP + 1);
			dAdjust     = (1 + nPct * 0.01);
			dMarkup     = (1 + dMarkup) * dAdjust;
		}
		else
		{
			if (m_nPriceLevel == (int)PriceLevels.PL_BID)
				dAdjust = ser.Bid;
			else if (m_nPriceLevel == (int)PriceLevels.PL_RUSH)
				dAdjust = ser.Rush;
			else if (m_nPriceLevel == (int)PriceLevels.PL_SPCL)
				dAdjust = ser.Spcl;
			if (dAdjust <= 0)
				dAdjust = 1.0;
			// With AdjustBy 0 only the markup is scaled: 40 % at a rush factor of 1.2 gives 1.48.
			// Otherwise the whole factor is scaled, giving 1.68.
			if (ser.AdjustBy == 0)
				dMarkup = 1 + dMarkup * dAdjust;
			else
				dMarkup = (1 + dMarkup) * dAdjust;
		}
		return dMarkup;
	}

    // Round Quantities
	private int RoundQty(int nQty, int nRound)
	{
		// Rounds up to a multiple, so 523 by 50 gives 550.
		if (nRound > 1)
			nQty     = nRound * ((nQty + nRound - 1) / nRound);
		return nQty;
	}

    // Get Secondary Qty by Kind of Service
	private int GetQtyBy(int nQtyBy, ItmSerRow isr)
	{
		// Pad-type documents and above count by sides, or by 1, instead of pages and sheets. Size
		// kinds go to GetDocSizeQty and material kinds to GetMatSizeQty, and unknown kinds give 0.
		switch (nQtyBy)
		{
			default:
			case (int)QtyBy.NoQty:
                return 0;
			case (int)QtyBy.ByItmQty: // 1=Document's Qty
				return m_nItemQty;
			case (int)QtyBy.ByPagesSet: // 2=Pages/Sides
                if (m_nDocType < (int)DocTypes.DOC_PAD)
				    return m_nPagesSet;
                else
                    return m_nSides;
			case (int)QtyBy.BySheetsSet: // 3=Sheets or 1
				if (m_nDocType < (int)DocTypes.DOC_PAD)
					return m_nSheetsSet;
                return 1;
			case (int)QtyBy.ByStdSz: // 4=Std Size
				return GetSheetsQty(nQtyBy, isr);
			case (int)QtyBy.ByRunSz: // 5=Run Size
				return GetSheetsQty(nQtyBy, isr);
			case (int)QtyBy.ByRunSzNoWaste: // 6=Run Size No Waste
				return GetSheetsQty(nQtyBy, isr);
			case (int)QtyBy.ByFinSz: // 7=Final Size
				return GetSheetsQty(nQtyBy, isr);
			case (int)QtyBy.ByImpressions: // 8=Impressions
				return m_nImpressions;
			case (int)QtyBy.ByWash: // 10=Ink Wash
				return m_nWash;
            case (int)QtyBy.ByMix: // 11=Color Mix
                return m_nMix;
            case (int)QtyBy.ByLot: // 12=Flat
                return 1;
            case 14: case 15: case 16: case 17: case 18: case 19: case 20: case 21:
				return GetDocSizeQty(nQtyBy, isr);
			case (int)QtyBy.ByTotMatLength: // 23=Total Height
            case (int)QtyBy.ByTotMatArea: // 24=Total Area
                return GetMatSizeQty(nQtyBy, isr);
			case 25:
				return GetDocSizeQty(19, isr) * m_nSides;
			case 26:
				return GetDocSizeQty(21, isr) * m_nSides;
		}
	}

    // Single Document Size and Size Per Run Using Sheets
	private int GetDocSizeQty(int nQtyBy, ItmSerRow isr, bool bFeet = false)
	{
		// Kinds 14 to 17 measure one document's width, height, perimeter and area. Kinds 18 to 21
		// multiply those by quantity and sheets. Feet divide by 12, or by 144 for area, and the
		// result rounds up.
		double dK    = 1.0;
		double dDivide = 12;
		switch (nQtyBy)
		{
			case 14: case 18:	// Width
				dK       = m_fWidth;
				break;
			case 15: case 19:	// Height
				dK       = m_fHeight;
				break;
			case 16: case 20:	// Perimeter
				dK       = 2.0 * (m_fWidth + m_fHeight);
				break;
			case 17: case 21:	// Area
				dK       = m_fWidth * m_fHeight;
				dDivide  = 12.0 * 12.0;
				break;
            case 28:    // Area
                // Square feet per document rounds up to at least 1: 8.5 × 11 is 0.65 and becomes
                // 1, so 100 single sheets give 100.
                int nSqFtPerDoc = (int)System.Math.Max(1, (ROUNDUP + m_fWidth * m_fHeight / 144));
                return (m_nItemQty * m_nSheetsSet * nSqFtPerDoc);
		}
		if (nQtyBy > 17)
			dK          = dK * m_nItemQty * m_nSheetsSet;
		if (bFeet)
			dK          = dK / dDivide;
		return (int)(ROUNDUP + dK);
	}

    // Get Total Running Sheets
	private int GetSheetsQty(int nQtyBy, ItmSerRow isr)
	{
		// Non-media services take the totals CalcPaperQty stored. Media, or other kinds, use
		// quantity times sheets divided by the row's Up, except finished size.
		ItemsRow    itm = isr.itm;
		ServicesRow ser = isr.ser;

		if (!IsWIDE_MEDIUM(ser.CatNo) )
		{
			switch (nQtyBy)
			{
				case 4:	// 4=Standard Size Sheets
					return m_nStdSzSheets;
				case 5:	// 5=Run Size With Waste
					return m_nRunSzSheets;
				case 6:	// 6=Run Size No Waste
					return m_nRunSzNoWaste;
				case 7:	// 7=Finish Size Sheets
					return m_nFinSzSheets;
                default:
                    break;
            }
		}
		int n    = m_nSheetsSet * m_nItemQty;
		if (nQtyBy != 7 && itm.Up > 1)
		{
			n    = (int)(ROUNDUP + ((float)n / (float)itm.Up));
		}
		return n;
	}

    // Overlap, Extra Sheets/Each, Adjust Length/Width for Printer
	private int GetMatSizeQty(int nQtyBy, ItmSerRow isr)
	{
		// Without a width or height on the row, returns the totals stored earlier. Otherwise forms
		// are quantity times sheets over Up. A service Size with height 0 runs along the roll, so
		// 10 forms at 36 high plus gutter make 360 in length and 360 × 54 in area.
		ItemsRow    itm = isr.itm;
		ServicesRow ser = isr.ser;
        float  fBleed;
        if (itm.Width == 0 && itm.Height == 0)
        {
            switch (nQtyBy)
            {
                case 23: return m_nTotHeight;
                case 24: return m_nTotArea;
            }
        }

		fBleed         = GetGutter(itm.Bleed);
		float fPrtAs   = GetGutter(itm.PrtAs);
		int nItemQty   = m_nItemQty * m_nSheetsSet;
		int nEaForm    = nItemQty;
		if (itm.Up > 1)							// How many sheets for the run
		{
			nEaForm    = (int)(ROUNDUP + ((float)nItemQty / (float)itm.Up));
		}
		int nTotWidth  = 0;
		int nTotHeight = 0;
		int nTotArea   = 0;
		float fWidth   = 0;
		float fHeight  = 0;
		if (!ser.IsSizeNull())
		{
			ParseSize(ser.Size, ref fWidth, ref fHeight);
		}
		// Side1 above 0 sizes forms from the main item and stores the totals in fields for later
		// calls.
		bool bSizeIsCSF= (itm.Side1 > 0);	// Only for Wide-Format Media
		float fSzWidth, fSzHeight;
		if (bSizeIsCSF)
		{
            fSzWidth   = m_fWidth  + fBleed;
            fSzHeight  = m_fHeight + fPrtAs;
		}
		else
		{
            fSzWidth   = itm.Width  + fBleed;
            fSzHeight  = itm.Height + fPrtAs;
		}
        if (fHeight == 0)
        {
            nTotWidth  = (int)(ROUNDUP + nEaForm * fSzWidth);
            nTotHeight = (int)(ROUNDUP + nEaForm * fSzHeight);
            nTotArea   = (int)(ROUNDUP + nTotHeight * fWidth);
        }
        else
        {
            nTotWidth  = (int)(ROUNDUP + nEaForm * fWidth);
            nTotHeight = (int)(ROUNDUP + nEaForm * fHeight);
            nTotArea   = (int)(ROUNDUP + nTotHeight * fWidth);
        }
		if (bSizeIsCSF)
		{
			m_nTotWidth  = nTotWidth; 
			m_nTotHeight = nTotHeight;
			m_nTotArea   = nTotArea;
		}

		switch (nQtyBy)
		{
			case 23:
				return nTotHeight;
			case 24:
				return nTotArea;
 			default:
				break;
		}
		return 0;
	}

    // bleed: 0=No 1=1/4in 2=1/2in 3=3/4in 4=1in 5=1.5in 6=2in
	private float GetGutter(int nGutterCode)
	{
		switch (nGutterCode)
		{
			case 1:
			case 2:
			case 3:
			case 4:
                return (float)(0.25 * nGutterCode);
			case 5:
				return 1.5f;
			case 6:
				return 2.0f;
			default:
				return 0;
		}
    }

    // Get Press-Paper-Finish Workload DiffTables
	private void OpenDiffTable(int nPressSerNo, int nPapCatNo, string sPapRunSz)
	{
		// Reads the press's difference row: fields 1 to 76 hold paper rows 1 to 19 of four values,
		// 77 to 171 hold job rows of five, and 172 to 189 hold the speed pairs. Rows matching the
		// paper size, coverage, register, bleed and sides are then summed into row 0 and capped.
		if (nPressSerNo == 0)
            return;

		m_SerDiffTbl = DataBase.GetDataTable(string.Format("SELECT * FROM ServiceDiffTables WHERE SerNo = {0}", nPressSerNo), "dataset");
		if (m_SerDiffTbl.Rows.Count == 0)
			return;
		DataRow dr    = m_SerDiffTbl.Rows[0];
		// Paper Differential Levels
		int nBase     = 1;
		for (int i = 1; i <= m_nLimitRow; i++ )
		{
			m_PapDiff[i, 0] = i;
			for (int j = 1; j <= 4; j++ )
			{
				m_PapDiff[i, j] = (int)dr[nBase++];
			}
		}
		// Job Differential Levels
		nBase         = 77;
		for (int i = 1; i <= m_nLimitRow; i++ )
		{
			for (int j = 0; j <= 4; j++ )
			{
				m_JobDiff[i, j] = (int)dr[nBase++];
			}
		}

		// Speed Table
		nBase         = 172;
		for (int i = 0; i <= 8; i++ )
		{
			for (int j = 0; j <= 1; j++ )
			{
				m_SpeedTbl[i, j] = (int)dr[nBase++];
			}
		}
		//  Extra Price Based On PaperSize
		int    nSizeRow  = 1;
		int    nCovRow   = 5;
		int    nReg      = 9;
		int    nBleed    = 13;
		int    n2sides   = 14;
		// Sheet area is tested against the size thresholds in column 0. With 100, 200, 300, 400,
		// an area of 93.5 picks the smallest row and 350 the larger row. Largest is checked before
		// larger.
		if (IsSheet(nPapCatNo))
		{
			float fPapArea   = CalculateArea(sPapRunSz);
			if (fPapArea > 0)
			{
				if (m_JobDiff[nSizeRow, 0] > 0 && fPapArea <= m_JobDiff[nSizeRow, 0])
					AddDiffAtRow(nSizeRow, "Smallest Size");
				else if (m_JobDiff[nSizeRow+1, 0] > 0 && fPapArea < m_JobDiff[nSizeRow+1, 0])
					AddDiffAtRow(nSizeRow+1, "Smaller Size");
				else if (m_JobDiff[nSizeRow+3, 0] > 0 && fPapArea >= m_JobDiff[nSizeRow+3, 0])
					AddDiffAtRow(nSizeRow+3, "Largest Size");
				else if (m_JobDiff[nSizeRow+2, 0] > 0 && fPapArea > m_JobDiff[nSizeRow+2, 0])
					AddDiffAtRow(nSizeRow+2, "Larger Size");
			}
		}
		// Coverage and register codes select rows counting up from 5 and from 9.
		if (m_nCov > 0)
		{
			AddDiffAtRow(m_nCov+nCovRow-1, "Coverage");
		}
		if (m_nReg > 0)
		{
			AddDiffAtRow(m_nReg+nReg-1, "Register");
		}
		if (m_nBleed > 0)
		{
			AddDiffAtRow(nBleed, "Bleed");
		}
		if (m_b2Sides)
		{
			AddDiffAtRow(n2sides, "Side2");
		}
		// Limit Setup and Percent
		for (int i = 1; i <= 4; i++ )
		{
			int nLimit  = m_JobDiff[m_nLimitRow, i];
			if (nLimit > 0 && m_JobDiff[m_nSumRow, i] > nLimit)
				m_JobDiff[m_nSumRow, i] = nLimit;
		}
	}

    // Add Ext. Paper Setup and Percent Waste
    private void AddDiffAtRow(int nRow, string sAddDiff)
    {
        // Only columns 1 to 4 are summed, so the threshold in column 0 stays out of the total.
        for (int i = 1; i <= 4; i++)
        {
            m_JobDiff[m_nSumRow, i] += m_JobDiff[nRow, i];
        }
    }

    // Create a new row in item list
	private ItmSerRow AddItemSerRow(ItemsRow itm, ServicesRow ser)
	{
		ItmSerRow    isr = new ItmSerRow();
		isr.itm      = itm;
		isr.ser      = ser;
		ItmSerList.Add(isr);
		return isr;
	}

	private ItmSerRow GetItemSerRow(int nID)
	{
        // Returns the first row whose ItemID matches, or null, which CalcPressQty accepts.
        foreach (ItmSerRow isr in ItmSerList)
        {
            if (isr.itm.ItemID == nID)
            {
                return isr;
            }
        }
		return null;
	}

    // Split Size
	private void ParseSize(string sSize, ref float fWidth, ref float fHeight)
	{
		string[] strings = new string[2];
		// Expects "WidthxHeight". Convert.ToSingle throws on text that is not a number.
		Functions.ToArray(sSize.ToLower(), "x", strings);
		string sWidth  = strings[0];
		string sHeight = strings[1];
		fWidth  = Convert.ToSingle(sWidth);
		fHeight = Convert.ToSingle(sHeight);
	}

    // Sheet Area
	private float CalculateArea(string sSize)
	{
		float fWidth  = 0;
		float fHeight = 0;
		ParseSize(sSize, ref fWidth, ref fHeight);
		// Falls back to the single nonzero dimension, then to 1.
		if (fWidth > 0f && fHeight > 0f)
			return (fWidth * fHeight);
		else if (fWidth > 0f)
			return fWidth;
		else if (fHeight > 0f)
			return fHeight;
		return 1;
	}

    // Paper vs Run Time  Cost & Price
	private double GetSpeedAdj(int nRunLength)
	{
		int    nL0, nL1;
		int    nR0, nR1;
		nL0 = nL1 = 0;
		nR0 = nR1 = 0;

		// At or below the first run length, returns its adjustment. Above it, interpolates between
		// nonzero entries, so (1000, -20) and (10000, 10) give -5 at 5500.
		int nVal      = m_SpeedTbl[0, 0];
		if (nVal   == 0 || nRunLength <= nVal)
			return m_SpeedTbl[0, 1];

		nL0           = nVal;
		for (int i = 0; i < 9; i++)
		{
			int nAdj  = m_SpeedTbl[i, 1];
			if (nAdj != 0)
			{
				int nRun  = m_SpeedTbl[i, 0];
				if (nRun  <= nRunLength)
				{
					nL0   = nRun;
					nL1   = nAdj;
				} 
				if (nRun  >= nRunLength)
				{
					nR0   = nRun;
					nR1   = nAdj;
					break;
				}
			}
		}
		return Interpolate(nRunLength, nL0, nR0, nL1, nR1);
	}

    // Combine Sides into Passes
	private int GetPasses(byte nSide1, byte nSide2)
	{
		byte nColor1  = GetSideColors(nSide1);
		byte nColor2  = GetSideColors(nSide2);
		bool bPrintAs2x2 = false;
		if (nColor1 == 0 && nColor2 == 0)
			return 0;
		if (nColor1 < nColor2)
			swap(ref nColor1, ref nColor2);

		// Print-as values 2 to 4 print side 2 like side 1.
		if (m_nPrintAs > 1 && m_nPrintAs < 5)
		{
			nColor2      = nColor1;
			bPrintAs2x2  = true;
		}

		if (m_nColorHead == 0)	// No Wash Required (Digitals)
		{
			return (nColor1 + nColor2);
        } 
		else if (m_nColorHead <= (int)ColorHeads.NineOverZero)	// Diff Ink Heads
		{ 
			int nColorsPerPass  = m_nColorHead;
			// Each side rounds up to whole passes of the heads, so 4 heads with 5 and 2 colors
			// take 2 passes.
			return  (nColor1 + nColorsPerPass)/(nColorsPerPass + 1) + (nColor2 + nColorsPerPass)/(nColorsPerPass + 1);
		} 
		else if (m_nColorHead <= (int)ColorHeads.NineOverNine)	// Same Ink Head(s)
		{ 			
			int nColorsPerPass  = m_nColorHead - (int)ColorHeads.OneOverOne;
            int result          = ((nColor1 + nColorsPerPass)/(1 + nColorsPerPass));
			if (bPrintAs2x2)
			    result         *= 2;
            return result;
        } 
		else if (nColor1 > 0 && nColor2 > 0)
		{ 	
			return 2;
        } 
		return 1;
    }

	private int GetRunLength(int nParts, int nPapUp, int nSheetsSet)
	{
		// Pad-type documents multiply by sheets. Otherwise the quantity is divided by ups, so 1000
		// on 4-up gives 250, and the result is at least 1.
		int n = m_nItemQty * nParts;
		if (m_nDocType >= (int)DocTypes.DOC_PAD)
        {
		    n*= nSheetsSet;
            nSheetsSet = 1;
        }

        if (m_nPrintAs > 4)
        {
            if (nSheetsSet > 0 && nPapUp > nSheetsSet)
                n   = (int)(ROUNDUP + n / ((double)nPapUp/(double)nSheetsSet));
        }
        else if (nPapUp > 1)
            n       = (int)(ROUNDUP + ((double)n / (double)nPapUp));  // Use Output
		return System.Math.Max(1, n);
    }

	private double GetCaliper(ServicesRow ser, string sPapNote)
	{
        // A missing caliper is taken as 0.004 except for sheet papers. Those read a weight from
        // the leading digits of the name, or of the note, and cover weights below 30 are
        // multiplied by 8.8.
        double result   = ser.Caliper;
        if (result == 0)
        {
            if (IsNCR(ser.CatNo))
            {
                result = 0.004;
            }
            else if (IsSheet(ser.CatNo))
            {
                int nWeight = Functions.ToIntFromTo(ser.Name, 0, 5);
                if (nWeight < 1)
                    nWeight = Functions.ToIntFromTo(sPapNote, 0, 5);		// Oversize Pap Gets Note Field
                if (ser.CatNo == (int)SerCats.CAT_CCOVER && nWeight < 30)
                    nWeight = (int)(nWeight * 8.8);
                result      = WeightToCaliper(nWeight, ser.CatNo);
            }
            else
            {
                result  = 0.004;
            }
        }
		return result;
    }

    // Weight to Caliper
	private double WeightToCaliper(int nWeight, int nCatNo)
	{
		// The category offset from CAT_BOND must fall in the twelve entries. A weight of 0 or
		// above 999 takes the default entry.
		if (nCatNo > (int)SerCats.CAT_CCOVER)
			return 0.004;
		int      nNdx    = nCatNo - (int)SerCats.CAT_BOND;
		int[]    nSheetDefWeights = {20, 60,  67, 110,  20,  20,  60,  60,  60, 65, 60, 65};
		int[]    nSheetPerReamWeights = {200, 507, 343, 416,  200, 200, 300, 300, 507, 278, 507, 278 };
		if (nWeight == 0 || nWeight > 999)
			nWeight = nSheetDefWeights[nNdx];

		return (0.004 * nWeight) / (0.1 * nSheetPerReamWeights[nNdx]);
    }

    // Service Category Code Testing
	public static bool IsProof(int nCatNo)			{	return (nCatNo == (int)SerCats.CAT_PROOF);	}
	public static bool IsPlate(int nCatNo)			{	return (nCatNo == (int)SerCats.CAT_PLATE);	}
	/// <summary>
	/// Paper spans bond to PAPERX with envelopes included. IsSheet drops envelopes, and IsOtherPap
	/// keeps the categories after them.
	/// </summary>
	public static bool IsPAPER(int nCatNo)			{	return (nCatNo >= (int)SerCats.CAT_BOND && nCatNo <= (int)SerCats.CAT_PAPERX);	}
	public static bool IsEnvelope(int nCatNo)		{	return (nCatNo >= (int)SerCats.CAT_ENV && nCatNo <= (int)SerCats.CAT_ENVX);	}
	public static bool IsSheet(int nCatNo)			{	return (IsPAPER(nCatNo) && !IsEnvelope(nCatNo));	}
	public static bool IsNCR(int nCatNo)			{	return (nCatNo == (int)SerCats.CAT_NCR);	}
	public static bool IsOtherPap(int nCatNo)		{	return (IsPAPER(nCatNo) && nCatNo > (int)SerCats.CAT_ENVX);	}
	public static bool IsPRINT(int nCatNo)			{	return (IsPRESS(nCatNo) || IsDIGIT(nCatNo));	}
	public static bool IsPRESS(int nCatNo)			{	return (nCatNo >= (int)SerCats.CAT_PRESS && nCatNo <= (int)SerCats.CAT_PRESSX);	}
	public static bool IsDIGIT(int nCatNo)			{	return (nCatNo >= (int)SerCats.CAT_DIGIT && nCatNo <= (int)SerCats.CAT_DIGITX);	}
    public static bool IsWIDE_FORMAT(int nCatNo)    { return (nCatNo >= (int)SerCats.CAT_WIDE1 && nCatNo <= (int)SerCats.CAT_MEDIUMX); }
    public static bool IsWIDE_PRINTER(int nCatNo)   { return (nCatNo >= (int)SerCats.CAT_WIDE1 && nCatNo <= (int)SerCats.CAT_WIDEX); }
    public static bool IsWIDE_MEDIUM(int nCatNo)    { return (nCatNo >= (int)SerCats.CAT_MEDIUM && nCatNo <= (int)SerCats.CAT_MEDIUMX); }
    public static bool IsFinishing(int nCatNo)		{	return (nCatNo >= (int)SerCats.CAT_FINISH && nCatNo <= (int)SerCats.CAT_FINISHX);	}
	public static bool IsBroker(int nCatNo)			{	return (nCatNo >= (int)SerCats.CAT_BROKER && nCatNo <= (int)SerCats.CAT_BROKERX);	}
	public static bool IsQSale(int nCatNo)			{	return (nCatNo == (int)SerCats.CAT_QSALE);						}

	private void swap(ref byte nSide1, ref byte nSide2)
	{
		byte nTemp = nSide1;
		nSide1     = nSide2;
		nSide2     = nTemp;
	}

    // 0=NoSides 1=Each 2=Diff 3=Any1 4=AnyBoth 5=Both
	private byte GetSidesNdx(byte nSide1, byte nSide2)
	{
		if (nSide1 < nSide2)
			swap(ref nSide1, ref nSide2);
		byte result = 1;	// Each
		if (nSide1 == 0  && nSide2 == 0)
			result   = 0;
		else if (nSide1 == 1  && nSide2 == 1)
			result   = 2;
		else if(nSide1 > 1  && nSide2 == 0)
			result   = 3;
		else if(nSide1 > 1  && nSide2 == 1)
			result   = 4;
		else if(nSide1 > 1  && nSide2 > 1)
			result   = 5;
		return result;
	}

    // How many sides of the paper will be printed
	private byte GetSidesPrinted(byte nSide1, byte nSide2)
	{
		int nResult;
		if (nSide1 > 0 && nSide2 > 0)
			nResult      = 2;	// Both
		else if (nSide1 <= 0 && nSide2 <= 0)
			nResult      = 0;
		else
			nResult      = 1;
		return (byte) nResult;
	}

	private byte GetColorsPrinted(byte nSide1, byte nSide2)
	{
        return (byte)(GetSideColors(nSide1) + GetSideColors(nSide2));
	}

    // Colors per Side
	private byte GetSideColors(byte nSide)
	{
		// Side values of 6 and up count as the value minus 5 colors, so 7 gives 2.
		int nResult;
		if (nSide <= 0)
			nResult      = 0;
		else if (nSide < 6)
			nResult      = nSide;
		else
			nResult      = nSide - 5;
		return (byte) nResult;
	}

    // Round to Cents
	private decimal MakeExactCents(decimal cCurr)
	{
		// Adding 0.00049 makes half cents round up despite banker's rounding: 1.225 gives 1.23 and
		// 1.2245 gives 1.22.
		decimal cNewPr  = cCurr + 0.00049M;
        return decimal.Round(cNewPr, 2);
     }

    // Result[i] = S[x1] + (x - X[x1])*(S[x2] - S[x1]) / (X[x2] - X[x1])
    private double Interpolate(int nQty, int nQty1, int nQty2, int nVal1, int nVal2)
    {
		int nQtyDif   = nQty2 - nQty1;
		int nValDif   = nVal2 - nVal1;
		// Zero or flat inputs return nVal1, or nVal2 when nVal1 is 0. Quantities outside the range
		// extrapolate, for example 3000 between (1000, 4000) and (5000, 8000) gives 6000.
		if (nQty == 0 || nQty1 == 0 || nQty2 == 0 || nQtyDif == 0 || nValDif == 0 )
			return (nVal1 != 0) ? nVal1 : nVal2;
        if (nVal2 == 0)
            return nVal1;
        double  dSlope = (double) nValDif / (double) nQtyDif;
        return nVal1 + dSlope * (nQty - nQty1);
    }          

	private void InitItemPricingMembers()
	{
		// Clears every per-item field before each item. Sides start at 1, and the difference
		// arrays hold rows 0 to 19, with row 0 as the sum and row 19 as the limits. Fresh SerTable
		// and ItmSerList keep the previous item's rows from being priced again.
		m_nPaperID            = 0;
		m_nPressID            = 0;
		m_nPressSerNo         = 0;
		m_nDocType            = 0;
		m_nPriceLevel         = 0;
		m_nRoundPrice         = 0;	// CheckForRoundingPrice
		m_nItemQty            = 0;	// FetchFromItemsChgQty
		m_nItemSheets         = 0;	// FetchFromItemsSheet
		m_nPlates             = 0;
		m_nDummyPlates        = 0;
		m_nSheetsSet          = 0;
		m_nPagesSet           = 0;
		m_nStdSzSheets        = 0;
		m_nRunSzSheets        = 0;
		m_nFinSzSheets        = 0;
		m_nRunSzNoWaste       = 0;
		m_dPapCaliper         = 0;
		m_dPapSetup           = 0;
		m_dPapSpeed           = 0;
		m_nCov                = 0;
		m_nReg                = 0;
		m_nBleed              = 0;
		m_nPrintAs            = 0;
		m_nImpressions        = 0;
		m_nPasses             = 0;
		m_nRunLength          = 0;
		m_nSidesColumn        = 0;
		m_nColorHead          = 0;
		m_nWash               = 0;
		m_nMix                = 0;
		m_bUsePapStds         = false;
		m_nUseWasteBy         = 0;
		m_b2Sides             = false;
		m_nSides              = 1;
		m_bDigital            = false;
		m_dPapDifSetup        = 0;
		m_nPapDifPercent      = 0;
		m_dUseSetWaste        = 0;
		m_dUseRunWaste        = 0;
		m_nFinSetWaste        = 0;
		m_dFinWPercent        = 0;
		m_fWidth              = 0;
		m_fHeight             = 0;
		m_nMediumID           = 0;
		m_nPrinterID          = 0;

		m_nPriceTableID       = 0;
		m_nUps                = 0;
		m_nTotWidth           = 0;
		m_nTotHeight          = 0;
		m_nTotArea            = 0;
		m_nPrintArea          = 0;

		m_bPriceLocked        = false;
		m_nWasSavedAs         = 0;
		m_cDefCost            = 0;
		m_cDefPrice           = 0;

		// Pricing Table Properties
		m_MarkupTbl           = new DataTable();
		m_WasteTbl            = new DataTable();
		m_SerDiffTbl          = new DataTable();
		m_PapDiff             = new int[20, 5];
		m_JobDiff             = new int[20, 5];
		m_SpeedTbl            = new int[9, 2];
		m_nSumRow             = 0;	// SumTableRow
		m_nLimitRow           = 19;	// LimitTableRow
		m_SetTbl              = new int[20];
		m_RunTbl              = new int[36];

		// Data for this Item
		SerTable              = new ServicesDataTable();
		ItmSerList            = new ArrayList();
	}

	/// <summary>
	/// Builds a comma list of quantities. "Price List" gives 120 steps: 25 up to 50, 50 up to 1000,
	/// 100 up to 10000 and 1000 beyond (25, 50, 100, 150 …). "Varies" is fixed. Other input reads a
	/// step, an upper bound and an optional start, and the loop stops at 1000 entries.
	/// </summary>
	public static string GetQtyBreaks(string sQtyList)
	{
		int n   = 0;
		int nMaxQty = 0;
		int qty = 0;
		string s= "";
		if (sQtyList == "Price List")
		{
			int interval1  = 25;
			while (n < 120)
			{
				if (qty < 50)
				{
					interval1= 25;
				}
				else if (qty < 1000)
				{
					interval1= 50;
				}
				else if (qty < 10000)
				{
					interval1= 100;
				}
				else
					interval1= 1000;
				qty += interval1;
				Functions.AddText(ref s, qty.ToString(), ",");
				n   ++;
			}
		}
		else if (sQtyList == "Varies")
		{
			s = "500,1000,5000,10000";
		}
		else
		{
			int nDash = Functions.IndexOf(sQtyList, "-");
			int nAt = Functions.IndexOf(sQtyList, "@");
			int interval2    = 0;
			// With both '-' and '@', the start is the first number less one step, so the first
			// value listed is that number itself.
			if (nDash > 0 && nAt > nDash )
			{
				interval2   = Functions.ToIntFromTo(sQtyList, nAt+1, 0);
				qty         = Functions.ToIntFromTo(sQtyList, 0, nDash) - interval2;
				nMaxQty     = Functions.ToIntFromTo(sQtyList, nDash+1, nAt);
			}
			else if (nDash > 0)
			{
				interval2   = Functions.ToIntFromTo(sQtyList, 0, nDash);
				nMaxQty     = Functions.ToIntFromTo(sQtyList, nDash+1, 0);
			}
			else
			{
				// A lone number is the step, and the list runs to 30 steps.
				interval2   = Functions.ToInt(sQtyList);
				nMaxQty     = interval2 * 30;
			}
			if (interval2 > 0 && nMaxQty > interval2)
			{
				int nl      = 0;
				while (qty < nMaxQty && nl++ < 1000 )
				{
					qty     += interval2;
					Functions.AddText(ref s, qty.ToString(), ",");
				}
			}
		}
		return s;
	}
}
