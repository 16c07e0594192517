/*
 * Static helpers built in layers: case-insensitive string slicing, lenient conversions that return
 * zero or empty instead of throwing, display formatting, DataTable cell access, and builders of
 * HTML table fragments. Higher builders such as GetItemSpecs and ToHtmlTable read cells through
 * GetCellT, convert with ToInt and ToDec, and format with FormatInt and FormatCur. Empty results
 * therefore cascade: a zero or missing value formats as "", and TableAddRow or FormatDataColumn
 * then drops the row. A simple HTTP fetch and a reachability probe sit alongside.
 */
using System;
using System.IO;
using System.Web;
using System.Data;
using System.Collections;
using System.Net;

public class Functions
{
    /// <summary>
    /// False whenever either string is null or empty, unlike String.Contains, which treats an empty
    /// needle as found. The match ignores case using the current culture.
    /// </summary>
    public static bool Contains2(string s0, string s1) // case NOT sensative
    {
        return IndexOf(s0, s1) > -1;
    }

    /// <summary>
    /// A null or empty argument on either side gives -1 instead of throwing.
    /// </summary>
    public static int IndexOf(string s0, string s1) // case NOT sensative
    {
        if (!String.IsNullOrEmpty(s0) && !String.IsNullOrEmpty(s1))
        {
            return s0.IndexOf(s1, StringComparison.CurrentCultureIgnoreCase);
        }
        return -1;
    }

    /// <summary>
    /// Returns the text before the first match, or up to and including it when bIncludeS1 is set;
    /// an absent marker returns the whole input. Example: GetLeft("Paper • 4/4", " • ", false)
    /// gives "Paper".
    /// </summary>
    public static string GetLeft(string s0, string s1, bool bIncludeS1)
    {
        return GetSubString(s0, s1, bIncludeS1, false);
    }

    /// <summary>
    /// Returns the text after the first match, or starting at it; an absent marker gives "".
    /// Example: GetRight("Paper • 4/4", " • ", false) gives "4/4".
    /// </summary>
    public static string GetRight(string s0, string s1, bool bIncludeS1)
    {
        return GetSubString(s0, s1, bIncludeS1, true);
    }

    private static string GetSubString(string s0, string s1, bool bIncludeS1, bool bRight)
    {
        if (!String.IsNullOrEmpty(s0) && !String.IsNullOrEmpty(s1))
        {
            int nNdx = IndexOf(s0, s1);
            if (nNdx > -1)
            {
                string ret;
                if (bRight)
                {
                    if (bIncludeS1)
                    {
                        ret = s0.Substring(nNdx);
                    } 
                    else
                    {
                        ret = s0.Substring(nNdx + s1.Length);
                    }
                }
                else
                {
                    if (bIncludeS1)
                    {
                        ret = s0.Substring(0, nNdx + s1.Length);
                    }
                    else
                    {
                        ret = s0.Substring(0, nNdx);
                    }
                }

                return ret;
            }
            // Marker not found: the left side falls back to the full text, and the right side
            // falls through to the empty result, as null or empty inputs do.
            if (!bRight)
            {
                return s0;
            }
        }
        return "";
    }

    /// <summary>
    /// Returns nChars characters from nStart, clipped to the text; nStart of -1 takes the last
    /// nChars. Example: ("12345", 2, -1) gives start 3 and length min(2, 5-3)=2, so "45". A start
    /// past the end makes the length negative and returns "".
    /// </summary>
    public static string GetSubStr(string sText, int nChars, int nStart)
    {
        if (sText == null || sText == "" || nChars == 0)
        {
            return "";
        }

        if (nStart == -1)
        {
            nStart = Math.Max(0, sText.Length - nChars);
        }

        int nEnd = Math.Min(nChars, sText.Length - nStart);
        if (nEnd > 0 && nStart > -1)
        {
            return sText.Substring(nStart, nEnd);
        }

        return "";
    }

    /// <summary>
    /// Cuts out the first "{...}" span, braces included, and trims the ends. Nothing changes when
    /// "}" comes before "{". Example: "Cards {500} Gloss" becomes "Cards  Gloss", with the inner
    /// double space kept.
    /// </summary>
    public static void RemoveQtyBreaks(ref string sText)
    {
        if (!String.IsNullOrEmpty(sText))
        {
            int nNdxL = sText.IndexOf("{");
            int nNdxR = sText.IndexOf("}");
            if (nNdxL > -1 && nNdxR > nNdxL)
            {
                sText = sText.Substring(0, nNdxL) + sText.Substring(nNdxR + 1);
                sText = sText.Trim();
            }
        }
    }

