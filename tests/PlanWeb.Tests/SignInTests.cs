/*
 * Tests the login page, the home page with its master, the error page and mail sending. Subclasses
 * of Login, _Default, SiteMaster and Oops create the server controls the markup would create and
 * expose what the handlers write. TestLogin declares a postback and runs the chosen handler during
 * Load, after the page's own load logic. Every visit goes through Run, which starts the next
 * request on the same TestSite, so the session the login handlers set is still there for later
 * pages. MailSink takes over the configured SMTP port so that a sent mail can be read back as
 * text.
 */
using System;
using System.Collections.Specialized;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Configuration;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Xunit;

// Sign-in, home and master page, mail, Oops. login.aspx's panels and Default.aspx sit behind
// WebUser.CanView(): the gate's answer on a fresh site is checked, then the handlers run as a
// postback runs them, with the session the login handlers set, on controls made for the markup's.
public class SignInTests
{
    // login.aspx; Click runs in Load, as a button's event does on a postback.
    class TestLogin : Login
    {
        /// <summary>
        /// When set, the page is treated as a postback and this handler runs at the end of Load.
        /// </summary>
        public Action<TestLogin> Click;
        public TestLogin()
        {
            CompanyLogo = new Image(); BrandName = new Literal(); PageHead = new Literal(); PageNote = new Literal();
            LoginError = new Literal(); LoginPanel = new Panel(); EmailLabel = new Label(); EmailAddress = new TextBox { ID = "EmailAddress" };
            PasswordLabel = new Label(); Password = new TextBox { ID = "Password" }; LoginBtn = new Button(); SubmitBtn = new Button();
            ForgotBtn = new LinkButton(); DemoPanel = new Panel(); ShowLogin = new LinkButton(); MailtoPanel = new Panel();
            MailtoBtn = new Literal(); AboutHead = new Literal(); AboutBody = new Literal(); Copyright = new Literal();
        }
        protected override void OnInit(EventArgs e) { Controls.Add(new HtmlForm()); base.OnInit(e); }
        /// <summary>
        /// ASP.NET sets IsPostBack from a non-null result here, so a page without Click runs as a
        /// first visit.
        /// </summary>
        protected override NameValueCollection DeterminePostBackMode() { return Click == null ? null : new NameValueCollection(); }
        /// <summary>
        /// base.OnLoad runs first, so the page's own load logic runs before the handler, in the
        /// order a postback follows.
        /// </summary>
        protected override void OnLoad(EventArgs e) { base.OnLoad(e); if (Click != null) Click(this); }

        /// <summary>
        /// The text boxes are filled the way a browser posts them, then the login handler is called
        /// with a null sender.
        /// </summary>
        public void SignIn(string sEmail, string sPassword) { EmailAddress.Text = sEmail; Password.Text = sPassword; OnLogin(null, EventArgs.Empty); }
        /// <summary>
        /// The handler reads the clicked button's CommandArgument, for example "20,5".
        /// </summary>
        public void DemoBtn(string sArg) { OnThemeBtn(new LinkButton { CommandArgument = sArg }, EventArgs.Empty); }
        public void ShowLoginBtn() { OnShowLogin(null, EventArgs.Empty); }
        /// <summary>
        /// The forgot-password mode is opened first; only then is the email set and the request
        /// submitted.
        /// </summary>
        public void Forgot(string sEmail) { OnForgotPassord(null, EventArgs.Empty); EmailAddress.Text = sEmail; OnRequestPassword(null, EventArgs.Empty); }
        public string Alert => LoginError.Text;
        /// <summary>
        /// Each flagged label carries "pp-bold pp-danger" after "control-label ".
        /// </summary>
        public string Flagged => EmailLabel.CssClass + "|" + PasswordLabel.CssClass;
        /// <summary>
        /// The order is login panel visible, demo panel visible, ShowLogin caption, page note.
        /// </summary>
        public object[] Panels => new object[] { LoginPanel.Visible, DemoPanel.Visible, ShowLogin.Text, PageNote.Text };
    }

