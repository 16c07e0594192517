/*
 * Holds the signed-in customer, buyer or employee and their option bits in session values, and
 * checks the site's subscription in two App_Data files. Each file is read into a Name=Value
 * dictionary by ReadPP. PlanWin.pp is kept in a static cache, while PlanWeb.pp is re-read on every
 * call. A subscription is valid when FindErrors finds no error: PlanWeb.pp exists, its UserNo
 * matches PlanWin.pp's, and its end date has not passed. The CanDo bits of PlanWeb.pp count only
 * while it is valid.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Web;
using System.Web.UI;

/// <summary>
/// The signed-in user, kept in the session, and the site's subscription. PlanWin.pp is written by
/// the desktop program's install and only read here; PlanWeb.pp is written only by WritePlanWeb,
/// when PlanEdit posts settings whose UserNo matches PlanWin's. Both are "Name=Value" lines in
/// App_Data.
/// </summary>
public class WebUser
{
    // PlanWebPP.CanDo bits
    public const int CAN_VIEW = 1, CAN_XML = 2, IS_DEMO = 4;
    // UserOption bit that opens every menu area
    public const int ALL_AREAS = 1073741824;

    /// <summary>
    /// Shared by every request and session in the app domain. ReadPlanWin replaces it as a whole,
    /// and readers see whatever was loaded last.
    /// </summary>
    private static Dictionary<string, string> _PlanWin = new Dictionary<string, string>();

    //
    // session user -------------

    public static void SetWebCus(int nCusNo, string sName)
    {
        WebPage.SetSession("CusNo", nCusNo);
        WebPage.SetSession("CusName", sName);
    }

    public static void SetWebBuy(int nBuyNo, string sName)
    {
        WebPage.SetSession("BuyNo", nBuyNo);
        WebPage.SetSession("BuyName", sName);
    }

    public static void SetWebEmp(int nEmpNo, string sName)
    {
        WebPage.SetSession("EmpNo", nEmpNo);
        WebPage.SetSession("EmpName", sName);
    }

    public static int CusNo { get { return WebPage.GetSessionI("CusNo"); } }
    public static int CusNo0 { get { return CusNo > 0 ? CusNo : 1; } }     // the shop's own (1) when no one is signed in
    public static string CusName { get { return WebPage.GetSession("CusName"); } set { WebPage.SetSession("CusName", value); } }
    public static int BuyNo { get { return WebPage.GetSessionI("BuyNo"); } }
    public static string BuyName { get { return WebPage.GetSession("BuyName"); } }
    public static string BuyName0 { get { return IsEmpLoggedIn() ? EmpName : BuyName; } }    // who signed in
    public static int EmpNo { get { return WebPage.GetSessionI("EmpNo"); } }
    public static string EmpName { get { return WebPage.GetSession("EmpName"); } }
    public static string FirstName { get { return Functions.GetTextByNdx(BuyName0, 0, " "); } }
    public static string UserEmail { get { return WebPage.GetSession("UserEmail"); } set { WebPage.SetSession("UserEmail", value); } }
    public static int UserOption { get { return WebPage.GetSessionI("UserOption"); } set { WebPage.SetSession("UserOption", value); } }

    public static bool IsEmpLoggedIn()
    {
        return EmpNo > 0;
    }

    /// <summary>
    /// Passes only when the session has a positive UserOption and the menu area is allowed.
    /// Otherwise it redirects to the login page. The one-argument Response.Redirect ends the
    /// response, so the false is reached only if the redirect does not stop the request.
    /// </summary>
    public static bool IsLoggedIn(Page page, int nMenu)
    {
        if (UserOption > 0 && CanDo(nMenu))
            return true;
        page.Response.Redirect("~/login.aspx");
        return false;
    }

    /// <summary>
    /// Every bit of nBit must be set. For UserOption 5, IsOK(4) gives 5 &amp; 4 = 4, which is true,
    /// and IsOK(6) gives 4, which is false. An nBit of 0 is always true.
    /// </summary>
    public static bool IsOK(int nBit)
    {
        return (UserOption & nBit) == nBit;
    }

    public static bool CanDo(int nMenu)        // menu area n is bit 2^n
    {
        // ALL_AREAS is 1 << 30, so menu 30 and the all-areas bit are the same test. C# masks an
        // int shift count to five bits, so menu 32 tests bit 0, the same as menu 0.
        return IsOK(ALL_AREAS) || IsOK(1 << nMenu);
    }

    public static int GetDemoUserOpt(int nCusNo, int nNo)
    {
        if (nCusNo == 1)
            return 511;                         // staff: menu areas 0 to 8
        return DataBase.GetFieldI(String.Format("SELECT Options FROM Contacts WHERE CusNo = {0} and ContactNo = {1}", nCusNo, nNo));
    }

    public static void SetTheme()
    {
        WebPage.SetSession("CustomTheme", "PlanWeb");
    }

    public static string AboutWebUser()
    {
        return String.Format("{0}<br/>{1}<br/>{2}<hr/>{3}", BuyName0, UserEmail, CusName, PlanWinAddress());
    }

    //
    // PlanWin.pp -------------

    private static string PPPath(string sFile)
    {
        // DataDirectory is the app domain's data folder, App_Data in an ASP.NET site.
        return Path.Combine((string)AppDomain.CurrentDomain.GetData("DataDirectory"), sFile);
    }

    private static Dictionary<string, string> ReadPP(string sFile)
    {
        Dictionary<string, string> pp = new Dictionary<string, string>();
        string sPath = PPPath(sFile);
        if (File.Exists(sPath))
        {
            foreach (string sLine in File.ReadAllLines(sPath))
            {
                // A line is skipped when it has no '=' or starts with one, because n must be above
                // 0. Only the first '=' splits a line, so a value may hold more. A later line with
                // the same name replaces an earlier one. Names are case-sensitive.
                int n = sLine.IndexOf('=');
                if (n > 0)
                    pp[sLine.Substring(0, n).Trim()] = sLine.Substring(n + 1).Trim();
            }
        }
        // A missing file gives an empty dictionary rather than an error.
        return pp;
    }

    private static string GetPP(Dictionary<string, string> pp, string sName)
    {
        string sValue;
        return pp.TryGetValue(sName, out sValue) ? sValue : "";
    }

    public static void ReadPlanWin()
    {
        _PlanWin = ReadPP("PlanWin.pp");
    }

    public static int PlanWinUserNo()
    {
        // Reads only the cache and does not reload it, so ReadPlanWin must have run first.
        // FindErrors reloads the cache before it calls this.
        int nUserNo = Functions.ToInt(GetPP(_PlanWin, "UserNo"));
        return nUserNo > 0 ? nUserNo : -1;      // a missing PlanWin.pp matches no UserNo: PlanWebPP.UserNo is never below 0
    }

    public static string PlanWinCompany()
    {
        ReadPlanWin();
        return GetPP(_PlanWin, "Company");
    }

    public static string PlanWinAddress()
    {
        ReadPlanWin();
        return GetPP(_PlanWin, "Address");
    }

    public static string PlanWinInfo()
    {
        ReadPlanWin();
        // An empty dictionary also results when the file exists but has no Name=Value lines.
        if (_PlanWin.Count == 0)
            return "PlanWin.pp is missing";
        return String.Format("UserNo {0} {1}", GetPP(_PlanWin, "UserNo"), GetPP(_PlanWin, "Company"));
    }

    //
    // PlanWeb.pp -------------

    private static PlanWebPP ReadPlanWeb()
    {
        Dictionary<string, string> pp = ReadPP("PlanWeb.pp");
        // Null only when the file is missing or has no usable lines. Missing names come back as ""
        // and then as 0 through ToInt.
        if (pp.Count == 0)
            return null;
        PlanWebPP pwpp = new PlanWebPP();
        pwpp.UserNo = Functions.ToInt(GetPP(pp, "UserNo"));
        pwpp.CanDo = Functions.ToInt(GetPP(pp, "CanDo"));
        pwpp.MerchantIds = GetPP(pp, "MerchantIds");
        // A Ticks value that does not parse leaves 0, year 1, so FindErrors reports the
        // subscription as ended.
        long.TryParse(GetPP(pp, "Ticks"), out pwpp.Ticks);
        pwpp.Errors = GetPP(pp, "Errors");
        return pwpp;
    }

    public static string WritePlanWeb(PlanWebPP pwpp)
    {
        // Rewrites the whole file, so every field of pwpp must be set, not only the ones being
        // changed.
        File.WriteAllLines(PPPath("PlanWeb.pp"), new string[] {
            "UserNo=" + pwpp.UserNo, "CanDo=" + pwpp.CanDo, "MerchantIds=" + pwpp.MerchantIds,
            "Ticks=" + pwpp.Ticks, "Errors=" + pwpp.Errors });
        return "Updated PlanWeb.pp";
    }

    // The errors of PlanWeb.pp against PlanWin.pp and the date ("" when it is valid); an end date
    // within nWarnDays is noted too.
    private static string FindErrors(PlanWebPP pwpp, int nWarnDays)
    {
        if (pwpp == null)
            return "PlanWeb.pp is missing.";
        ReadPlanWin();
        List<string> errors = new List<string>();
        // UserNo is clamped to 0 or more, and PlanWinUserNo gives -1 when it has no positive
        // number, so a missing PlanWin.pp always mismatches.
        if (pwpp.UserNo != PlanWinUserNo())
            errors.Add("PlanWeb.pp and PlanWin.pp user numbers don't match.");
        // For example, with nWarnDays 30 and an end 10 days ahead, only the "ends" notice is
        // added. With nWarnDays 0 the second test cannot catch anything the first missed.
        if (pwpp.Ticks < DateTime.Now.Ticks)
            errors.Add("The PlanWeb subscription has ended.");
        else if (pwpp.Ticks < DateTime.Now.AddDays(nWarnDays).Ticks)
            errors.Add(String.Format("The PlanWeb subscription ends {0:d}.", new DateTime(pwpp.Ticks)));
        // Gives "" when both checks pass, which CanDoPP relies on.
        return String.Join(" ", errors);
    }

    /// <summary>
    /// Checks PlanWeb.pp and returns its errors; with bSave they are written back to it.
    /// </summary>
    public static string CheckPlanWebPP(int nWarnDays, bool bSave)
    {
        PlanWebPP pwpp = ReadPlanWeb();
        string sErrors = FindErrors(pwpp, nWarnDays);
        // A missing PlanWeb.pp is not created. When the file exists, its stored Errors is replaced
        // even by "", which clears older text.
        if (pwpp != null && bSave)
        {
            pwpp.Errors = sErrors;
            WritePlanWeb(pwpp);
        }
        return sErrors;
    }

    public static string WebPPErrorInfo(string sBreak)
    {
        PlanWebPP pwpp = ReadPlanWeb();
        string sErrors = FindErrors(pwpp, 0);
        // Adds the errors saved by an earlier CheckPlanWebPP unless the new text already holds
        // them. Each ". " becomes "." plus sBreak, for example "." + "<br/>" to give one error per
        // line.
        if (pwpp != null && pwpp.Errors != "" && !sErrors.Contains(pwpp.Errors))
            sErrors += " " + pwpp.Errors;
        return sErrors.Trim().Replace(". ", "." + sBreak);
    }

    private static bool CanDoPP(int nBit)
    {
        PlanWebPP pwpp = ReadPlanWeb();
        // Any error denies every bit, including a user-number mismatch. Both files are read again
        // on each call.
        return FindErrors(pwpp, 0) == "" && (pwpp.CanDo & nBit) == nBit;
    }

    public static bool CanView()
    {
        return CanDoPP(CAN_VIEW);
    }

    public static bool CanXML()
    {
        return CanDoPP(CAN_XML);
    }

    public static bool IsDemo()
    {
        return CanDoPP(IS_DEMO);
    }

    public static List<string> GetMerchantIDs()
    {
        PlanWebPP pwpp = ReadPlanWeb();
        // Empty entries are dropped, but spaces are kept, so "a, b" gives "a" and " b".
        return new List<string>((pwpp == null ? "" : pwpp.MerchantIds).Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
    }

    public static string PlanWebInfo()
    {
        PlanWebPP pwpp = ReadPlanWeb();
        if (pwpp == null)
            return "PlanWeb.pp is missing";
        return String.Format("UserNo {0}, ends {1:d}", pwpp.UserNo, new DateTime(pwpp.Ticks));
    }

    public static string PlanWebInfoTable(bool bShowMerchantIds)
    {
        // A missing file shows default values, with an end date of year 1. CanView and CanXML each
        // read the files again.
        PlanWebPP pwpp = ReadPlanWeb() ?? new PlanWebPP();
        string sRows = String.Format("<tr><td>UserNo</td><td>{0}</td></tr><tr><td>Ends</td><td>{1:d}</td></tr><tr><td>PlanWeb</td><td>{2}</td></tr><tr><td>Web2Plan</td><td>{3}</td></tr>",
            pwpp.UserNo, new DateTime(pwpp.Ticks), CanView() ? "Yes" : "No", CanXML() ? "Yes" : "No");
        if (bShowMerchantIds)
            sRows += String.Format("<tr><td>MerchantIds</td><td>{0}</td></tr>", HttpUtility.HtmlEncode(pwpp.MerchantIds));
        return "<table class='table'>" + sRows + "</table>";
    }
}
