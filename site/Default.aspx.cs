/*
 * Home page code-behind. On first load for a logged-in user, it shows the customer logo (or the
 * customer name as a heading when no logo is set), the photo and name of the employee or buyer, a
 * welcome note from app settings, and one link button for each index 1 to 8 the user may use. An
 * unhandled page error is saved in session before the request moves to an error page.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class _Default : System.Web.UI.Page
{
    protected void Page_Error(object sender, EventArgs e)
    {
        // The message is stored before Server.Transfer so the error page can read it from session.
        Session["CurrentError"] = "Global: " + Server.GetLastError().Message;
        Server.Transfer("~/ErrorPages/Oops.aspx");
    }

    public override String Theme
    {
        get
        {
            return WebPage.GetWebTheme();
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        if (WebUser.IsLoggedIn(this, 0))
        {
            if (!IsPostBack)
            {
                if (!WebPage.SetCusLogo(CompanyLogo, WebUser.CusNo0, false, ""))
                {
                    CompanyName.Text = String.Format("<h1>{0}</h1>", WebUser.CusName);
                }
                // The photo and name use the employee number or name when an employee is logged
                // in, and the buyer's otherwise.
                WebPage.SetBuyPhoto(BuyerPhoto, WebUser.CusNo, WebUser.IsEmpLoggedIn() ? WebUser.EmpNo : WebUser.BuyNo, false, "");
                BuyerName.Text = String.Format("{0}", WebUser.IsEmpLoggedIn() ? WebUser.EmpName : WebUser.BuyName);

                PageNote.Text = WebConfig.ReadAppSetting("HomePageWelcome");

                String ButtonFormat = WebConfig.ReadAppSetting("HomePageButtons"); //0=off
                if (ButtonFormat != "0")
                {
                    // "1" gives plain buttons, "2" adds btn-lg only, and any other non-zero value
                    // adds both btn-lg and icons.
                    Boolean ShowIcon = (ButtonFormat != "1" && ButtonFormat != "2");
                    String ButtonSize = (ButtonFormat != "1") ? "btn-lg" : "";

                    // Cleared first because buttons are appended with +=.
                    TodoList.Text = "";

                    // Runs for indices 1 to 8.
                    for (int n = 1; n < 9; n++)
                    {
                        if (WebUser.CanDo(n))
                        {
                            string ButtonType = WebPage.GetColor(n);
                            string Target = WebPage.FormatPageHREF(n);
                            string Caption = WebPage.GetMenuName(n);

                            string ButtonIcon = (ShowIcon) ? String.Format("<i class=\"fa fa-2x {0}\"></i><br/>", WebPage.GetBtnImg(n)) : "";
                            string Button = String.Format("<a class=\"btn {0} {1}\" href=\"{2}\" role=\"button\">{3}{4}</a>", ButtonSize, ButtonType, Target, ButtonIcon, Caption);

                            TodoList.Text += Button;
                        }
                    }
                }
            }
        }
    }
    
    protected string GetInfo(int ndx)
    {
        switch (ndx)
        {
            case 1: return "Place a quick order.<br/>Upload a file.";
            case 2: return "Place new orders<br/>from templates.";
            case 3: return "Track current estimates.<br/>Approve or decline.";
            case 4: return "Track current orders.<br/>Request changes.";
            case 5: return "View order history.<br/>Reorder.";
            case 6: return "Learn more about Sales.<br/>See big picture.";
            case 7:
            // Indices 7 and 8 share one text, and any other index returns an empty string.
            case 8: return "Set options for<br/>Web Buyers.";
        }
        return "";
    }
}