    // Default.aspx in Site.master; the master takes the current menu area from the page's name
    class TestDefault : _Default
    {
        public TestMaster Master = new TestMaster();
        public TestDefault() { CompanyLogo = new Image(); CompanyName = new Literal(); BuyerPhoto = new Image(); BuyerName = new Literal(); PageNote = new Literal(); TodoList = new Literal(); }
        /// <summary>
        /// The master's Page_Init runs before the page's own Init, with the page attached so the
        /// master can take the page's name.
        /// </summary>
        protected override void OnInit(EventArgs e) { Master.Page = this; Master.Init(); base.OnInit(e); }
        public object[] Head => new object[] { CompanyLogo.Visible ? CompanyLogo.ImageUrl : CompanyName.Text, BuyerPhoto.Visible ? BuyerPhoto.ImageUrl : "", BuyerName.Text, PageNote.Text };
        public string Buttons => TodoList.Text;
    }

    class TestMaster : SiteMaster
    {
        public TestMaster() { MenuBar = new Literal(); SignOut = new Label(); AboutHead = new Literal(); AboutBody = new Literal(); Copyright = new Literal(); }
        /// <summary>
        /// new hides the inherited Init member so that this method can call the master's Page_Init
        /// with the page set above.
        /// </summary>
        public new void Init() { Page_Init(Page, EventArgs.Empty); }
        public object[] Shown => new object[] { SignOut.Text, AboutHead.Text, AboutBody.Text, Copyright.Text };
        public string Menu => MenuBar.Text;
    }

    class TestOops : Oops
    {
        public TestOops() { ErrorInfo = new Label(); }
        public string Info => ErrorInfo.Text;
    }

    // The SMTP host of web.config's mail settings, moved to a free port: it takes one mail, as
    // conf/smtp-pickup.py does for the site.
    class MailSink
    {
        /// <summary>
        /// Port 0 lets the system choose a free loopback port.
        /// </summary>
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        /// <summary>
        /// Message lines are stored with "\n", because ReadLine strips the CRLF; the tests'
        /// expected text uses "\n".
        /// </summary>
        StringBuilder data = new StringBuilder();
        Thread thread;

        public MailSink()
        {
            // Listening starts before the configured SMTP port is changed to the chosen one, so
            // mail sent later in this process connects here.
            listener.Start();
            ((SmtpSection)ConfigurationManager.GetSection("system.net/mailSettings/smtp")).Network.Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            thread = new Thread(Take);
            thread.Start();
        }

        void Take()
        {
            // Only one connection is accepted; the listener stops after it.
            using (TcpClient client = listener.AcceptTcpClient())
            {
                StreamReader reader = new StreamReader(client.GetStream());
                StreamWriter writer = new StreamWriter(client.GetStream()) { AutoFlush = true, NewLine = "\r\n" };
                writer.WriteLine("220 sink");
                // The loop ends at QUIT or at the end of the stream, and after each command,
                // including the end of DATA, it answers 250.
                for (string line; (line = reader.ReadLine()) != null && !line.StartsWith("QUIT"); writer.WriteLine("250 OK"))
                {
                    if (line.StartsWith("DATA"))
                    {
                        writer.WriteLine("354 go on");
                        // The message ends at a line holding only ".".
                        while ((line = reader.ReadLine()) != ".")
                            data.Append(line).Append("\n");
                    }
                }
                writer.WriteLine("221 bye");
            }
            listener.Stop();
        }

        /// <summary>
        /// This waits up to ten seconds for the mail to finish and gives an empty string if it does
        /// not.
        /// </summary>
        public string Mail() => thread.Join(10000) ? data.ToString() : "";
    }

