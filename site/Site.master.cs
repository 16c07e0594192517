/*
 * Fills the shared header and footer labels for content pages. Page_Init subscribes to the content
 * page's PreLoad, so the labels are set before that page's own Load. They are filled only on first
 * requests, when UserOption is positive and MenuBar is still empty.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Configuration;
using System.Web.Security;

public partial class SiteMaster : System.Web.UI.MasterPage
{
    private const string AntiXsrfTokenKey = "__AntiXsrfToken";
    private const string AntiXsrfUserNameKey = "__AntiXsrfUserName";

    protected void Page_Init(object sender, EventArgs e)
    {
        Page.PreLoad += master_Page_PreLoad;
    }

    protected void master_Page_PreLoad(object sender, EventArgs e)
    {
        if ((!IsPostBack) && (WebUser.UserOption > 0) && (MenuBar.Text == ""))
        {
            // The sender is the content page, and its ToString value identifies the page when
            // building the menu bar.
            string sPage = sender.ToString();
            int nJType = WebPage.GetRequestI(Request, "JobType");
            MenuBar.Text = WebPage.GetMenuBarText(sPage, nJType);
            SignOut.Text = WebUser.BuyName0;
            AboutHead.Text = WebUser.BuyName0;
            AboutBody.Text = WebUser.AboutWebUser();
            Copyright.Text = WebPage.GetCopyright(2);
        }
    }
    protected void Page_Load(object sender, EventArgs e)
    {
    }
    protected void LogOut(object sender, LoginCancelEventArgs e)
    {
    }
}
