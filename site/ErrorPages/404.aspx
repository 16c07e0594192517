<%@ Page Language="C#" AutoEventWireup="true" Inherits="ErrorPages_404" %>

<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>PlanWeb - Page not found</title>
    <link href="~/App_Themes/PlanWeb/PlanWeb.css" rel="stylesheet" />
</head>
<body>
    <div class="container">
        <h1>Page not found</h1>
        <p>The page you asked for is not here.</p>
        <p><a href="<%= ResolveUrl("~/") %>">Go to the home page</a></p>
    </div>
</body>
</html>