    // The shop (customer 1) with staff member Sam, employee 7, who has no last name; buyer Ann of
    // Acme Books; Wes of Acme, who may not use the web.
    static TestSite Shop()
    {
        TestSite site = new TestSite("login.aspx");
        site.Sql("INSERT INTO Customers (CusNo, Name) VALUES (1, 'Sample Print Shop'), (20, 'Acme Books')");
        site.Sql("INSERT INTO Employees (EmpNo, Name) VALUES (7, 'Sam Stone'), (101, 'Cass Rep')");
        // Wes has WebOption 0 and is the contact the fixture says may not use the web; Sam's Last
        // is NULL, which gives the trailing space in "Sam ", and the staff test shows his UserName
        // '7' signing him in as employee 7.
        site.Sql("INSERT INTO Contacts (ContactNo, CusNo, First, Last, Email, Password, Phone, WebOption, Options, UserName, Postion) VALUES "
            + "(5, 20, 'Ann', 'Lee', 'ann@acme.example', 'Tulip-42', '555-0101', 1, 63, '', 'Buyer'), "
            + "(6, 20, 'Wes', 'Off', 'wes@acme.example', 'pw-wes', '', 0, 63, '', ''), "
            + "(8, 1, 'Sam', NULL, 'sam@shop.example', 'pw-sam', '', 1, 511, '7', 'ADMIN_PASSWORD')");
        return site;
    }

    // The visitor's next request
    static T Run<T>(TestSite site, T page) where T : System.Web.UI.Page
    {
        // Each call is a new request on the same session, so a sign-in carries over to the next
        // page.
        site.NextRequest();
        site.Run(page);
        return page;
    }

    /// <summary>
    /// A page that has a Click runs as a postback.
    /// </summary>
    static TestLogin Post(TestSite site, Action<TestLogin> click) => Run(site, new TestLogin { Click = click });
    static TestLogin SignIn(TestSite site, string sEmail, string sPassword) => Post(site, page => page.SignIn(sEmail, sPassword));
    static TestDefault Home(TestSite site) => Run(site, new TestDefault());

    /// <summary>
    /// This is null when the response did not redirect.
    /// </summary>
    static string Location => HttpContext.Current.Response.RedirectLocation;

    [Fact]
    public void GateShutsThePanelsOnAFreshSiteBuyerSignsInAndGoesHome()
    {
        TestSite site = Shop();
        // On a fresh site both panels are hidden, the ShowLogin caption is empty and the page note
        // holds the gate's message.
        Assert.Equal(new object[] { false, false, "", "PlanWeb.pp is missing." }, Run(site, new TestLogin()).Panels);

        SignIn(site, "ann@acme.example", "Tulip-42");
        Assert.Equal("/", Location);
        // A buyer signs in with EmpNo 0 and the contact's own Options (63) as UserOption.
        Assert.Equal(new object[] { 20, "Acme Books", 5, "Ann Lee", 0, 63, "ann@acme.example", "PlanWeb" },
            new object[] { WebUser.CusNo, WebUser.CusName, WebUser.BuyNo, WebUser.BuyName, WebUser.EmpNo, WebUser.UserOption, WebUser.UserEmail, WebPage.GetWebTheme() });
    }

    /// <summary>
    /// With Sam's own password he is employee 7 with his Options of 511; the ADMIN_PASSWORD string
    /// signs in as employee 201 named planweb-admin with ALL_AREAS.
    /// </summary>
    [Theory]
    [InlineData("pw-sam", 7, "Sam ", 511)]
    [InlineData("ADMIN_PASSWORD", 201, "planweb-admin", WebUser.ALL_AREAS)]
    public void StaffAndAdminSignInAsEmployeesOfTheShop(string sPassword, int nEmpNo, string sEmpName, int nOptions)
    {
        TestSite site = Shop();
        SignIn(site, "sam@shop.example", sPassword);
        Assert.Equal("/", Location);
        // For staff, BuyName0 holds the employee name.
        Assert.Equal(new object[] { 1, "Sample Print Shop", nEmpNo, sEmpName, nOptions, sEmpName },
            new object[] { WebUser.CusNo, WebUser.CusName, WebUser.EmpNo, WebUser.EmpName, WebUser.UserOption, WebUser.BuyName0 });
    }

