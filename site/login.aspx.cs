/*
 * Runs the login page. On first load the session is cleared and one of three states is shown: a
 * no-access note, a demo panel with buttons that log in as sample users, or the normal email and
 * password panel. OnLogin and OnThemeBtn both set the WebUser identity and then call LoginNow,
 * which loads the customer name, applies its theme and redirects to the site root. Failed lookups
 * are counted in the session value "Tried" by CanTryMore. A forgot-password path switches the form
 * to email-only and mails the stored password.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.SessionState;

public partial class Login : System.Web.UI.Page
{
    #region Virtual properties

    /// <summary>
    /// An empty Theme keeps the login page from using any page theme; the user's theme is applied
    /// only in LoginNow.
    /// </summary>
    public override string Theme { get { return ""; } }

    #endregion

    #region Page methods

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // Clearing the session drops any earlier identity and the "Tried" counter, so each
            // fresh visit starts again at attempt 1.
            Session.Clear();

            // The forgot-password button appears only when an SMTP host is configured.
            ForgotBtn.Visible = WebConfig.GetSmtpHost() != "";
            LoginPanel.Visible = false;
            DemoPanel.Visible = false;
            ShowLogin.Visible = false;

            PageHead.Text = WebConfig.ReadAppSetting("LoginPageTitle");
            PageNote.Text = WebConfig.ReadAppSetting("LoginPageNote");
            PageNote.Text = WebConfig.ReadAppSetting("LoginPageNote");

            MailtoBtn.Text = WebConfig.ReadAppSetting("MailtoBtn");
            MailtoPanel.Visible = (MailtoBtn.Text != "");

            // The three states are exclusive. Without view rights, a license error text takes
            // precedence over the note for users who may only use XML access.
            if (!WebUser.CanView())
            {
                if (WebUser.WebPPErrorInfo("<br/>") != "")
                    PageNote.Text = WebUser.WebPPErrorInfo("<br/>");
                else if (WebUser.CanXML())
                    WebPage.SetAlert(PageNote, "You may use Web2Plan but not PlanWeb.", "danger");
            }
            else if (WebUser.IsDemo())
            {
                DemoPanel.Visible = true;
                ShowLogin.Visible = true;
                EmailAddress.Text = "";
                Password.Text = "";
                SetShowLoginText();
            }
            else
            {
                LoginPanel.Visible = true;
            }

            WebPage.SetCusLogo(CompanyLogo, WebUser.CusNo0);
            BrandName.Text = WebUser.PlanWinCompany() + " - " + DateTime.Now.ToLongDateString();
            AboutHead.Text = "About Print Provider";
            AboutBody.Text = WebUser.PlanWinAddress() + "<hr/>" + WebUser.PlanWebInfoTable(false);
            Copyright.Text = WebPage.GetCopyright(2);

            // When the probe fails, the notice is appended to the brand line shown in the header.
            if (!Functions.IsInternetAvailable("http://www.google.com"))
                BrandName.Text += " - Internet connection is not available!";
        }
    }

    #endregion

    #region Control events

    protected void OnLogin(object sender, EventArgs e)
    {
        string email = EmailAddress.Text;
        string password = Password.Text;

        // Both fields are checked before either result is tested, so each one is validated.
        bool emailOK = WebPage.HasData(ref EmailLabel, ref EmailAddress);
        bool passwordOK = WebPage.HasData(ref PasswordLabel, ref Password);

        if (emailOK)
        {
            if (passwordOK)
            {
                // Single quotes are doubled before going into the SQL literals, so "O'Neil"
                // becomes "O''Neil". Only contacts with WebOption > 0 match. Columns by position
                // are CusNo, ContactNo, full name, UserName and Options.
                DataTable dt = DataBase.GetDataTable(String.Format("SELECT CusNo, ContactNo, First & ' ' & Last, UserName, Options FROM Contacts WHERE WebOption > 0 and Email = '{0}' and Password = '{1}'", email.Replace("'", "''"), password.Replace("'", "''")));

                bool isAdminLogin = false;
                // With no contact match and a password equal to the AdminPassword setting, a
                // second lookup under CusNo 1 matches the email and a Postion column equal to that
                // password.
                if (dt.Rows.Count == 0 && password == WebConfig.ReadAppSetting("AdminPassword"))
                {
                    // assume CusNo = 1, search the first one with this email address
                    dt = DataBase.GetDataTable(String.Format("SELECT CusNo, ContactNo, First & ' ' & Last, UserName, Options FROM Contacts WHERE CusNo = 1 and Email = '{0}' and Postion = '{1}'", email.Replace("'", "''"), password.Replace("'", "''")));
                    isAdminLogin = true;
                }

                if (dt.Rows.Count > 0)
                {
                    // Only the first matching row is used.
                    int iCusNo = Functions.GetCellI(dt, 0, 0);
                    int iContactNo = Functions.GetCellI(dt, 1, 0);
                    string sContactName = Functions.GetCellT(dt, 2, 0);
                    string sUserName = Functions.GetCellT(dt, 3, 0);
                    WebUser.UserOption = Functions.GetCellI(dt, 4, 0);

                    if (isAdminLogin)
                    {
                        // An admin login gets ALL_AREAS and the fixed employee 201
                        // "planweb-admin", whatever the row's Options hold.
                        WebUser.UserOption = WebUser.ALL_AREAS;
                        WebUser.SetWebEmp(201, "planweb-admin");
                    }
                    else
                    {
                        // For CusNo 1 the UserName column holds the employee number. A value that
                        // converts to 0 becomes 1, and a blank name becomes "Your Name?".
                        if (iCusNo == 1) // planweb
                        {
                            int empNo = Functions.ToInt(sUserName);
                            if (empNo == 0)
                                empNo = 1; // is Client
                            if (sContactName == "")
                                sContactName = "Your Name?";
                            WebUser.SetWebEmp(empNo, sContactName);
                        }
                        else
                        {
                            // Contacts of any other customer log in as buyers under their contact
                            // number.
                            WebUser.SetWebBuy(iContactNo, sContactName);
                        }
                    }

                    WebUser.SetWebCus(iCusNo, "");
                    WebUser.UserEmail = email;
                    LoginNow();
                }
                else
                {
                    // A failed lookup counts one attempt and shows the forgot button, even when no
                    // SMTP host is set.
                    CanTryMore("Could not verify your login entry. ");
                    ForgotBtn.Visible = true;
                }
                return;
            }
        }

        // Reached when either field is empty. Focus goes to the password box if the email was
        // given, and otherwise to the email box.
        ShowError("Please enter the required data.", "warning");
        SetFocus(emailOK ? Password.ClientID : EmailAddress.ClientID);
    }

    protected void OnThemeBtn(object sender, EventArgs e)
    {
        string sCommandArg;
        System.Type t = sender.GetType();

        // Any sender that is not a LinkButton is cast to ImageButton.
        if (t == typeof(LinkButton))
            sCommandArg = ((LinkButton)sender).CommandArgument;
        else
            sCommandArg = ((ImageButton)sender).CommandArgument;

        // CommandArgument holds the customer number and then the employee or contact number; a 0
        // in either stops the login.
        ArrayList args = Functions.ToArrayList(sCommandArg);
        int iCusNo = Functions.ToInt(args[0]);
        int iEmpNo = Functions.ToInt(args[1]);

        if (iCusNo == 0 || iEmpNo == 0)
            return;

        // Customer 1 means an employee demo. Employee 101 is sent straight to the order ItemSpecs
        // page and skips LoginNow.
        if (iCusNo == 1)
        {
            DataTable dt = DataBase.GetDataTable(String.Format("SELECT Name FROM Employees WHERE EmpNo = {0}", iEmpNo));

            if (dt.Rows.Count > 0)
            {
                WebUser.SetWebCus(iCusNo, "");
                WebUser.SetWebBuy(0, "");
                WebUser.SetWebEmp(iEmpNo, Functions.GetCellT(dt, 0, 0));
                WebUser.UserOption = WebUser.GetDemoUserOpt(iCusNo, iEmpNo);
                WebUser.UserEmail = WebUser.FirstName + "@demo-users.example";

                if (iEmpNo == 101)
                {
                    Response.Redirect(String.Format("ItemSpecs.aspx?JobType={0}", Constants.ORDER));
                    return;
                }
                        
            }
        }
        else
        {
            // For other customers the number is a contact number, so the user logs in as a buyer
            // with that contact's email.
            DataTable dt = DataBase.GetDataTable(String.Format("SELECT First & ' ' & Last, Options, Email FROM Contacts WHERE CusNo = {0} and ContactNo = {1} ", iCusNo, iEmpNo));

            if (dt.Rows.Count > 0)
            {
                WebUser.SetWebCus(iCusNo, "");
                WebUser.SetWebBuy(iEmpNo, Functions.GetCellT(dt, 0, 0));
                WebUser.SetWebEmp(0, "");
                WebUser.UserOption = WebUser.GetDemoUserOpt(iCusNo, iEmpNo);
                WebUser.UserEmail = Functions.GetCellT(dt, 2, 0);
            }
        }

        LoginNow();
    }

    protected void LoginNow()
    {
        // The redirect happens only if the customer row exists; otherwise the page stays as it is.
        DataTable dt = DataBase.GetDataTable(String.Format("SELECT Name FROM Customers WHERE CusNo = {0}", WebUser.CusNo));

        if (dt.Rows.Count > 0)
        {
            WebUser.CusName = Functions.GetCellT(dt, 0, 0);
            WebUser.SetTheme();
            Response.Redirect("~/"); 
        }

    }

    protected void OnForgotPassord(object sender, EventArgs e)
    {
        // Hides the password field and login button and shows Submit, so only the email is asked
        // for.
        SetForLogin(false);
        ShowError("Please enter your email address associated with your account and then click Submit.", "danger");
    }

    protected void OnRequestPassword(object sender, EventArgs e)
    {
        bool emailOK = WebPage.HasData(ref EmailLabel, ref EmailAddress);

        if (!emailOK)
        {
            ShowError("Please enter your email address associated with your account and then click Submit.", "danger");
        }
        else
        {

            // Looks up the contact by email alone and uses the first row.
            DataTable dt = DataBase.GetDataTable(String.Format("SELECT Password, Contacts.First & ' ' & Contacts.Last, Contacts.Phone FROM Contacts WHERE Email = '{0}'", EmailAddress.Text.Replace("'", "''")));

            if (dt.Rows.Count > 0)
            {
                string password = Functions.GetCellT(dt, 0, 0);
                string name = Functions.GetCellT(dt, 1, 0);
                string tel = Functions.GetCellT(dt, 2, 0);
              
                // A plain-text body is sent from the configured SMTP address to the entered email.
                string body = "From: " + name + "\nPhone: " + tel + "\nEmail: " + EmailAddress.Text + "\nCurrent Password: " + password;
                string attachmentfilepath = "";
                string sendError = Email.Send(WebConfig.GetSmtpEmail(), EmailAddress.Text, "Password request", body, attachmentfilepath);

                // An empty string from Email.Send means it was sent. Either way the login panel is
                // shown again.
                if (sendError == "")
                {
                    ShowError("Your request is sent. You will receive your password by email.", "success");
                    LoginPanel.Visible = true;
                }
                else
                {
                    ShowError("Failed to send email to " + EmailAddress.Text + "<br/>" + sendError, "danger");
                    LoginPanel.Visible = true;

                }
                return;

            }
            else
            {
                // An unknown email counts against the same "Tried" counter as failed logins.
                CanTryMore("No account found with this email address."); 
            }

        }
        
    }

    /// <summary>
    /// Builds an HTML message with a logo image and the company name and attaches
    /// JobDocuments/41/Cover.pdf. It is sent to the entered address with that same address as
    /// sender, and the login panel is hidden afterwards.
    /// </summary>
    protected void EmailAsHtml()
    {
        string company = WebUser.PlanWinCompany();
        string attachmentfilepath = MapPath("JobDocuments/41/Cover.pdf");

        string htmlBody = "<img src='http:/mail.sample-print.example/PlanWeb/Images/Customer/1/logo.png' alt='logo' />";


        string body = Functions.StartHTML() + htmlBody + "<h2>Your Password</h2><h1 class='text-danger'>TelnoTix</h1><p>" + company + "</p>" + Functions.EndHTML();

        string sendError = Email.Send(EmailAddress.Text, EmailAddress.Text, "Password request", body, attachmentfilepath);

        if (sendError == "")
        {
            ShowError("Your request is sent to <b>" + EmailAddress.Text + "<b>.<br/>Please check your email and try to login again.", "success");
            LoginPanel.Visible = false;
        }

        else
        {
            ShowError("Failed to send email to " + EmailAddress.Text + "<br/>" + sendError, "danger");
            LoginPanel.Visible = false;

        }

    }

    #endregion

    #region Class methods

    /// <summary>
    /// true gives the normal login form; false gives the email-only request form with Submit.
    /// </summary>
    protected void SetForLogin(bool bShow)
    {
        PasswordLabel.Visible = bShow;
        Password.Visible = bShow;
        ForgotBtn.Visible = bShow;
        LoginBtn.Visible = bShow;
        SubmitBtn.Visible = !bShow;
    }

    /// <summary>
    /// With maxTries 3, attempts 1 and 2 show "#n of 3" and attempt 3 shows the last-time warning.
    /// From attempt 4 on, the panel is hidden and false is returned. The counter is stored in the
    /// session as a string.
    /// </summary>
    protected bool CanTryMore(string sMsg = "")
    {
        int maxTries = 3;
        int didTry = WebPage.GetSessionI("Tried") + 1;
        Session["Tried"] = didTry.ToString();

        if (didTry > maxTries)
        {
            ShowError(sMsg + "Please contact your printer.", "danger");
            LoginPanel.Visible = false;
            return false;
        }

        if (didTry == maxTries)
            ShowError(sMsg + "<br/>You can try to login one <b>last</b> time.", "danger");
        else
            ShowError(sMsg + String.Format("<br/>(this is your login attempt #{0} of {1})", didTry, maxTries), "danger");

        return true;
    }

    protected void OnShowLogin(object sender, EventArgs e)
    {
        // The demo and login panels are always set opposite to each other.
        LoginPanel.Visible = !LoginPanel.Visible;
        DemoPanel.Visible = !LoginPanel.Visible;
        SetShowLoginText();
    }

    protected void SetShowLoginText()
    {
        // The label reads "Hide Login Panel" while the panel is visible and "Show Login Panel"
        // otherwise.
        ShowLogin.Text = String.Format("{0} Login Panel", (LoginPanel.Visible ? "Hide" : "Show"));
    }

    protected void ShowError(String sError, String sColor="danger")
    {
        WebPage.SetAlert(LoginError, sError, sColor);
    }

    #endregion
}
