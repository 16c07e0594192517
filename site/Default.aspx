<%@ Page Title="Home" Language="C#" MasterPageFile="~/Site.master" AutoEventWireup="true" Inherits="_Default" Theme="PlanWeb" %>
<%-- Mono takes the theme from here: it does not read _Default's Theme override --%>

<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <div class="pp-head">
        <asp:Image ID="CompanyLogo" runat="server" />
        <asp:Literal ID="CompanyName" runat="server" />
    </div>
    <div class="pp-buyer">
        <asp:Image ID="BuyerPhoto" runat="server" />
        <asp:Literal ID="BuyerName" runat="server" />
    </div>
    <div class="pp-note"><asp:Literal ID="PageNote" runat="server" /></div>
    <div class="pp-buttons"><asp:Literal ID="TodoList" runat="server" /></div>
    <dl class="pp-info">
        <% for (int n = 1; n < 9; n++) if (WebUser.CanDo(n)) { %>
        <dt><%= WebPage.GetMenuName(n) %></dt>
        <dd><%= GetInfo(n) %></dd>
        <% } %>
    </dl>
</asp:Content>