    [Fact]
    public void EmptyFieldsAreFlaggedAndWrongPairsCountTriesUntilThePanelShuts()
    {
        TestSite site = Shop();
        TestLogin page = SignIn(site, "", "");
        Assert.Contains("Please enter the required data.", page.Alert);
        Assert.Equal("control-label pp-bold pp-danger|control-label pp-bold pp-danger", page.Flagged);
        // Once an email is given, its label drops back to "control-label " while the password
        // label stays flagged.
        Assert.Equal("control-label |control-label pp-bold pp-danger", SignIn(site, "ann@acme.example", "").Flagged);

        // The count is kept across different emails in one session: try 1 uses Wes, tries 2 to 4
        // use a wrong password for Ann.
        string[] tries = { "(this is your login attempt #1 of 3)", "(this is your login attempt #2 of 3)", "You can try to login one <b>last</b> time.", "Please contact your printer." };
        for (int n = 0; n < tries.Length; n++)
        {
            // Wes gives his real password, yet it still counts as a failed try.
            page = n == 0 ? SignIn(site, "wes@acme.example", "pw-wes") : SignIn(site, "ann@acme.example", "tulip-41");
            Assert.Contains("Could not verify your login entry. ", page.Alert);
            Assert.Contains(tries[n], page.Alert);
            // The login panel stays visible for the first three tries and is hidden on the fourth.
            Assert.Equal(n < 3, page.Panels[0]);
        }
        Assert.Null(Location);
        // No sign-in took place, so no customer is set in the session.
        Assert.Equal(0, WebUser.CusNo);
    }

    /// <summary>
    /// The argument is customer,number: for customer 1 the number is an employee and the email is
    /// built from the first word of the name, so Sam Stone gives Sam@demo-users.example; for other
    /// customers it is a contact; customer 0 signs in nobody and does not redirect.
    /// </summary>
    [Theory]
    [InlineData("1,7", 1, 0, 7, "Sam Stone", 511, "Sam@demo-users.example", "/")]
    [InlineData("20,5", 20, 5, 0, "Ann Lee", 63, "ann@acme.example", "/")]
    [InlineData("1,101", 1, 0, 101, "Cass Rep", 511, "Cass@demo-users.example", "/ItemSpecs.aspx?JobType=0")]
    [InlineData("0,7", 0, 0, 0, "", 0, "", null)]
    public void DemoButtonsSignInTheEmployeeOrContactTheyName(string sArg, int nCusNo, int nBuyNo, int nEmpNo, string sName, int nOptions, string sEmail, string sLocation)
    {
        TestSite site = Shop();
        Post(site, page => page.DemoBtn(sArg));
        Assert.Equal(sLocation, Location);
        Assert.Equal(new object[] { nCusNo, nBuyNo, nEmpNo, sName, nOptions, sEmail },
            new object[] { WebUser.CusNo, WebUser.BuyNo, WebUser.EmpNo, WebUser.BuyName0, WebUser.UserOption, WebUser.UserEmail });
    }

    [Fact]
    public void ShowLoginSwapsTheLoginAndDemoPanels()
    {
        // The first click hides the login panel, shows the demo panel and captions the link "Show
        // Login Panel".
        TestLogin page = Post(Shop(), p => p.ShowLoginBtn());
        Assert.Equal(new object[] { false, true, "Show Login Panel", "" }, page.Panels);
        // Calling the handler again on the same page swaps the panels back.
        page.ShowLoginBtn();
        Assert.Equal(new object[] { true, false, "Hide Login Panel", "" }, page.Panels);
    }