    /// <summary>
    /// Takes the text after the first "WHERE ", then cuts it at " GROUP BY" and at " ORDER BY".
    /// Example: "SELECT * FROM T WHERE a=1 ORDER BY b" gives "a=1". With no WHERE the result is "",
    /// because GetRight returns empty and GetLeft keeps it empty.
    /// </summary>
    public static string GetWhereGetSubStr(string sSQL)
    {
        string ret = GetRight(sSQL, "WHERE ", false);
        ret = GetLeft(ret, " GROUP BY", false);
        ret = GetLeft(ret, " ORDER BY", false);
        return ret;
    }

    /// <summary>
    /// Returns the ordering columns after the first "ORDER BY ", or "" when that clause is absent.
    /// </summary>
    public static string GetOrderByGetSubStr(string sSQL)
    {
        return GetRight(sSQL, "ORDER BY ", false);
    }

    /// <summary>
    /// Returns the text enclosed in double quotes; a null input yields just the two quote
    /// characters.
    /// </summary>
    public static string InQuotes(string sText)
    {
        string sQ1 = "\"";
        int n1 = IndexOf(sText, sQ1);

        if (n1 > -1)
        {
            sText = sText.Replace(sQ1, sQ1 + sQ1 + sQ1);
        }
        return sQ1 + sText + sQ1;
    }

    /// <summary>
    /// Collects the run of digits starting at nFrom, stopping at the first non-digit or at nTo. nTo
    /// is clipped to the length, and 0 or less means the end. Example: ("80lb Cover", 0, 5)
    /// collects "80" and returns 80. A leading letter or sign collects nothing and returns 0.
    /// </summary>
    public static int ToIntFromTo(string sData, int nFrom = 0, int nTo = 0)
    {
        if (String.IsNullOrEmpty(sData) || sData == "0" )
        {
            return 0;
        }

        if( nTo <= 0)
        {
            nTo = sData.Length;
        } 
        else
        {
            nTo = Math.Min(nTo, sData.Length);
        }
        string sTxt = "";
        for (int i = nFrom; i < nTo; i++)
        {
            if (Char.IsDigit(sData[i]) == false)
            {
                break;
            }
            sTxt += sData[i];
        }
        return ToInt(sTxt);
    }

    /// <summary>
    /// Null becomes "", so the object overloads of ToInt, ToDec, ToByte and ToDate parse null or
    /// DBNull values without extra checks.
    /// </summary>
    public static string ToText(object obj)
    {
        if (obj == null)
        {
            return "";
        }
        return obj.ToString();
    }

    public static int ToInt(object obj)
    {
        return ToInt(ToText(obj));
    }

    /// <summary>
    /// Returns 0 for anything int.TryParse rejects, including "1.5" or "1,234", so 0 also stands
    /// for unparseable input.
    /// </summary>
    public static int ToInt(string sData)
    {
        int nRet = 0;
        if (int.TryParse(sData, out nRet))
        {
            return nRet;
        }
        return 0;
    }

    public static decimal ToDec(object obj)
    {
        return ToDec(ToText(obj));
    }

    /// <summary>
    /// Parses with the current culture's separators; a failure gives 0.
    /// </summary>
    public static decimal ToDec(string sData)
    {
        decimal dRet = 0;
        if (decimal.TryParse(sData, out dRet))
        {
            return dRet;
        }
        return 0;
    }

    public static byte ToByte(object obj)
    {
        return ToByte(ToText(obj));
    }

    /// <summary>
    /// Text outside 0 to 255 fails and gives 0; for example, "300" returns 0.
    /// </summary>
    public static byte ToByte(string sData)
    {
        byte cRet = 0;
        if (byte.TryParse(sData, out cRet))
        {
            return cRet;
        }
        return 0;
    }

    public static DateTime ToDate(object obj)
    {
        return ToDate(ToText(obj));
    }

