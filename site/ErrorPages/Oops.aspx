<%@ Page Language="C#" AutoEventWireup="true" Inherits="Oops" %>

<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>PlanWeb - Error</title>
    <link href="~/App_Themes/PlanWeb/PlanWeb.css" rel="stylesheet" />
</head>
<body>
    <div class="container">
        <h1>Oops, something went wrong</h1>
        <p><a href="<%= ResolveUrl("~/") %>">Go to the home page</a></p>
        <asp:Label ID="ErrorInfo" runat="server" CssClass="pp-error" />
    </div>
</body>
</html>