    [Fact]
    public void ForgotPasswordMailsThePasswordToAKnownEmailAndCountsATryForAnUnknownOne()
    {
        TestSite site = Shop();
        // The sink must exist before sending so that the SMTP port already points to it.
        MailSink sink = new MailSink();
        Assert.Matches("^<div class='alert alert-success'>.*Your request is sent.", Post(site, page => page.Forgot("ann@acme.example")).Alert);
        string sMail = sink.Mail();
        Assert.Contains("From: planweb@print-shop.example\nTo: ann@acme.example\nSubject: Password request", sMail);
        // The body carries the contact's name, phone, email and current password.
        Assert.Contains("From: Ann Lee\nPhone: 555-0101\nEmail: ann@acme.example\nCurrent Password: Tulip-42", sMail);

        // An unknown email counts a login try and uses the same wording as a failed sign-in.
        Assert.Contains("No account found with this email address.<br/>(this is your login attempt #1 of 3)", Post(site, page => page.Forgot("bob@acme.example")).Alert);
    }

    [Fact]
    public void HomePageSendsAVisitorToLoginAndShowsASignedInBuyerHerPage()
    {
        TestSite site = Shop();
        site.Page = "Default.aspx";
        Home(site);
        // A visitor who is not signed in is redirected to the login page.
        Assert.Equal("/login.aspx", Location);

        SignIn(site, "ann@acme.example", "Tulip-42");
        // With no logo file the customer name is shown as a heading, and with no photo the image
        // URL is empty.
        Assert.Equal(new object[] { "<h1>Acme Books</h1>", "", "Ann Lee", "Welcome! What would you like to do today?" }, Home(site).Head);

        Directory.CreateDirectory(site.Dir + "Images/Customer/20");
        File.WriteAllText(site.Dir + "Images/Customer/20/logo.png", "png");
        File.WriteAllText(site.Dir + "Images/Customer/20/5.jpg", "jpg");
        // logo.png in the customer's folder replaces the name, and the buyer's photo is the file
        // named by the contact number, 5.jpg.
        Assert.Equal(new object[] { "~/Images/Customer/20/logo.png", "~/Images/Customer/20/5.jpg" }, Home(site).Head.Take(2));
    }

    [Theory]
    [InlineData(63, "Quick Order,Catalog Order,Estimates,Orders,Invoices")]
    [InlineData(1 + 4 + 64 + 256, "Catalog Order,Reports,Settings")]
    [InlineData(WebUser.ALL_AREAS, "Quick Order,Catalog Order,Estimates,Orders,Invoices,Reports,Reminders,Settings")]
    [InlineData(1, "")]
    public void OptionsGiveAButtonPerAllowedMenuArea(int nOptions, string sCaptions)
    {
        TestSite site = Shop();
        // The session is set directly instead of signing in, so UserOption can be any value.
        WebUser.SetWebCus(20, "Acme Books");
        WebUser.SetWebBuy(5, "Ann Lee");
        WebUser.UserOption = nOptions;
        string sButtons = Home(site).Buttons;
        // The captions are the anchors' texts, in order.
        Assert.Equal(sCaptions, String.Join(",", Regex.Matches(sButtons, ">([^<>]*)</a>").Cast<Match>().Select(m => m.Groups[1].Value)));
    }