    /// <summary>
    /// On failure TryParse leaves DateTime.MinValue, which callers then receive; InitRow stores the
    /// same value for blank dates.
    /// </summary>
    public static DateTime ToDate(string sData)
    {
        DateTime dtRet;
        DateTime.TryParse(sData, out dtRet);
        return dtRet;
    }

    public static string FormatSize(string sW, string sH)
    {
        decimal fW = ToDec(sW);
        decimal fH = ToDec(sH);
        return FormatSize(fW, fH);
    }

    /// <summary>
    /// Joins a positive width and height as "W x H", uses a single positive side alone, and returns
    /// "" when neither side is positive. Example: (8.5, 11) gives "8.5 x 11", and (8.5, 0) gives
    /// "8.5".
    /// </summary>
    public static string FormatSize(decimal fW, decimal fH)
    {
        string ret = "";
        if (fW > 0 && fH > 0)
        {
            ret = String.Format("{0} x {1}", fW, fH);
        }
        else if (fW > 0)
        {
            ret = String.Format("{0}", fW);
        }
        else if (fH > 0)
        {
            ret = String.Format("{0}", fH);
        }
        return ret;
    }

    public static string FormatInt(string sData, string sFormat = "##,#")
    {
        return FormatInt(ToInt(sData), sFormat);
    }

    /// <summary>
    /// With the default "##,#" pattern, zero formats as "" and 1234 as "1,234" with the current
    /// culture's group separator. That empty result is what makes TableAddRow drop a zero quantity.
    /// </summary>
    public static string FormatInt(int nData, string sFormat = "##,#")
    {
        return nData.ToString(sFormat);
    }

    public static string FormatCur(string sData, string sIfZero = "", String sFormat = "{0:$#,##0.00}")
    {
        decimal dValue = ToDec(sData);
        return FormatCur(dValue, sIfZero, sFormat);
    }

    /// <summary>
    /// An exact zero returns the caller's sIfZero, and any other amount within ±0.0001 returns ""
    /// regardless of sIfZero. Example: 12.5 gives "$12.50", while 0.00005 gives "".
    /// </summary>
    public static string FormatCur(decimal dAmt, string sIfZero = "", String sFormat = "{0:$#,##0.00}")
    {
        if (dAmt == 0)
        {
            return sIfZero;
        }

        if (-0.0001m <= dAmt && dAmt <= 0.0001m)
        {
            return "";
        }

        return String.Format(sFormat, dAmt);
    }

    public static bool IsZero(decimal dAmt)
    {
        return dAmt == 0.0m;
    }

    /// <summary>
    /// Amounts above 0.0001 are chargeable. IsNoCharge flags nonzero amounts within ±0.0001, which
    /// is separate from an exact zero that IsZero reports.
    /// </summary>
    public static bool IsChargeable(decimal dAmt)
    {
        return (dAmt > 0.0001m);
    }

    public static bool IsNoCharge(decimal dAmt)
    {
        return (dAmt != 0) && (-0.0001m <= dAmt && dAmt <= 0.0001m);
    }

    /// <summary>
    /// Splits on the whole string sChar and keeps empty entries; a null input is treated as "" and
    /// yields one empty element.
    /// </summary>
    public static string[] Split(string sNames, string sChar, bool bMinOne = false)
    {        
        if (sNames == null)
            sNames = "";

        string[] charSeparator = new[] { sChar };
        string[] arr = sNames.Split(charSeparator, StringSplitOptions.None);

        if (arr.Length == 0)
        {
            if (bMinOne)
            {
                arr = new[] { "" };
            }
        }

        return arr;
    }

    /// <summary>
    /// Pads the split result with "" up to nMinLength, so callers can index that many entries
    /// without range checks. Example: ("a,b", ",", 3) gives ["a", "b", ""].
    /// </summary>
    public static ArrayList ToArrayList(string sNames, string sChar = ",", int nMinLength = 2)
    {
        string[] arr = Split(sNames, sChar, false);
        ArrayList arrRet = new ArrayList(arr);
        while (arrRet.Count < nMinLength)
        {
            arrRet.Add("");
        }
        return arrRet;
    }

