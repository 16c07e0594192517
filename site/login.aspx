<%@ Page Language="C#" AutoEventWireup="true" Inherits="Login" %>

<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>PlanWeb - Login</title>
    <link href="~/App_Themes/PlanWeb/PlanWeb.css" rel="stylesheet" />
</head>
<body>
    <form id="LoginForm" runat="server">
        <div class="navbar">
            <asp:Image ID="CompanyLogo" runat="server" />
            <asp:Literal ID="BrandName" runat="server" />
        </div>
        <div class="container">
            <h1><asp:Literal ID="PageHead" runat="server" /></h1>
            <div class="pp-note"><asp:Literal ID="PageNote" runat="server" /></div>
            <asp:Literal ID="LoginError" runat="server" />

            <asp:Panel ID="LoginPanel" runat="server" CssClass="panel">
                <div class="form-group">
                    <asp:Label ID="EmailLabel" runat="server" AssociatedControlID="EmailAddress" CssClass="control-label" Text="Email" />
                    <asp:TextBox ID="EmailAddress" runat="server" CssClass="form-control" />
                </div>
                <div class="form-group">
                    <asp:Label ID="PasswordLabel" runat="server" AssociatedControlID="Password" CssClass="control-label" Text="Password" />
                    <asp:TextBox ID="Password" runat="server" TextMode="Password" CssClass="form-control" />
                </div>
                <asp:Button ID="LoginBtn" runat="server" Text="Login" CssClass="btn btn-primary" OnClick="OnLogin" />
                <asp:Button ID="SubmitBtn" runat="server" Text="Submit" CssClass="btn btn-primary" OnClick="OnRequestPassword" Visible="false" />
                <asp:LinkButton ID="ForgotBtn" runat="server" Text="Forgot your password?" CssClass="btn btn-link" OnClick="OnForgotPassord" />
            </asp:Panel>

            <asp:Panel ID="DemoPanel" runat="server" CssClass="panel">
                <p>Sign in as a demo user:</p>
                <asp:LinkButton runat="server" Text="Print shop staff" CssClass="btn btn-lg btn-primary" CommandArgument="1,101" OnClick="OnThemeBtn" />
                <asp:LinkButton runat="server" Text="Web buyer" CssClass="btn btn-lg btn-success" CommandArgument="2,1" OnClick="OnThemeBtn" />
            </asp:Panel>
            <asp:LinkButton ID="ShowLogin" runat="server" CssClass="btn btn-link" OnClick="OnShowLogin" />

            <asp:Panel ID="MailtoPanel" runat="server">
                <asp:Literal ID="MailtoBtn" runat="server" />
            </asp:Panel>
        </div>
        <div class="footer">
            <details>
                <summary><asp:Literal ID="AboutHead" runat="server" /></summary>
                <asp:Literal ID="AboutBody" runat="server" />
            </details>
            <p><asp:Literal ID="Copyright" runat="server" /></p>
        </div>
    </form>
</body>
</html>
