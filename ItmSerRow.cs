/*
 * Holds one item row and its service row and derives paper sizes, colour and sides from the item's
 * note; the remaining fields are public state for that line. ParsePaperNote needs itm and ser
 * assigned first and fills the m_s text fields, applying size fallbacks between the service size
 * and the note's sizes. GetItemWeight separately loads every service line of the item's job, item
 * and sub numbers and derives a weight figure and sheet size for each paper line.
 */
using System;
using System.Data;
using System.Collections;

public class ItmSerRow
{
    public DataSets.ItemsRow itm;
    public DataSets.ServicesRow ser;

    public string m_sSerSz = "";
    public string m_sRunSz = "";
    public string m_sFinSz = "";
    public string m_sColor = "";
    public string m_sSide1 = "";
    public string m_sSide2 = "";

    public int m_nSerQty = 0;
    public int m_nRunQty = 0;
    public int m_nSetTime = 0;
    public int m_nRunTime = 0;
    public int m_nSetCost = 0;
    public int m_nSetPrice = 0;
    public int m_nRunCost = 0;
    public int m_nRunPrice = 0;
    public int m_nLift = 0;
    public double m_dUnitsHr = 0;

    /// <summary>
    /// The note layout is "color · run size · finish size • side1 · side2". Pieces missing from the
    /// note stay "", and extra pieces are dropped. Example: "C · R · F • S1 · S2" gives colour C,
    /// run R, finish F and sides S1 and S2.
    /// </summary>
    public void ParsePaperNote()
    {
        string sSizeColorSeperator = " · ";
        string sColorSeperator = " • ";
        string[] arrNote = { "", "" };
        string[] arrColorSizes = { "", "", "" };
        string[] arrSides = { "", "" };

        if (!itm.IsNoteNull())
        {
            Functions.ToArray(itm.Note, sColorSeperator, arrNote);
            Functions.ToArray(arrNote[0], sSizeColorSeperator, arrColorSizes);
            m_sColor = arrColorSizes[0];
            m_sRunSz = arrColorSizes[1];
            m_sFinSz = arrColorSizes[2];
            m_sRunSz = m_sRunSz.Trim();
            m_sFinSz = m_sFinSz.Trim();
            Functions.ToArray(arrNote[1], sSizeColorSeperator, arrSides);
            m_sSide1 = arrSides[0];
            m_sSide2 = arrSides[1];
        }

        if (!ser.IsSizeNull())
        {
            m_sSerSz = ser.Size;
            m_sSerSz = m_sSerSz.Trim();
        }

        // The service size takes precedence; without one, the run size from the note is used.
        if (m_sSerSz == "")
        {
            m_sSerSz = m_sRunSz;
        }

        // Envelopes use the service size for all three sizes and ignore any sizes in the note.
        if (ItemPrice.IsEnvelope(ser.CatNo))
        {
            m_sRunSz = m_sFinSz = m_sSerSz;
            return;
        }

        // For other stock, the run size falls back to the service size and the finish size to the
        // run size, so all three end up equal when only one is known.
        if (m_sRunSz == "")
        {
            m_sRunSz = m_sSerSz;
        }

        if (m_sFinSz == "")
        {
            m_sFinSz = m_sRunSz;
        }
    }

    public double GetItemWeight(int nItemID)
    {
        double dWeight = 0.0;
        DataSets.ItemsRow irItem = DataBase.GetItemRow(nItemID);
        if (irItem == null)
        {
            return dWeight;
        }

        string sSQL = String.Format("SELECT Items.SerNo, Services.CatNo, Services.Name, Services.[Size], Services.Colors, " +
            "Items.Note, Items.Out, Items.Up, Items.ChargeQty, Items.Width, Items.Height, Items.Sheets FROM Items " +
            "INNER JOIN Services ON Items.SerNo = Services.SerNo " +
            "WHERE Items.JobID={0} AND Items.ItemNo={1} AND Items.SubNo={2} ORDER BY Items.SerNo",
             irItem.JobID, irItem.ItemNo, irItem.SubNo);
        DataTable dt = DataBase.GetDataTable(sSQL, "dataset");
        for (int x = 0; x < dt.Rows.Count; x++)
        {
            DataRow dr = dt.Rows[x];
            int nSerNo = Functions.GetCellI(dr, "SerNo");
            int nCatNo = Functions.GetCellI(dr, "CatNo");
            int nQty = Functions.GetCellI(dr, "ChargeQty");

            // Skips blank services and any category outside the open range between CAT_PAPERS and
            // CAT_PRESSES.
            if (nSerNo == 0 || nCatNo <= (int)SerCats.CAT_PAPERS || nCatNo >= (int)SerCats.CAT_PRESSES)
            {
                continue;
            }

            string sName = Functions.GetCellT(dr, "Name");
            string sSize = Functions.GetCellT(dr, "Size");
            string sNote = Functions.GetCellT(dr, "Note");
            int nColors = Math.Max(1, Functions.GetCellI(dr, "Colors"));
            ArrayList al0 = Functions.ToArrayList(Functions.GetLeft(sNote, " • ", false), " · ", 3);
            ArrayList al1 = Functions.ToArrayList(Functions.GetRight(sNote, " • ", false), " • ", 2);

            int nWeight = 0;
            // The offset from CAT_BOND indexes the two parallel twelve-entry tables; an offset
            // outside them falls back to entry 1.
            int stockNdx = nCatNo - (int)SerCats.CAT_BOND;
            int[] nSheetMultiply = { 20, 60, 67, 110, 20, 20, 60, 60, 60, 65, 60, 65 };
            int[] nSheetSizes = { 374, 950, 641, 778, 374, 374, 500, 500, 950, 950, 520, 520 };

            if (ItemPrice.IsNCR(nCatNo))
            {
                nWeight = 20;
            }
            else if (ItemPrice.IsEnvelope(nCatNo))
            {
                nWeight = 40;
                stockNdx = 0;
            }
            else
            {
                // Reads the leading digits within the first five characters of the service name,
                // then of the note; a name starting "80" gives 80. CAT_CCOVER values under 30 are
                // scaled by 8.8, so 10 becomes 88.
                nWeight = Functions.ToIntFromTo(sName, 0, 5);
                if (nWeight < 1)
                {
                    nWeight = Functions.ToIntFromTo(sNote, 0, 5);
                }
                if (nCatNo == (int)SerCats.CAT_CCOVER && nWeight < 30)
                {
                    nWeight = (int)(nWeight * 8.8);
                }
            }

            if (stockNdx < 0 || stockNdx >= nSheetMultiply.Length)
            {
                stockNdx = 1;
            }
            // When no number was found, the table entry for the stock index supplies the weight.
            if (nWeight < 1)
            {
                nWeight = nSheetMultiply[stockNdx];
            }
            int nSheetSize = nSheetSizes[stockNdx];
        }

        return dWeight;
    }
}