    /// <summary>
    /// Fills the caller's preallocated array from the split. Extra pieces are dropped, slots with
    /// no piece keep their prior values, and a null input leaves the array untouched;
    /// ParsePaperNote seeds its arrays with "" for this reason.
    /// </summary>
    public static void ToArray(string sNames, string sChar, string[] arr)
    {
        if (sNames != null)
        {
            string[] charSeparator = new[] { sChar };
            string[] result = sNames.Split(charSeparator, StringSplitOptions.None);
            Array.Copy(result, arr, Math.Min(arr.GetLength(0), result.GetLength(0)));
        }
    }

    /// <summary>
    /// Padding to ndx+1 entries makes an index past the end return "" instead of throwing. Example:
    /// ("a,b", 4) gives "".
    /// </summary>
    public static string GetTextByNdx(string sNames, int ndx, string sChar = ",")
    {
        ArrayList arr = ToArrayList(sNames, sChar, ndx+1);
        return (string)arr[ndx];
    }

    /// <summary>
    /// Normalises the label to end in ": " and appends "- label: value" to s0 with a &lt;br/&gt;
    /// separator. Nothing is added when either part is empty. Example: ("Size", "A4") adds "- Size:
    /// A4".
    /// </summary>
    public static void AddBullet(ref string s0, string sName, string sValue)
    {
        if (sName != "" && sValue != "")
        {
            if (sName.EndsWith(":"))
            {
                sName += " ";
            } 
            else if( ! sName.EndsWith(": ") )
            {
                sName += ": ";
            }
            AddText(ref s0, "- " + sName + sValue, "<br/>");
        }
    }

    public static string HtmlTable(string sRows, string sDivClass = "", string sTableClass = "table-xtra-condensed table-borderless")
    {
        return String.Format("<div class='{0}'><table class='table {1}'>{2}</table></div>", sDivClass, sTableClass, sRows);
    }

    /// <summary>
    /// Returns "" when the label or value is empty, so callers concatenate rows unconditionally and
    /// empty fields vanish. GetItemSpecs passes " " to force a divider row.
    /// </summary>
    public static string TableAddRow(string sLabel, string sValue, string sClass = "pp-bold")
    {
        if (sLabel != "" && sValue != "")
        {
            return String.Format("<tr><td class='{0}' width='100'>{1}</td><td>{2}</td></tr>", sClass, sLabel, sValue);
        }
        return "";
    }

    /// <summary>
    /// Follows the same empty rule as TableAddRow; the parts are joined with no separator, so sName
    /// must carry its own punctuation.
    /// </summary>
    public static string FormatListItem(string sName, string sValue, string sDot = "")
    {
        if (sName != "" && sValue != "")
        {
            return String.Format("{0}{1}{2}<br/>", sDot, sName, sValue);
        }
        return "";
    }

    /// <summary>
    /// Inserts sBreak only when s0 already holds text, and prefixes sLabel when one is given; an
    /// empty s1 is ignored. Example: "" plus "A" gives "A", then plus "B" gives "A&lt;br/&gt;B".
    /// </summary>
    public static void AddText(ref string s0, string s1, string sBreak = "<br/>", string sLabel = "")
    {
        if (!String.IsNullOrEmpty(s1))
        {
            if (s0 != "")
            {
                s0 += sBreak;
            }
            if (sLabel != "")
            {
                s1 = sLabel + s1;
            }
            s0 += s1;
        }
    }

    public static string AddLine(string s1, string sBreak = "<br/>")
    {
        if (!String.IsNullOrEmpty(s1))
        {
            return s1 + sBreak;
        }
        return "";
    }
    /// <summary>
    /// Splits on the separator and rejoins the pieces with sBreak, while AddText skips the empty
    /// ones. Example: "a·b··c" gives "a&lt;br/&gt;b&lt;br/&gt;c".
    /// </summary>
    public static string ToTextLines(string s0, string Separator = "·", string sBreak = "<br/>")
    {
        ArrayList al0 = ToArrayList(s0, Separator, 0);
        string sRet = "";
        foreach (string s1 in al0)
        {
            Functions.AddText(ref sRet, s1, sBreak);
        }
        return sRet;
    }

    /// <summary>
    /// Column names come from a "|"-separated list, all typed as string, and nRows blank rows are
    /// appended. Example: ("Name|Qty", 2) gives two string columns and two rows.
    /// </summary>
    public static DataTable CreateTable(string sColumnNames, int nRows = 0)
    {
        DataTable table = new DataTable();
        ArrayList al = ToArrayList(sColumnNames, "|", 0);
        foreach (string s in al)
        {
            table.Columns.Add(new DataColumn(s, typeof(System.String)));
        }

        for (int i = 0; i < nRows; i++)
        {
            DataRow row = table.NewRow();
            table.Rows.Add(row);
        }

        return table;
    }

