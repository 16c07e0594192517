/*
 * Holds the numeric codes for estimating and pricing: how waste, quantity, cost, price, time and
 * ink colours are chosen, plus service categories and price table breaks. Several enums name only
 * the ends of a range, so values in between are valid casts that have no member name. Numbers are
 * set explicitly throughout, so the stored integer is what identifies each choice.
 */
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public enum WasteBy
{
    /// <summary>
    /// UseWasteTblRow1 and UseWasteTblRowX bound the range 1 to 19, so an integer such as 5 casts
    /// to WasteBy without a named member. The three highest codes stand apart at 250 to 252.
    /// </summary>
    NoWaste = 0, UseWasteTblRow1 = 1, UseWasteTblRowX = 19, UseBuiltinWaste = 250, UsePaperWasteRow = 251, UseServiceWaste = 252
}

public enum SetBy
{
    SetNone = 0, SetItem = 1, SetPlate = 2, SetSheet = 3, SetPage = 4, SetSide2 = 5, SetPass = 6, SetWash = 7, SetMix = 8
}
public enum SerCats
{
    /// <summary>
    /// Categories come in blocks of a hundred, each with a base value and a closing X member, for
    /// example papers 100 to 199 and presses 200 to 299. A numeric range check can therefore place
    /// a category in its group.
    /// </summary>
    CAT_ITEM = 0, CAT_PREP = 1, CAT_PLATE = 6, CAT_PROOF = 7, CAT_PAPERS = 100, CAT_BOND = 101, CAT_NCR = 105, CAT_CCOVER = 112, CAT_ENV = 113, CAT_ENVX = 116,
    CAT_COPYPAP = 117, CAT_PAPERX = 199, CAT_PRESSES = 200, CAT_PRESS = 201, CAT_PRESSX = 299, CAT_DIGITS = 300, CAT_DIGIT = 301, CAT_DIGITX = 399, CAT_FINISH = 400,
    CAT_FINISHX = 499, CAT_BROKER = 500, CAT_OUTSIDE = 501, CAT_BUYOUT = 502, CAT_BROKERX = 599, CAT_WIDE = 700, CAT_WIDE1 = 701, CAT_WIDEX = 719, CAT_MEDIUM = 720,
    CAT_MEDIUMX = 799, CAT_QSALE = 999
}
public enum CostBy { NoCostNoPrice = 0, TimeCostOnly = 1, MatCostOnly = 2, TimeAndMatCost = 3 }
public enum PriceBy { NoPrice = 0, AskPrice = 1, CostPlusMarkup = 2, UsePriceColumn = 3, UsePriceTable = 4 }
public enum QtyBy
{ 
    /// <summary>
    /// QTYBY_LINE1, QTYBY_LINE2 and QTYBY_EXTRAS take their own slots at 13, 22 and 27. They
    /// separate the per-document, total-document, total-material and extra quantity kinds.
    /// </summary>
    NoQty = 0, ByItmQty = 1, ByPagesSet = 2, BySheetsSet = 3, ByStdSz = 4, ByRunSz = 5, ByRunSzNoWaste = 6, ByFinSz = 7, ByImpressions = 8, ByPlate = 9,
    ByWash = 10, ByMix = 11, ByLot = 12, QTYBY_LINE1 = 13, ByDocWidth = 14, ByDocLength = 15, ByDocPerimeter = 16, ByDocArea = 17, ByTotDocWidth = 18, ByTotDocLength = 19,
    ByTotDocPerimeter = 20, ByTotDocArea = 21, QTYBY_LINE2 = 22, ByTotMatLength = 23, ByTotMatArea = 24, ByTotPrintLength = 25, ByTotPrintArea = 26, QTYBY_EXTRAS = 27, ByTotDocAreaMethod2 = 28 
};
public enum PricePer
{ 
    PER_OLD = 0, PER_ONE = 1, PER_SHEET = 2, PER_PAGE = 3, PER_PASS = 4, PER_SIDES = 5, PER_ASKED = 6, PER_WIDTH = 7, PER_HEIGHT = 8, PER_PERIMETER = 9, PER_AREA = 10, PER_SERQTY = 11
};
public enum SerUnits { PER_HOUR = 0, PER_EACH = 1, PER_1000 = 2, PER_TOTAL = 3, PER_FT = 4, PER_SQFT = 5 }
public enum PriceLevels
{ PL_NORMAL = 0, PL_BID = 1, PL_RUSH = 2, PL_SPCL = 3, PL_USE_TABLE = 4, PL_ASK_UPRICE = 5, PL_ASK_PRICE = 6, PL_NONE2 = 7, PL_1UP = 8, PL_1DN = 108, PL_50DN = 157 }
public enum DocTypes { DOC_ORIG = 0, DOC_SHEET = 1, DOC_ENV = 2, DOC_NAME = 3, DOC_ORIGSET = 4, DOC_SHEETSET = 5, DOC_BLANK = 6, DOC_PAD = 7, DOC_TAB = 8 }
public enum ColBreaks
{
    COLBREAK_ONE = 0, COLBREAK_SHEETS = 1, COLBREAK_PAGES = 2, COLBREAK_PASSES = 3, COLBREAK_SIDES = 4, COLBREAK_ASKED = 5, COLBREAK_DOCWIDTH = 6, COLBREAK_DOCLENGTH = 7,
    COLBREAK_DOCPERIMETER = 8, COLBREAK_DOCAREA = 9, COLBREAK_DOCAREA_FEET = 10
};
public enum RowBreaks
{
    ROWBREAK_ITEMQTY = 0, ROWBREAK_SERQTY = 1, ROWBREAK_LINE1 = 2, ROWBREAK_TOTDOCAREA1 = 3,
    ROWBREAK_TOTDOCAREA2 = 4, ROWBREAK_TOTPRINTAREA1 = 5, ROWBREAK_TOTPRINTAREA2 = 6
};
public enum Multipliers
{
    /// <summary>
    /// Names shared with PricePer match by number only up to PER_ASKED at 6, and after that the
    /// values part. PricePer.PER_SERQTY is 11 while Multipliers.PER_SERQTY is 7, so a cast between
    /// the two enums by number does not keep the meaning.
    /// </summary>
    PER_OLD = 0, PER_ONE = 1, PER_SHEET = 2, PER_PAGE = 3, PER_PASS = 4, PER_SIDES = 5, PER_ASKED = 6, PER_SERQTY = 7, PER_LINE1 = 8, PER_DOCWIDTH = 9, PER_DOCHEIGHT = 10, PER_DOCPERIMETER = 11,
    PER_DOCAREA = 12, PER_TOTDOCWIDTH = 13, PER_TOTDOCHEIGHT = 14, PER_TOTDOCPERIMETER = 15, PER_TOTDOCAREA = 16, PER_LINE2 = 17,
    PER_TOTDOCWIDTH_FEET = 18, PER_TOTDOCHEIGHT_FEET = 19, PER_TOTDOCPERIMETER_FEET = 20, PER_TOTDOCAREA_FEET = 21, PER_TOTDOCAREA_FEET2 = 22, PER_TOTPRINTAREA_FEET  = 23, PER_TOTPRINTAREA_FEET2  = 24
};
public enum TimeBy { UseSetupRunTables = 0, UsePaperStandards = 1 }
/// <summary>
/// Only some colour combinations are named, with 0 to 8 and 9 to 17 as spans. __ClicksBy__ at 18
/// separates them from the two click modes.
/// </summary>
public enum ColorHeads { OneOverZero = 0, TwoOverZero = 1, NineOverZero = 8, OneOverOne = 9, NineOverNine = 17, __ClicksBy__ = 18, ClicksByFinQty = 19, ClicksByRunQty = 20 }
/// <summary>
/// SavedAs starts at 10, so zero, the default of an unset field, is not a named member.
/// </summary>
public enum SavedAs { SavedDefault = 10, SavedMore = 11, SavedLess = 12 }
public enum HowToInter { BY_STEP = 0, BY_LINEAR = 1, BY_SUM = 2, BY_1STEP = 3, BY_1LINEAR = 4 }

/// <summary>
/// Each of the last five enums has a single member with a fixed value.
/// </summary>
public enum CntType { Contact = 1 }
public enum FV { Current = 0 }
public enum BarCodeLoadOption { Orders = 0 }
public enum RegPriceType { Price = 53 }
public enum PriceBreakType { SheetsWO = 7 }