    [Theory]
    [InlineData("0", "")]
    [InlineData("1", "<a class=\"btn  btn-success\" href=\"QuickOrder.aspx\" role=\"button\">Quick Order</a>")]
    [InlineData("2", "<a class=\"btn btn-lg btn-success\" href=\"QuickOrder.aspx\" role=\"button\">Quick Order</a>")]
    [InlineData("3", "<a class=\"btn btn-lg btn-success\" href=\"QuickOrder.aspx\" role=\"button\"><i class=\"fa fa-2x fa-flash\"></i><br/>Quick Order</a>")]
    public void HomePageButtonsShapesTheButtons(string sSetting, string sFirstButton)
    {
        TestSite site = Shop();
        SignIn(site, "ann@acme.example", "Tulip-42");
        // The setting is changed at run time and put back to "2" in finally so that later tests
        // see that value.
        ConfigurationManager.AppSettings["HomePageButtons"] = sSetting;
        try
        {
            string sButtons = Home(site).Buttons;
            // "1" gives a normal button, "2" a large one and "3" a large one with an icon above
            // the caption; "0" gives none.
            Assert.Equal(sFirstButton, sButtons.Substring(0, sFirstButton.Length));
            // Ann's options 63 give five buttons whenever buttons are shown.
            Assert.Equal(sSetting == "0" ? 0 : 5, Regex.Matches(sButtons, "role=\"button\"").Count);
        }
        finally
        {
            ConfigurationManager.AppSettings["HomePageButtons"] = "2";
        }
    }

    [Fact]
    public void MasterShowsTheAllowedMenuTheSignedInNameAboutBoxAndCopyright()
    {
        TestSite site = Shop();
        SignIn(site, "ann@acme.example", "Tulip-42");
        TestMaster master = Home(site).Master;
        // The current page, Home, is shown disabled without a link.
        Assert.StartsWith("<li class='disabled'>Home</li><li><a href='QuickOrder.aspx'>Quick Order</a></li>", master.Menu);
        Assert.EndsWith("<li><a href='ViewList.aspx?Todo=Invoices&JobType=3'>Invoices</a></li>", master.Menu);
        // Options 63 give five linked menu entries.
        Assert.Equal(5, Regex.Matches(master.Menu, "<li><a ").Count);
        Assert.Equal(new object[] { "Ann Lee", "Ann Lee", "Ann Lee<br/>ann@acme.example<br/>Acme Books<hr/>",
            String.Format("&copy; {0} ElsaVex, LLC.<br />PlanWeb.pp is missing<br />PlanWeb.pp is missing.", DateTime.Now.Year) }, master.Shown);
    }

    [Fact]
    public void OopsShowsItsErrorInformation()
    {
        // Opened without an error of its own, the page shows an HttpException whose message is
        // defaultRedirect.
        Assert.Equal("Exception Type: <br/>System.Web.HttpException<br/>Exception: defaultRedirect<br/>Source: <br/>Stack Trace: <br/>",
            Run(new TestSite("ErrorPages/Oops.aspx"), new TestOops()).Info);
    }

    [Fact]
    public void EmailSendMailsAnHtmlBodyWithAnAttachmentOrGivesTheError()
    {
        TestSite site = new TestSite();
        File.WriteAllText(site.Dir + "proof.pdf", "%PDF-1.4 proof");
        MailSink sink = new MailSink();
        // An empty return string means the mail was sent.
        Assert.Equal("", Email.Send("planweb@print-shop.example", "ann@acme.example", "Your proof", Functions.StartHTML() + "<h2>Proof ready</h2>" + Functions.EndHTML(), site.Dir + "proof.pdf"));
        string sMail = sink.Mail();
        Assert.Contains("content-type: text/html", sMail);
        Assert.Contains("<h2>Proof ready</h2>", sMail);
        // The attachment follows its header and a blank line as the Base64 of the file contents.
        Assert.Contains("content-disposition: attachment; filename=proof.pdf\n\nJVBERi0xLjQgcHJvb2Y=", sMail);
        // the attachment is let go once sent
        new FileStream(site.Dir + "proof.pdf", FileMode.Open, FileAccess.ReadWrite, FileShare.None).Dispose();

        // A bad address gives back the exception message followed by the SMTP host and port.
        Assert.StartsWith("The specified string is not in the form required for an e-mail address. (host: 127.0.0.1, port: ",
            Email.Send("planweb@print-shop.example", "ann at acme", "Your proof", "text", ""));
    }
}