    /// <summary>
    /// Guarantees at least one row, then resets every row through InitRow, so single-row reads with
    /// nRow 0 find defaults instead of a missing row.
    /// </summary>
    public static void InitTable(DataTable table)
    {
        if (table.Rows.Count == 0)
        {
            DataRow row = table.NewRow();
            table.Rows.Add(row);
        }

        foreach (DataRow row in table.Rows)
        {
            InitRow(row, table.Columns);
        }
    }

    public static DataRow AddRow(DataTable table)
    {
        // The row is initialised before Rows.Add, so it joins the table with its defaults already
        // set.
        DataRow row = table.NewRow();
        InitRow(row, table.Columns);
        table.Rows.Add(row);
        return row;
    }

    /// <summary>
    /// Sets a default by column type: strings get "", dates get DateTime.MinValue, and most other
    /// types get the text "0", which the row converts to the column's type on assignment.
    /// </summary>
    public static void InitRow(DataRow row, DataColumnCollection columns)
    {
        foreach (DataColumn col in columns)
        {
            switch (col.DataType.ToString())
            {
                default:
                    row[col] = "0";
                    break;

                case "System.String":
                    row[col] = "";
                    break;

                case "System.DateTime":
                    row[col] = DateTime.MinValue;
                    break;

                case "System.DBNull":
                    break;
            }
        }
    }

    public static decimal GetCellD(DataTable table, string sColName, int nRow = 0)
    {
        return ToDec(GetCellT(table, sColName, nRow));
    }

    public static int GetCellI(DataTable table, string sColName, int nRow = 0)
    {
        return ToInt(GetCellT(table, sColName, nRow));
    }

    public static int GetCellI(DataTable table, int nCol, int nRow = 0)
    {
        return ToInt(GetCellT(table, nCol, nRow));
    }

    /// <summary>
    /// Returns "" when nRow is past the last row, which the numeric forms turn into 0.
    /// </summary>
    public static string GetCellT(DataTable table, string sColName, int nRow = 0)
    {
        if (nRow < table.Rows.Count)
        {
            return GetCellT(table.Rows[nRow], sColName);
        }
        return String.Empty;
    }

    public static string GetCellT(DataTable table, int nCol, int nRow = 0)
    {
        // Both indexes are range-checked, so an index past the end yields "" instead of throwing.
        if (nRow < table.Rows.Count && nCol < table.Columns.Count)
        {
            return GetCellT(table.Rows[nRow], nCol);
        }
        return String.Empty;
    }

    /// <summary>
    /// Matches ColumnName exactly and case-sensitively; returns -1 for a null table, an empty name
    /// or no match.
    /// </summary>
    public static int GetColumnNdx(DataTable table, string sColName)
    {
        if (table != null && !String.IsNullOrEmpty(sColName))
        {
            foreach (DataColumn col in table.Columns)
            {
                if (col.ColumnName == sColName)
                {
                    return col.Ordinal;
                }
            }
        }
        return -1;
    }

    public static decimal GetCellD(DataRow row, string sColName)
    {
        return ToDec(GetCellT(row, sColName));
    }

    public static int GetCellI(DataRow row, string sColName)
    {
        return ToInt(GetCellT(row, sColName));
    }

    public static byte GetCellB(DataRow row, string sColName)
    {
        return (byte)ToInt(GetCellT(row, sColName));
    }

    /// <summary>
    /// DBNull and a null row give "", so the numeric wrappers yield 0 for missing data.
    /// </summary>
    public static string GetCellT(DataRow row, string sColName)
    {
        if (row == null || row.IsNull(sColName))
        {
            return String.Empty;
        }
        return row[sColName].ToString();
    }

    /// <summary>
    /// A column index past the item count gives "" instead of throwing.
    /// </summary>
    public static string GetCellT(DataRow row, int nCol)
    {
        if (row == null || nCol >= row.ItemArray.Length || row.IsNull(nCol))
        {
            return String.Empty;
        }
        return row[nCol].ToString();
    }

    /// <summary>
    /// Any failure, such as a bad row index, an unknown column or a value the column can't convert,
    /// is swallowed and leaves the table as it was.
    /// </summary>
    public static void SetCell(DataTable table, string sColName, string sValue, int nRow = 0)
    {
        try
        {
            table.Rows[nRow][sColName] = sValue;
        }
        catch (Exception)
        {
        }
    }

    public static void SetCell(DataTable table, int nCol, string sValue, int nRow = 0)
    {
        try
        {
            table.Rows[nRow][nCol] = sValue;
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Sends a GET with the process's default credentials and returns the body as text. On any
    /// failure the returned string is an error description instead, so callers can tell the two
    /// apart only by content.
    /// </summary>
    public static string GetResponse(string sURL)
    {
        try
        {
            System.Net.HttpWebRequest request = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(sURL);
            request.Credentials = System.Net.CredentialCache.DefaultCredentials;

            System.Net.HttpWebResponse response = (System.Net.HttpWebResponse)request.GetResponse();

            Stream responseStream = response.GetResponseStream();
            StreamReader readStream = new StreamReader(responseStream);

            string sResp = readStream.ReadToEnd();

            readStream.Close();
            response.Close();
            return sResp;
        }
        catch (Exception ex)
        {
            return String.Format("Error Source: {0}\nError Message: {1}", ex.Source, ex.Message);
        }
    }

    /// <summary>
    /// Returns true when the URL can be opened for reading; any exception gives false. The stream
    /// is disposed without being read.
    /// </summary>
    public static bool IsInternetAvailable(string sURL = "http://www.google.com")
    {
        try
        {
            using (var client = new System.Net.WebClient())
                using (var stream = client.OpenRead(sURL))
                    return true;
        }
        catch
        {
            return false;
        }
    }

    /// <summary>
    /// Pairs with EndHTML to wrap fragments such as HtmlTable output into a page whose head only
    /// links an external stylesheet.
    /// </summary>
    public static string StartHTML()
    {
        const string htmlHead = "<html><head>" +
            "<link rel='stylesheet' href='http://ajax.aspnetcdn.com/ajax/bootstrap/3.3.6/css/bootstrap.min.css'>" + 
            "</ head><body>";
        return htmlHead;
    }

    public static string EndHTML()
    {
        return "</body></html>";
    }

    /// <summary>
    /// Builds a label/value table for one item. Size and quantity rows are always attempted, while
    /// price and service rows appear only when SubNo is 0 or less. A zero quantity or zero price
    /// formats as "", so that row is dropped. An unknown item id returns "".
    /// </summary>
    public static string GetItemSpecs(int nItemID, bool bShowServices, bool bShowPrices)
    {
        DataSets.ItemsRow itm = DataBase.GetItemRow(nItemID);
        if (itm == null)
        {
            return "";
        }

        string sText = GetCellT(itm, "Description");
        int nSubNo = GetCellI(itm, "SubNo");
        int nQty = GetCellI(itm, "ChargeQty");
        decimal dPrice = GetCellD(itm, "Price");
        string w = GetCellT(itm, "Width");
        string h = GetCellT(itm, "Height");
        string rows = Functions.TableAddRow("Doc.Size ", Functions.FormatSize(w, h), "pp-bold");
        rows += Functions.TableAddRow("Quantity", Functions.FormatInt(nQty), "pp-bold");
        if (nSubNo <= 0)
        {
            if (bShowPrices)
            {
                rows += Functions.TableAddRow("Price", Functions.FormatCur(dPrice), "pp-bold");
            }
            if (bShowServices)
            {
                // The " " value is not empty, so TableAddRow emits this divider row.
                rows += Functions.TableAddRow("-------------", " ", "pp-bold");
                rows += GetItemSerSpecs(nItemID, bShowServices);
            }
        }

        return Functions.HtmlTable(rows);
    }

    /// <summary>
    /// Returns bare table rows, with no table wrapper, for the services on the same job, item
    /// number and sub number as the given item, skipping SerNo 0.
    /// </summary>
    public static string GetItemSerSpecs(int nItemID, bool bShowServices)
    {
        DataSets.ItemsRow itm = DataBase.GetItemRow(nItemID);
        if (itm == null)
        {
            return "";
        }

        string sSQL = String.Format("SELECT ServiceCategories.CatNo, " +
            "ServiceDepartments.DepName, ServiceCategories.CatName, Services.Name, Services.Name2, " +
            "Services.[Size], Items.Note, Items.Side1, Items.Side2, Items.Sheets, Items.Pages " +
            "FROM ((Items " +
            "INNER JOIN Services ON Items.SerNo = Services.SerNo) " +
            "INNER JOIN ServiceCategories ON Services.CatNo = ServiceCategories.CatNo) " +
            "INNER JOIN ServiceDepartments ON ServiceCategories.DepNo = ServiceDepartments.DepNo " +
            "WHERE Items.JobID={0} AND Items.ItemNo={1} AND Items.SubNo={2} AND Services.SerNo > 0 " +
            "ORDER BY Items.ItemNo, Items.SubNo, Items.SortNo, " +
            "ServiceCategories.SortNo, Services.SortNo, Services.Name",
             itm.JobID, itm.ItemNo, itm.SubNo);

        // Employees see every row under the internal Name. Other users see Name2 where it is set,
        // lose rows whose Name2 is "~", and get repeated names collapsed.
        bool bIsEmpLoggedIn = WebUser.IsEmpLoggedIn();
        DataTable dt = DataBase.GetDataTable(sSQL, "dataset");
        string sTxt = "";
        foreach (DataRow dr in dt.Rows)
        {
            string sName = GetCellT(dr, "Name");
            string sName2 = GetCellT(dr, "Name2");
            if (bIsEmpLoggedIn)
            {
                sName2 = "";
            }
            else if (sName2 == "~")
            {
                continue;
            }

            string sDepName = HttpUtility.HtmlEncode(GetCellT(dr, "DepName"));
            string sCatName = GetCellT(dr, "CatName");
            string sNote = GetCellT(dr, "Note");
            int nCatNo = GetCellI(dr, "CatNo");
            string sName0 = HttpUtility.HtmlEncode(sName2 == "" ? sName : sName2);

            // Paper rows split the Note before " • " on " · " into three parts and append the
            // first and third to the name. The text after " • " splits into two parts, shown in a
            // Print row. Example: Note "A · B · C • D • E" on name "X" gives "X, A, C" and "D /
            // E".
            if (ItemPrice.IsPAPER(nCatNo))
            {
                ArrayList al0 = ToArrayList(GetLeft(sNote, " • ", false), " · ", 3);
                ArrayList al1 = ToArrayList(GetRight(sNote, " • ", false), " • ", 2);

                AddText(ref sName0, HttpUtility.HtmlEncode(al0[0].ToString()), ", ", "");
                AddText(ref sName0, HttpUtility.HtmlEncode(al0[2].ToString()), ", ", "");
                sTxt += TableAddRow(sDepName, sName0, "pp-bold");

                sName0 = HttpUtility.HtmlEncode(al1[0].ToString());
                AddText(ref sName0, HttpUtility.HtmlEncode(al1[1].ToString()), " / ", "");
                sTxt += TableAddRow("Print ", sName0, "pp-bold");
            }            
            else if (bIsEmpLoggedIn)
            {
                sTxt += TableAddRow(sDepName, sName0, "pp-bold");
            }
            else if (!sTxt.Contains("<td>" + sName0 + "</td>"))
            {
                sTxt += TableAddRow(sDepName, sName0, "pp-bold");
            }
        }
        return sTxt;
    }

    /// <summary>
    /// Puts the header row from FormatHeadRow first, then one &lt;tr&gt; per data row with every
    /// column as a bare cell. Rows alternate class, starting with "pp-altrow" on the first. HIDE
    /// columns are skipped in both header and cells, so the two stay aligned.
    /// </summary>
    public static string ToHtmlTable(DataTable table)
    {
        string sHtml = FormatHeadRow(table);
        string sRows = "";
        string sAltClass = "";
        foreach (DataRow row in table.Rows)
        {
            sAltClass = (sAltClass == "") ? "pp-altrow" : "";
            sRows += "<tr>";
            foreach (DataColumn col in table.Columns)
            {
                sRows += FormatDataColumn(col, row[col].ToString(), 0, sAltClass);
            }
            sRows += "</tr>";
        }
        return HtmlTable(sHtml + sRows);
    }

    /// <summary>
    /// Renders only the first row, as one label/value row per column with a non-empty value.
    /// "pp-bold" goes to value cells until a row is emitted, so an empty leading column passes the
    /// bold on to the next column.
    /// </summary>
    public static string ToHtmlTable2Col(DataTable table)
    {
        string sTR = "";
        if (table != null && table.Rows.Count > 0)
        {
            foreach (DataColumn col in table.Columns)
            {
                sTR += FormatDataColumn(col, table.Rows[0][col].ToString(), 2, sTR == "" ? "pp-bold" : "");
            }
        }
        return HtmlTable(sTR);
    }

    /// <summary>
    /// Lists the first row's non-empty, non-HIDE values, HTML-encoded, one per line, with the first
    /// value in bold; other rows are ignored.
    /// </summary>
    public static string ToTextRows(DataTable table, string sBreak = "<br />")
    {
        string sRet = "";
        if (table.Rows.Count > 0)
        {
            DataRow row = table.Rows[0];
            foreach (DataColumn col in table.Columns)
            {
                if (!col.ColumnName.Contains("HIDE"))
                {
                    string s = row[col].ToString();
                    if (s != "")
                    {
                        s = HttpUtility.HtmlEncode(s);
                        if (sRet == "")
                        {
                            sRet = sRet + "<b>" + s + "</b>" + sBreak;
                        }
                        else
                        {
                            sRet = sRet + s + sBreak;
                        }
                    }
                }
            }
        }
        return sRet;
    }

    /// <summary>
    /// Header text is the column name, or the part before "_w_" when present; for example,
    /// "Total_w_80" shows "Total". Numeric types get right-aligned headers to match
    /// FormatDataColumn, while "_w_" headers get no alignment class.
    /// </summary>
    public static string FormatHeadRow(DataTable table)
    {
        string sData = "";
        string[] hv;
        foreach (DataColumn col in table.Columns)
        {
            if (!col.ColumnName.Contains("HIDE"))
            {
                if (col.ColumnName.Contains("_w_"))
                {
                    hv = Split(col.ColumnName, "_w_", false);
                    sData += String.Format("<th>{0}</th>", hv[0]);
                }                 
                else switch (col.DataType.ToString())
                {
                    case "System.DateTime":
                    case "System.String":
                        sData += String.Format("<th>{0}</th>", col.ColumnName);
                        break;

                    default:
                        sData += String.Format("<th class='text-right'>{0}</th>", col.ColumnName);
                        break;
                }
            }
        }
        return "<tr>" + sData + "</tr>";
    }

    public static string FormatDataColumn(DataColumn col, string sValue, int nStyle, string sClass)
    {
        if (col.ColumnName.Contains("HIDE"))
        {
            return "";
        }

        // Right alignment is the default for numeric and unlisted types; dates are centred and
        // strings left-aligned.
        string sAlign = "text-right";
        switch (col.DataType.ToString())
        {
            case "System.Byte":
            case "System.Int32":
                // Zero integers become "" through "##,#", and decimals go through FormatCur, so
                // zero money also renders empty; singles and doubles pass through unformatted.
                sValue = FormatInt(sValue, "##,#");
               break;

            case "System.Single":
            case "System.Double":
                break;

            case "System.Decimal":
                sValue = FormatCur(sValue);
                break;

            case "System.DateTime":
                sAlign = "text-center";
                break;

            case "System.String":
                sAlign = "text-left";
                break;
        }

        sValue = HttpUtility.HtmlEncode(sValue);

        // The alignment is appended to any caller class with a space; for example, "pp-altrow"
        // becomes class='pp-altrow text-right'.
        AddText(ref sClass, sAlign, " ", "");
        if(sClass != "")
        {
            sClass = string.Format(" class='{0}'", sClass);
        }

        // Style 0 always emits a cell so columns line up. Styles 1 and 2 emit a whole row only for
        // a non-empty value, and any other style returns "".
        if (nStyle == 0)
        {
            return string.Format("<td{0}>{1}</td>", sClass, sValue);
        } 
        else if (nStyle == 1 && sValue != "")
        {
            return string.Format("<tr><td{0}>{1}</td></tr>", sClass, sValue);
        }
        else if (nStyle == 2 && sValue != "")
        {
            return String.Format("<tr><td>{0}</td><td{1}>{2}</td></tr>", col.ColumnName, sClass, sValue);
        }

        return "";
    }
}
