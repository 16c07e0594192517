/*
 * Static helpers that ASP.NET Web Forms pages call to render the shared menu bar, read session and
 * query-string values, fill and style controls, build tree views and format grid columns, and
 * compose SQL WHERE fragments from search choices. Menu rendering is driven by four parallel
 * arrays indexed by menu position, so one index selects a label, a target page, a button color and
 * an icon together. Filter builders return condition text without a WHERE keyword and chain
 * conditions through AddToFilter, which joins them with " and ". Grid helpers expect the grid to
 * be bound first, since they read HeaderRow, Rows and DataKeys. Session access goes through
 * HttpContext.Current, so these calls need an active request.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Collections.Specialized;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public class WebPage
{
    /// <summary>
    /// Parallel to HRefs, Colors and BtnImgs: all four arrays have ten entries and must stay in the
    /// same order, because every menu helper uses one index across them. Positions 2 to 5 all open
    /// ViewList and are told apart only by the job type that GetMenuJobType returns for the index.
    /// </summary>
    public static string[] Menus = new string[] { "Home", "Quick Order", "Catalog Order", "Estimates", "Orders", "Invoices", "Reports", "Reminders", "Settings", "Cart" };
    public static string[] HRefs = new string[] { "Default", "QuickOrder", "ViewList", "ViewList", "ViewList", "ViewList", "ViewReport", "ViewReminder", "ViewSettings", "ViewCart" };
    public static string[] Colors = new string[] { "btn-default", "btn-success", "btn-warning", "btn-primary", "btn-success", "btn-danger", "btn-danger", "btn-info", "btn-default", "btn-warning" };
    public static string[] BtnImgs = new string[] { "fa-home", "fa-flash", "fa-book", "fa-question-circle", "fa-cogs", "fa-check-circle", "fa-bar-chart", "fa-flag", "fa-cog", "fa-shopping-cart" };

    public static string GetWebTheme()
    {
        return GetSession("CustomTheme");
    }

    //
    // Session... -------------

    public static string GetSession(string name)
    {
        return Functions.ToText(HttpContext.Current.Session[name]);
    }

    public static int GetSessionI(string name)
    {
        // Both SetSession overloads store text, so this parses the stored string back into an int
        // through Functions.ToInt.
        return Functions.ToInt(HttpContext.Current.Session[name]);
    }

    public static void SetSession(string name, string val)
    {
        HttpContext.Current.Session[name] = val;
    }

    public static void SetSession(string name, int val)
    {
        // Ints are stored as text, so every session value is a string, and GetSession and
        // GetSessionI can each read it.
        HttpContext.Current.Session[name] = val.ToString();
    }

    //
    // request -------------

    public static string GetRequest(HttpRequest req, string name)
    {
        // Reads only the query string, not posted form fields.
        return GetRequest(req.QueryString, name);
    }

    public static int GetRequestI(HttpRequest req, string name)
    {
        return GetRequestI(req.QueryString, name);
    }

    public static int GetRequestI(NameValueCollection coll, string name)
    {
        // The value is HTML-encoded before it is converted, which leaves digits unchanged, so a
        // query value of 42 still yields 42.
        return Functions.ToInt(GetRequest(coll, name));
    }

    public static string GetRequest(NameValueCollection coll, string name)
    {
        // Values come back HTML-encoded, and a missing key gives an empty string; callers that
        // need the raw text must pass the result through Decode.
        return Encode(coll.Get(name));
    }

    public static string Encode(string sText)
    {
        // Null and empty input both map to "", so callers never receive null from either
        // direction.
        return String.IsNullOrEmpty(sText) ? "" : HttpUtility.HtmlEncode(sText);
    }

    public static string Decode(string sText)
    {
        return String.IsNullOrEmpty(sText) ? "" : HttpUtility.HtmlDecode(sText);
    }

    //
    // common pages, styles -------------

    public static string GetMenuName(int ndx)
    {
        string sApp = Menus[ndx];
        // An app setting keyed by the default label overrides the displayed name. For example, a
        // setting named Estimates with the value Quotes would relabel index 3, while an empty or
        // missing setting keeps the default.
        string sName = WebConfig.ReadAppSetting(sApp);
        return (String.IsNullOrEmpty(sName) ? sApp : sName);
    }

    public static string GetPageName(int ndx)
    {
        return HRefs[ndx];
    }

    public static string GetColor(int ndx)
    {
        return Colors[ndx];
    }

    public static string GetBtnImg(int ndx)
    {
        return BtnImgs[ndx];
    }

    public static string FormatPageURL(int ndx)
    {
        // Returns only an opening anchor tag, with the query string always included; the caller
        // supplies the link text and the closing tag.
        return String.Format("<a href='{0}.aspx?Todo={1}&JobType={2}'>", GetPageName(ndx), GetMenuName(ndx), GetMenuJobType(ndx));
    }

    public static string FormatPageHREF(int ndx)
    {
        if ((ndx >= 2) && (ndx <= 5))
        {
            return String.Format("{0}.aspx?Todo={1}&JobType={2}", GetPageName(ndx), GetMenuName(ndx), GetMenuJobType(ndx));
        }
        else
        {
            return String.Format("{0}.aspx", GetPageName(ndx));
        }
    }

    public static string GetMenuBarText(string sSenderPage, int nJobType)
    {
        string s = "";

        // The loop stops before index 9, so the Cart entry is never placed in this bar. Each
        // remaining entry appears only when WebUser.CanDo allows that index.
        for (int ndx = 0; ndx < 9; ndx++)
        {
            if (WebUser.CanDo(ndx))
            {
                string sMenuName = GetMenuName(ndx);
                string sPage = GetPageName(ndx);
                string sAref = FormatPageHREF(ndx);

                // An entry is rendered disabled, without a link, when Functions.Contains2 matches
                // the requesting page against the entry's page name.
                bool bDisable = Functions.Contains2(sSenderPage, sPage);
                // The list menus all resolve to ViewList, so a match on page name alone would
                // disable all four of them. For these entries the item is disabled only when its
                // job type equals nJobType, which leaves the other list views clickable.
                if (bDisable && ndx >= 2 && ndx <= 5)
                {
                    bDisable = (nJobType == GetMenuJobType(ndx));
                }

                string sItem;
                if (bDisable)
                {
                    sItem = String.Format("<li class='disabled'>{0}</li>", sMenuName);
                }
                else
                {
                    sItem = String.Format("<li><a href='{0}'>{1}</a></li>", sAref, sMenuName);
                }
                s += sItem;
            }
        }

        return s;
    }

    public static int GetMenuJobType(int ndx)
    {
        // Maps a list-menu index to the job type that its page lists; any index outside 2 to 5
        // falls back to ORDER.
        switch (ndx)
        {
            case 2: // Catalog Order
                return Constants.TEMPLATE;
            case 3: // Estmates
                return Constants.QUOTE;
            case 4: // Orders
                return Constants.ORDER;
            case 5:
                return Constants.HISTORY;
            default:
                return Constants.ORDER;
        }
    }

    public static string GetCopyright(int nLines = 2)
    {
        // The year is read from the server clock on every call.
        string s = String.Format("&copy; {0} ElsaVex, LLC.", DateTime.Now.Year);

        if (nLines > 1)
        {
            s += String.Format("<br />{0}", WebUser.PlanWebInfo());
            if (nLines > 2)
            {
                s += String.Format("<br />{0}", WebUser.PlanWinInfo());
            }
            s += String.Format("<br />{0}", WebUser.WebPPErrorInfo("<br/>"));
        }

        return s;
    }

    public static string GetVersionInfo()
    {
        return "2022.5.09";
    }

    //
    // common ctrls -------------

    public static string FormatDiv(string sMsg, string sClass)
    {
        // A null or empty message produces no wrapper at all, so callers can pass optional text
        // straight through. The message is inserted as markup, so it may carry HTML.
        return (String.IsNullOrEmpty(sMsg) ? "" : "<div class='" + sClass + "'>" + sMsg + "</div>");
    }

    public static Control FindCtrl(Page pg, String CtrlName)
    {
        Control ctrl = null;

        // The master page is searched first, so a control whose ID exists on both the master and
        // the content page resolves to the master's control. An empty name returns null without
        // any search.
        if (!String.IsNullOrEmpty(CtrlName))
        {
            if (pg.Master != null)
            {
                ctrl = pg.Master.FindControl(CtrlName);
            }
            if (ctrl == null)
            {
                ctrl = pg.FindControl(CtrlName);
            }
        }

        return ctrl;
    }

    public static void SetClass(Page pg, string CtrlName, String sClass)
    {
        Control ctrl = WebPage.FindCtrl(pg, CtrlName);
        if (ctrl != null)
        {
            Type t = ctrl.GetType();
            // The type is compared exactly, so only Panel and LinkButton instances themselves are
            // styled. Subclasses and other controls are left unchanged, and no error is raised.
            if (t == typeof(Panel))
            {
                ((Panel)ctrl).CssClass = sClass;
            }
            else if (t == typeof(LinkButton))
            {
                ((LinkButton)ctrl).CssClass = sClass;
            }
        }
    }

    //
    // pics etc
    //

    public static bool SetCusLogo(Image ImgCtrl, int nCusNo, bool bShowNoPhoto = false, string sToolTip = "")
    {
        // The path has no extension, so SetImage probes for one. Because the path contains logo,
        // SetImage applies pp-logo instead of the class passed here.
        return SetImage(ImgCtrl, String.Format("~/Images/Customer/{0}/logo", nCusNo), bShowNoPhoto, sToolTip, "img-thumbnail pp-photo");
    }

    public static bool SetBuyPhoto(Image ImgCtrl, int nCusNo, int nBuyNo, bool bShowNoPhoto, string sToolTip = "")
    {
        // Buyer photos sit in the customer's folder and are named by buyer number; customer 12
        // with buyer 3 gives ~/Images/Customer/12/3 before an extension is added.
        return SetImage(ImgCtrl, String.Format("~/Images/Customer/{0}/{1}", nCusNo, nBuyNo), bShowNoPhoto, sToolTip, "img-thumbnail pp-photo");
    }

    public static bool SetImage(Image ImgCtrl, string sRelPath, bool bShowNoPhoto, string sToolTip = "", string sClass = "img-thumbnail pp-photo")
    {
        if (ImgCtrl != null)
        {
            // A path with no dot is treated as extensionless and resolved through FindImgAddExt;
            // when no candidate file exists, the path becomes empty.
            if (!sRelPath.Contains("."))
            {
                sRelPath = FindImgAddExt(sRelPath);
            }

            bool bFound = Files.FileExists(sRelPath, true);
            if (!bFound)
            {
                // The placeholder is used only on request and only if its own file exists;
                // otherwise the control ends up hidden.
                if (bShowNoPhoto)
                {
                    sRelPath = "~/Images/Common/Icons/NoPhoto.gif";
                    bFound = Files.FileExists(sRelPath, true);
                }
            }

            if (bFound)
            {
                ImgCtrl.ImageUrl = sRelPath;
                ImgCtrl.ToolTip = sToolTip;
                ImgCtrl.Visible = true;
                // Any resolved path containing logo gets the pp-logo class in place of sClass.
                ImgCtrl.CssClass = sRelPath.Contains("logo") ? "pp-logo" : sClass;
                return true;
            }
            else
            {
                ImgCtrl.Visible = false;
            }
        }
        return false;
    }
    public static string FindImgAddExt(String sRelPath)
    {
        // Extensions are tried in the fixed order gif, png, jpg, so when several files share a
        // base name the gif wins; "" is returned when none of them exists.
        if (Files.FileExists(sRelPath + ".gif", true)) { return sRelPath + ".gif"; }
        if (Files.FileExists(sRelPath + ".png", true)) { return sRelPath + ".png"; }
        if (Files.FileExists(sRelPath + ".jpg", true)) { return sRelPath + ".jpg"; }
        return "";
    }

    //
    // panel and text fields
    //

    public enum DateRange
    {
        /// <summary>
        /// The values line up with the positions in GetDateList and the cases in GetDateFilter,
        /// where 0 means no date limit. GetDateFilter builds clauses only for 1 to 8, so 0 and 9
        /// produce an empty string there.
        /// </summary>
        DATE_ANY = 0,
        DATE_TODAY = 1,
        DATE_LAST30 = 2,
        DATE_LAST60 = 3,
        DATE_LAST90 = 4,
        DATE_LAST365 = 5,
        DATE_YEARLAST = 6,
        DATE_YEARPREV = 7,
        DATE_EARLIER = 8,
        DATE_YEARIN = 9
    };

    public static string FormatPanel(String sHead, String sBody, string sColor = "danger")
    {
        // Builds a Bootstrap-style panel, with the heading and body inserted as markup. sColor
        // picks the panel-{color} class, so the default gives panel-danger.
        return "<div class=\"panel panel-" + sColor + "\">\r\n                <div class=\"panel-heading\">" + sHead
            + "</div>\r\n                <div class=\"panel-body\">" + sBody + "</div>\r\n            </div>";
    }

    public static void SetAlert(Literal ctrl, string sMsg, string sColor = "danger")
    {
        // An empty message makes FormatAlert return "", and SetText then hides the literal, so
        // clearing an alert needs no separate call.
        SetText(ctrl, FormatAlert(sMsg, sColor));
    }

    public static string FormatAlert(string sMsg, string sColor = "danger")
    {
        if (String.IsNullOrEmpty(sMsg))
        {
            return "";
        }
        else
        {
            // The icon is chosen from the same color word; for example, success puts a
            // check-circle icon in front of the message.
            return String.Format("<div class='alert alert-{0}'>{1}{2}</div>", sColor, FontAwesome(sColor), sMsg);
        }
    }

    public static string FontAwesome(string sColor, string sText = "")
    {
        string sFA;
        // The checks run in order and use substring tests, so a value such as text-danger still
        // matches danger.
        if (sColor.Contains("danger"))
        {
            sFA = "arrow-circle-right";
        }
        else if (sColor.Contains("warning"))
        {
            sFA = "warning";
        }
        else if (sColor.Contains("info"))
        {
            sFA = "info-circle";
        }
        else if (sColor.Contains("success"))
        {
            sFA = "check-circle";
        }
        else if (sColor.Contains("checked") && !sColor.Contains("unchecked"))
        {
            sFA = "check-square-o";
        }
        else if (sColor.Contains("unchecked"))
        {
            sFA = "square-o";
        }
        else
        {
            // Any other value is used as the icon name itself; for example, star renders fa-star.
            sFA = sColor;
        }
        // The icon markup is always followed by a space and then sText, so an empty sText leaves a
        // trailing space.
        return String.Format("<i class=\"fa fa-{0}\"></i> {1}", sFA, sText);
    }

    public static void SetText(Page pg, string CtrlName, string sText)
    {
        // The found control is cast to Literal, so the name must refer to a Literal or to nothing.
        // A missing control gives null and SetText does nothing, while a control of another type
        // throws InvalidCastException.
        SetText((Literal)WebPage.FindCtrl(pg, CtrlName), sText);
    }

    public static void SetText(Literal ctrl, string sText)
    {
        if (ctrl != null)
        {
            ctrl.Text = sText;
            // Visibility follows the text: setting empty text hides the literal, and setting any
            // text shows it again.
            ctrl.Visible = String.IsNullOrEmpty(sText) ? false : true;
        }
    }

    public static string GetText(Page pg, String CtrlName, string DefText = "")
    {
        Literal ctrl = (Literal)WebPage.FindCtrl(pg, CtrlName);
        // DefText is returned only when the control is missing; an existing Literal with empty
        // text returns its empty text.
        if (ctrl == null) { return DefText; }
        return ctrl.Text;
    }

    public static void ShowCtrl(Page pg, String CtrlName, bool bVisible = true)
    {
        Control ctrl = WebPage.FindCtrl(pg, CtrlName);
        if (ctrl != null)
        {
            ctrl.Visible = bVisible;
        }
    }

    public static void SetHideBtn(LinkButton btn, bool bHide)
    {
        if (btn != null)
        {
            btn.Visible = !bHide;
        }
    }

    public static void SetCollapseBtn(LinkButton btn, bool bHide)
    {
        if (btn != null)
        {
            btn.Visible = !bHide;
        }
    }

    public static bool IsChecked(LinkButton chkbtn)
    {
        // The checked state is kept in CommandArgument, where "1" means checked and any other
        // value means unchecked.
        return chkbtn.CommandArgument == "1";
    }

    public static void ToggleChecked(LinkButton chkbtn, string sText = "")
    {
        SetChecked(chkbtn, !IsChecked(chkbtn), sText);
    }

    public static void SetChecked(LinkButton chkbtn, bool bCheck, string sText)
    {
        // Unchecked is stored as an empty string; IsChecked treats that the same as any value
        // other than "1".
        chkbtn.CommandArgument = bCheck ? "1" : "";
        // With an empty sText the button text is left as it is, so the icon keeps showing the old
        // state until RefreshCheck is called.
        if (sText != "")
        {
            RefreshCheck(chkbtn, sText);
        }
    }

    public static void RefreshCheck(LinkButton chkbtn, string sText)
    {
        // The icon reflects the stored CommandArgument, so "1" gives check-square-o, and the
        // caption follows after the icon.
        string s = FontAwesome(IsChecked(chkbtn) ? "checked" : "unchecked");
        chkbtn.Text = String.Format("{0} {1}", s, sText);
    }

    public static bool HasData(ref Label lbl, ref TextBox box, String sIfEmpty = "pp-bold pp-danger")
    {
        // method changes label class to draw attn, if empty.

        lbl.CssClass = "control-label ";
        // The label class is reset to "control-label " first, so repeated validation does not pile
        // up classes. A box holding only "?" counts as empty, just like a blank one.
        if (String.IsNullOrEmpty(box.Text) || (box.Text == "?"))
        {
            lbl.CssClass += sIfEmpty;
            return false;
        }
        else
        {
            return true;
        }
    }

    //
    // update cart
    //

    public static void RefreshCartMenu(Page pg)
    {
    }

    //
    // buttons
    //

    public static void AddAlert(LinkButton btn, string sMessage)
    {
        // The button is shown only when sMessage is non-empty; the message is placed as given
        // inside a single-quoted JavaScript string.
        btn.Attributes.Add("onclick", "return alert('" + sMessage + "');");
        btn.Visible = (sMessage != "");
    }

    public static void AddConfirm(LinkButton btn, string sMessage)
    {
        // Returning confirm's result lets the browser cancel the click, and with it the postback,
        // when the user chooses Cancel.
        btn.Attributes.Add("onclick", "return confirm('" + sMessage + "');");
    }

    public static void AddOnMouse(Button btn, string sOver, string sOut)
    {
        // Both handlers replace the whole className, so any other classes on the button are
        // dropped while hovering and after the pointer leaves.
        btn.Attributes.Add("onmouseover", "this.className='" + sOver + "'");
        btn.Attributes.Add("onmouseout", "this.className='" + sOut + "'");
    }

    //
    // trees -----------------------------------
    //
    public static string GetNodeURL(string sNode)
    {
        return TreeIconPath(sNode);
    }

    public static string GetNodeURL()
    {
        return TreeIconPath("NodeSelect");
    }

    public static string GetBookURL()
    {
        return TreeIconPath("BookSelect");
    }

    public static string GetFolderURL()
    {
        return TreeIconPath("FolderSelect");
    }

    private static string TreeIconPath(string sImg)
    {
        // Paths are relative, with no ~/ prefix. Selectable icons follow the naming pattern
        // XSelect.gif, with XSelected.gif for the selected state, and AddChildren and
        // SetSelectedImage rely on that pattern.
        return "Images/Common/Icons/" + sImg + ".gif";
    }

    public static TreeNode AddNodes(TreeView tree, string sParent, string sChildren,
            int nID = 0, int nSelectID = 0, bool bCollapse = true, string sSelectImg = "NodeSelect")
    {
        // Child IDs start after nID, so callers can number separate groups without clashes by
        // passing in the last ID they used.
        TreeNode node0 = AddParent(tree, sParent);
        AddChildren(node0, sChildren, nID, nSelectID, sSelectImg);
        if (bCollapse)
        {
            // Collapsing after the children are added overrides the expanded state that AddParent
            // sets.
            node0.CollapseAll();
        }
        return node0;
    }

    public static TreeNode AddParent(TreeView tree, string sText, string sValue = "")
    {
        TreeNode node0 = CreateNode(sText, sValue, "", "");
        // Clicking a parent expands it instead of selecting it, so choosing a group does not post
        // a selection.
        node0.SelectAction = TreeNodeSelectAction.Expand;
        node0.Expanded = true;
        tree.Nodes.Add(node0);
        return node0;
    }

    public static TreeNode AddChildren(TreeNode parent, string sChildren, int nID, int nSelectID = 0, string sSelectImg = "NodeSelect")
    {
        // An empty sSelectImg gives the children no icon at all.
        string sURL = ((sSelectImg == "") ? "" : TreeIconPath(sSelectImg));

        // Each non-empty entry gets the next ID, while empty entries become blank spacer nodes
        // with no value and use no ID. With nID 10, children "A,,B" and nSelectID 12: A gets 11, a
        // spacer follows, and B gets 12, is selected and shows the Selected.gif form of its icon.
        string[] sa = Functions.Split(sChildren, ",", false);
        TreeNode child = null;
        foreach (String s in sa)
        {
            if (s == "")
            {
                child = AddNode(parent, " ", "");
            }
            else
            {
                child = AddNode(parent, s, ++nID, sURL);
                if (nID == nSelectID)
                {
                    child.Selected = true;
                    child.ImageUrl = sURL.Replace("Select.", "Selected.");
                }
            }
        }
        // Returns the last child created, which is null when the list produced no entries.
        return child;
    }

    public static TreeNode AddNode(TreeNode parent, string sText, int nValue, string sImgUrl = "", string sTip = "")
    {
        return AddNode(parent, sText, nValue.ToString(), sImgUrl, sTip);
    }

    public static TreeNode AddNode(TreeNode parent, string sText, string sValue, string sImgUrl = "", string sTip = "")
    {
        TreeNode child = CreateNode(sText, sValue, sImgUrl, sTip);
        parent.ChildNodes.Add(child);
        return child;
    }

    public static TreeNode CreateNode(String sText, String sValue, string sImgUrl = "", string sTip = "")
    {
        TreeNode node = new TreeNode();
        node.Text = sText;
        node.Value = sValue;
        node.ToolTip = sTip;
        node.ImageUrl = sImgUrl;
        // Nodes are fully built up front; none are filled in later by a populate-on-demand
        // callback.
        node.PopulateOnDemand = false;
        return node;
    }

    public static void AddNodeTo(TreeView tree, TreeNode node)
    {
        if (node != null)
        {
            // The node is expanded before it is added, so the inserted branch shows open; a null
            // node is ignored.
            node.Expanded = true;
            tree.Nodes.Add(node);
        }
    }

    public static void SetChildNodeImages(TreeView tree)
    {
        // these are the Artisteer menu icons, which vary on node depth...
        foreach (TreeNode node0 in tree.Nodes)
        {
            // Only two levels below the roots are visited. A child that has its own children gets
            // those grandchildren updated, and a leaf child is updated itself; the roots and any
            // deeper nodes are not touched.
            if (node0.ChildNodes.Count > 0)
            {
                foreach (TreeNode node1 in node0.ChildNodes)
                {
                    if (node1.ChildNodes.Count > 0)
                    {
                        foreach (TreeNode node2 in node1.ChildNodes)
                        {
                            SetSelectedImage(node2, tree.SelectedNode == node2);
                        }
                    }
                    else
                    {
                        SetSelectedImage(node1, tree.SelectedNode == node1);
                    }
                }
            }
        }
    }

    public static void SetSelectedImage(TreeNode child, bool bSelected)
    {
        // Toggles the image between the Select. and Selected. file names to match bSelected; an
        // image that matches neither pattern is left alone.
        if (child.ImageUrl.Contains("Selected."))
        {
            if (!bSelected)
            {
                child.ImageUrl = child.ImageUrl.Replace("Selected.", "Select.");
            }
        }
        else if (child.ImageUrl.Contains("Select."))
        {
            if (bSelected)
            {
                child.ImageUrl = child.ImageUrl.Replace("Select.", "Selected.");
            }
        }
    }

    public static int GetSelectedNodeID(TreeView tree)
    {
        // Only a selected leaf yields an ID. When nothing is selected, or when a parent is
        // selected, the result is 0.
        if ((tree.SelectedNode != null) && (tree.SelectedNode.ChildNodes.Count == 0))
        {
            return Functions.ToInt(tree.SelectedNode.Value);
        }
        return 0;
    }

    public static void FillJobTypes(ListControl listBox, int nSelect)
    {
        // nSelect picks an entry by its position in this fixed list.
        String sNames = "Orders,Quotes,Templates,History Jobs";
        FillListCtrl(listBox, sNames, nSelect, "", "");
    }

    public static void FillJobStatus(ListControl listBox, int nJobType)
    {
        // The list is cleared first, so an unknown job type leaves it empty.
        listBox.Items.Clear();
        switch (nJobType)
        {
            default:
                return;
            case Constants.ORDER:
                FillListCtrl(listBox, "Any Status,In Progress,On Hold,Ready to Ship,Shipped");
                break;
            case Constants.QUOTE:
                // Quotes start on Active, templates on Web and history on Last 360 days, while
                // orders start on Any Status.
                FillListCtrl(listBox, "Any Status,Active,Won,Lost", 1);
                break;
            case Constants.TEMPLATE:
                FillListCtrl(listBox, "Any Status,Offset,Digital,Web", 3);
                listBox.SelectedIndex = 3;
                break;
            case Constants.HISTORY:
                FillListCtrl(listBox, "All,Last 30 days,Last 90 days,Last 360 days", 3);
                break;
        }
    }

    public static int SelectValue(ListControl listBox, string sSelect)
    {
        try
        {
            // Setting SelectedValue to a value that no item has throws; the exception is caught
            // and reported as -1.
            listBox.SelectedValue = sSelect;
            return listBox.SelectedIndex;
        }
        catch
        {
            listBox.SelectedValue = null;
            return -1;
        }
    }

    public static void FillResizeList(ListControl listBox, int nSelect = 0)
    {
        string sSizeNames = "Size Auto,Size 50%,Size 100%,Size 150%,Size 200%";
        FillListCtrl(listBox, sSizeNames, nSelect);
    }

    public static void FillListCtrl(ListControl listBox, String sElemNames, int nSelect = 0, string s1 = "", String s2 = "")
    {
        String[] elems;
        String sElem;

        elems = Functions.Split(sElemNames, ",", false);
        foreach (String e in elems)
        {
            sElem = s1 + e + s2;
            listBox.Items.Add(sElem);
        }
        // Items are appended without clearing, so nSelect also counts any items that were already
        // present, and it must fall within the final list.
        listBox.SelectedIndex = nSelect;
    }
    public static void FillWithFileNames(ListControl listBox, string[] sList, int nSelect = 0)
    {
        foreach (string s in sList)
        {
            // The text and value of each item are the file name without its directory.
            listBox.Items.Add(Path.GetFileName(s));
        }
        listBox.SelectedIndex = nSelect;
    }

    public static int FillFromSQL(ListControl listBox, string sSQL, int nSelectedID = 0,
            string sCountElem0 = "", bool bCount = true)
    {
        // standard: fill listbox with results of a sql select (expects 1 text and 1 id col)

        DataSet ds = DataBase.RunSQL(sSQL);
        // A query that returns no table counts as zero rows.
        int rc = (ds.Tables.Count > 0) ? ds.Tables[0].Rows.Count : 0;
        String sElem0;

        listBox.Items.Clear();
        // The optional lead item has an empty value. With counting on, a label of Items and 3 rows
        // reads "- 3 Items found -".
        if (sCountElem0 != "")
        {
            if (bCount)
            {
                sCountElem0 = String.Format("- {0} {1} found -", rc, sCountElem0);
            }
            ListItem it0 = new ListItem(sCountElem0, "");
            listBox.Items.Add(it0);
            listBox.SelectedIndex = 0;
        }

        if (rc > 0)
        {
            DataTable table = ds.Tables[0];
            string sSelectedID = nSelectedID.ToString();
            int nLast = table.Columns.Count - 1;
            foreach (DataRow row in table.Rows)
            {
                sElem0 = "";
                String sID = "";
                foreach (DataColumn col in table.Columns)
                {
                    // Each column's text is read in turn, so after the inner loop sID holds the
                    // last column, which serves as the item value.
                    sID = row[col].ToString(); // last one is ID, 'SubCatID'
                    if (col.Ordinal < nLast)
                    {
                        // All columns except the last are joined as the item text, each followed
                        // by a space, so a row (Paper, A4, 12) becomes the text "Paper A4 " with
                        // the value "12".
                        sElem0 = sElem0 + sID + " "; // first elements are text
                    }
                    else
                    {
                        ListItem item = new ListItem(sElem0, sID);
                        listBox.Items.Add(item);
                    }
                }
                // The row whose ID equals nSelectedID is selected, and so is the only row of a
                // one-row result. A later matching row would override an earlier one, and if
                // nothing matches, the selection stays as it was, such as on the lead item.
                if ((sSelectedID == sID) || (table.Rows.Count == 1))
                {
                    listBox.SelectedIndex = listBox.Items.Count - 1;
                }
            }
            nSelectedID = Functions.ToInt(listBox.SelectedValue);
        }

        // Returns the query's row count rather than the number of list items, so the lead item is
        // not counted.
        return rc;
    }

    public static ListItem AddListItem(ListControl listBox, string sText, string sValue)
    {
        ListItem item = new ListItem(sText, sValue);
        listBox.Items.Add(item);
        return item;
    }

    //
    // filters

    public static string GetJobFilter(int nJobType, int nRepNo, int nCusNo, int nBuyNo, int nStatus = -1, String sMore = "")
    {
        string sFilter;

        // Web orders (type 4) with status 1 match statuses up to 1, not status 1 alone.
        if ((nJobType == Constants.WEBORDER) && (nStatus == 1))
        {
            sFilter = String.Format("(Jobs.JobType={0} and Jobs.Status <= {1})", nJobType, nStatus);
        }
        else if (nStatus > -1)
        {
            // Any other explicit status is matched exactly.
            sFilter = String.Format("(Jobs.JobType={0} and Jobs.Status = {1})", nJobType, nStatus);
        }
        else if (nJobType <= 1)
        {
            // With no status and a job type of 0 or 1, web jobs of the matching type (WEBORDER
            // plus nJobType) are included while their status is below 4. The whole test is
            // parenthesised, so later " and " terms apply to both halves of the or.
            sFilter = String.Format("(Jobs.JobType={0} or (Jobs.JobType={1} and Jobs.Status<4))", nJobType, Constants.WEBORDER + nJobType);
        }
        else
        {
            sFilter = String.Format("Jobs.JobType={0}", nJobType);
        }

        // sales rep -------------

        if (nJobType == Constants.QUOTE)
        {
            // For quotes, these WebUser.IsOK checks each narrow the list independently: one to
            // quotes entered in the last 60 days, the other to status 0.
            if (WebUser.IsOK(65536))
            {
                AddToFilter(ref sFilter, "(Jobs.DateIn>=Date()-60)");
            }
            if (WebUser.IsOK(131072))
            {
                AddToFilter(ref sFilter, "(Jobs.Status=0)");
            }
        }
        else if (nJobType == Constants.HISTORY)
        {
            // History is limited to jobs shipped within the last two years when this check passes.
            if (WebUser.IsOK(16777216))
            {
                AddToFilter(ref sFilter, "(Jobs.DateShipped>=Date()-365*2)");
            }
        }

        // Caller text is appended as given, as one more condition; an empty string adds nothing.
        AddToFilter(ref sFilter, sMore);

        if (nCusNo > 0)
        {
            AddToFilter(ref sFilter, String.Format("Jobs.CusNo = {0}", nCusNo));
        }

        if (nBuyNo > 0)
        {
            AddToFilter(ref sFilter, String.Format("Jobs.BuyerNo = {0}", nBuyNo));
        }


        // Rep numbers above 200 filter on Jobs.SRepNo and numbers from 101 to 200 filter on
        // Jobs.CSRNo, while 100 or less adds no rep condition. For example, 150 adds
        // Jobs.CSRNo=150.
        if (nRepNo > 200)
        {
            AddToFilter(ref sFilter, String.Format("Jobs.SRepNo={0}", nRepNo));
        }
        else if (nRepNo > 100)
        {
            AddToFilter(ref sFilter, String.Format("Jobs.CSRNo={0}", nRepNo));
        }

        return sFilter;
    }

    //
    // filters - find orders

    public static void FillFindList(ListControl listBox, int nJobType)
    {
        // Templates get three search fields, defaulting to Catalog Title. Other types get six
        // fields, defaulting to the title, and the date labels switch to Shipped for history.
        if (nJobType == Constants.TEMPLATE)
        {
            FillListCtrl(listBox, "Template No,Catalog Title,Description", 2);
        }
        else
        {
            string sName = DataBase.JobTypeName(nJobType);
            string sColDate = (nJobType == Constants.HISTORY) ? "Shipped" : "Ordered";

            // The entry order must match the case numbers in GetFindFilter: 0 number, 1 title, 2
            // item description, 3 PO, 4 days ago, 5 year. The three template labels map onto cases
            // 0 to 2.
            string sList = String.Format("{0} No,{0} Title,Item Description,PO No,{1} days ago,{1} in Year", sName, sColDate);
            FillListCtrl(listBox, sList, 1);
        }
    }

    public static string GetFindFilter(int nFindNdx, string sFindText, int nJobType, ref string sError)
    {
        // Any input that no case accepts falls through to set sError and return "". That includes
        // empty text, an unknown index and an out-of-range number.
        if (sFindText != "")
        {
            switch (nFindNdx)
            {
                case 0:
                    int nNumber = Functions.ToInt(sFindText);
                    // Zero or non-numeric text is rejected at this point.
                    if (nNumber > 0)
                    {
                        return String.Format("Jobs.JobNo = {0}", nNumber);
                    }
                    break;
                case 1:
                    // Text searches are substring matches, with single quotes doubled by SqlText
                    // before the text is inserted.
                    return String.Format("Jobs.Title like '%{0}%'", SqlText(sFindText));
                case 2:
                    return String.Format("Items.Description like '%{0}%'", SqlText(sFindText));
                case 3:
                    return String.Format("Jobs.PO like '%{0}%'", SqlText(sFindText));
                case 4:
                    int nDays = Functions.ToInt(sFindText);
                    // Accepts 0 to 9998 days; for 30 on a history search the result is
                    // Jobs.DateShipped>=Date()-30.
                    if (nDays >= 0 && nDays < 9999)
                    {
                        return String.Format("Jobs.{0}>=Date()-{1}", GetDateField(nJobType), nDays);
                    }
                    break;
                case 5:
                    int nYear = Functions.ToInt(sFindText);
                    // Years from 1988 to 9998 are accepted, and GetYearFilter expands each into a
                    // between clause covering that whole year.
                    if (nYear > 1987 && nYear < 9999)
                    {
                        return String.Format("Jobs.{0} {1}", GetDateField(nJobType), GetYearFilter(nYear));
                    }
                    break;
            }
        }
        sError = "Invalid: " + sFindText;
        return "";
    }

    private static string SqlText(string sText)
    {
        // Doubling single quotes keeps a value such as O'Neil inside its SQL string literal, as
        // O''Neil.
        return (sText == null) ? "" : sText.Replace("'", "''");
    }

    public static string GetDateField(int nJobType)
    {
        // History jobs are dated by ship date, and all other types by entry date.
        return (nJobType == Constants.HISTORY) ? "DateShipped" : "DateIn";
    }

    public static string GetDateList()
    {
        // The leading empty entry is index 0, meaning no date limit; the positions match DateRange
        // and GetDateFilter.
        return ",Today,Last 30 days,Last 31-60 days,Last 61-90 days,Last 365 days,Last Year,Previous Year,Earlier,Year";
    }

    public static string GetDateFilter(int nDateNdx, string sDateField = "Jobs.DateIn")
    {
        int nYear = DateTime.Now.Year;

        // Case 1 compares against today's date in the culture's short date format, and cases 2 to
        // 5 count back from the database's Date(). Cases 6 and 7 cover the whole calendar years
        // one and two before the current year, and case 8 takes everything before the first of
        // January two years back. Any other index, including 0 and 9, gives no filter.
        switch (nDateNdx)
        {
            case 1:
                return String.Format("{0}=#{1}#", sDateField, DateTime.Now.ToShortDateString());
            case 2:
                return String.Format("{0}>=Date()-30", sDateField);
            case 3:
                return String.Format("{0} between Date()-31 and Date()-60", sDateField);
            case 4:
                return String.Format("{0} between Date()-61 and Date()-90", sDateField);
            case 5:
                return String.Format("{0}>=Date()-365", sDateField);
            case 6:
                return String.Format("{0}{1}", sDateField, GetYearFilter(nYear - 1));
            case 7:
                return String.Format("{0}{1}", sDateField, GetYearFilter(nYear - 2));
            case 8:
                return String.Format("{0}< #1/1/{1}#", sDateField, nYear - 2);
            default:
                return "";
        }
    }

    public static string GetYearFilter(int nYear)
    {
        DateTime d1 = new DateTime(nYear, 1, 1);
        DateTime d2 = new DateTime(nYear, 12, 31);
        // The leading space lets callers append the result straight after a field name; the dates
        // use the current culture's short date format inside # delimiters.
        return String.Format(" between #{0}# and #{1}#", d1.ToShortDateString(), d2.ToShortDateString());
    }

    public static void FillFindCusBy(ListControl listBox, int nSelect)
    {
        string sNames = "Customer#,Name,Address,City,State,Zip,Web Customers,---,First Name,Last Name,Email,Phone,Cell,Web Buyers";
        string[] names = Functions.Split(sNames, ",", false);

        // Labels and parameters are paired by position, so both lists must keep the same order and
        // length. The --- divider pairs with the empty parameter, which GetFindCusFilter rejects.
        string[] param = Functions.Split(FindCusParams, ",", false);

        for (int ndx = 0; ndx < names.Length; ndx++)
        {
            ListItem item = new ListItem();
            item.Text = names[ndx];
            item.Value = param[ndx];
            listBox.Items.Add(item);
        }
        // An nSelect past the end of the list leaves the default selection in place.
        if (nSelect < names.Length)
        {
            listBox.SelectedIndex = nSelect;
        }
    }

    private const string FindCusParams = "Customers.CusNo,Customers.Name,Customers.Address,Customers.City,Customers.State,Customers.Zip,WebCustomers,,Contacts.First,Contacts.Last,Contacts.Email,Contacts.Phone,Contacts.Cell,WebBuyers";

    private static bool IsFindCusField(string sField)
    {
        // Only field names listed in FindCusParams are accepted for the column part of the SQL
        // text; anything else yields no filter.
        return !String.IsNullOrEmpty(sField) && Array.IndexOf(Functions.Split(FindCusParams, ",", false), sField) >= 0;
    }

    public static string GetFindCusFilter(string sField, string sValue, ref string sFilter)
    {
        sFilter = "";

        // Returns an error message, or "" on success, while the clause itself is passed out
        // through sFilter.
        switch (sField)
        {
            case "":
                break;
            case "WebCustomers":
                // The two web choices ignore sValue and filter only on customer status and web
                // access; the buyer form also requires a contact web option and a contact type
                // below 2.
                sFilter = "CusStatus < 2 and WebAccess > 0";
                break;
            case "WebBuyers":
                sFilter = "Customers.CusStatus < 2 and Customers.WebAccess > 0 and Contacts.WebOption > 0 and Contacts.Type < 2";
                break;
            case "Customers.CusNo":
                // The customer number must parse to a positive int; anything else returns a prompt
                // at once and leaves sFilter empty.
                int nCusNo = Functions.ToInt(sValue);
                if (nCusNo > 0)
                {
                    sFilter = String.Format("{0}={1}", sField, nCusNo);
                }
                else
                {
                    return "Please enter a number.";
                }
                break;
            default:
                // Other fields need a value and must be one of the listed columns. A match becomes
                // a substring search that is also restricted to CusStatus below 2.
                if (sValue != "" && IsFindCusField(sField))
                {
                    sFilter = String.Format("CusStatus < 2 and {0} like '%{1}%'", sField, SqlText(sValue));
                }
                break;
        }

        // An empty sFilter at this point becomes the generic prompt. That happens for a blank
        // field, the divider, an empty value or an unlisted field.
        return (sFilter == "") ? "Please enter a value." : "";
    }

    public static void AddToFilter(ref string sFilter, string sAdd)
    {
        // Empty additions are skipped, so "A" plus "" stays "A", while "A" plus "B" becomes "A and
        // B"; the first addition to an empty filter gets no leading and.
        if (sAdd != "")
        {
            if (sFilter != "")
            {
                sFilter = sFilter + " and ";
            }
            sFilter = sFilter + sAdd;
        }
    }

    //
    // grids -----------------------------------
    //

    public static int ShowingPage(GridView grid, LinkButton btnFound)
    {
        int nRows = 0;
        int nPages;

        // DataSource must be a DataTable. With no data source the button text is left unchanged
        // and 0 is returned.
        if (grid.DataSource != null)
        {
            nRows = (((DataTable)grid.DataSource).Rows.Count);
            btnFound.Text = String.Format("Found: {0}", nRows);

            if (grid.PageSize > 0 && nRows > 0 && nRows > grid.PageSize)
            {
                // This is ceiling division: 45 rows at 20 per page gives 1 + 44 / 20 = 3 pages.
                // The page text appears only when the rows exceed one page.
                nPages = 1 + (nRows - 1) / grid.PageSize;
                btnFound.Text += String.Format(". Page: {0} of {1}", grid.PageIndex + 1, nPages);
            }
            btnFound.Text += ". Info...";
        }
        return nRows;
    }

    public static void RefreshDetail(DetailsView view, string sSQL)
    {
        // Rebinds the view to a fresh query result on each call.
        view.DataSource = DataBase.GetDataTable(sSQL);
        view.DataBind();
    }

    public static int GetSelectedID(GridView grid)
    {
        return Functions.ToInt(GetSelectedData(grid));
    }

    public static string GetSelectedData(GridView grid)
    {
        if (grid == null || grid.SelectedDataKey == null)
        {
            return "";
        }
        // The selected row's key value is returned as text, and GetSelectedID converts it to an
        // int.
        return grid.SelectedDataKey.Value.ToString();
    }

    public static int GetRowIndex(GridView grid, string sFindValue, int nDataKeyNdx=0)
    {
        string sValue;
        DataKey dk;
        GridViewRow row;

        if (grid.Rows.Count > 0)
        {
            for (int ndx = 0; ndx < grid.Rows.Count; ndx++)
            {
                row = grid.Rows[ndx];
                // Keys are compared as text at position nDataKeyNdx. Rows whose key has fewer
                // values are skipped, and -1 means no row matched.
                dk = grid.DataKeys[row.RowIndex];
                if (nDataKeyNdx < dk.Values.Count)
                {
                    sValue = dk.Values[nDataKeyNdx].ToString();
                    if (sValue == sFindValue)
                    {
                        return row.RowIndex;
                    }
                }
            }
        }
        return -1;
    }

    public static int GetColumnIndex(GridView grid, string sColumnName)
    {
        // Matches the header text exactly and needs a bound grid with a header row; -1 means no
        // column has that header.
        foreach (DataControlFieldHeaderCell hcell in grid.HeaderRow.Cells)
        {
            DataControlField field = hcell.ContainingField;
            if (field.HeaderText == sColumnName)
            {
                return grid.HeaderRow.Cells.GetCellIndex(hcell);
            }
        }
        return -1;
    }

    public static void FormatCells(GridView grid, string sDataKey)
    {
        // Nothing is formatted when the grid has no rows.
        if (grid.Rows.Count < 1)
        {
            return;
        }

        DataControlField hfield;
        string sName;
        int nCol;
        foreach (DataControlFieldHeaderCell hcell in grid.HeaderRow.Cells)
        {
            hfield = hcell.ContainingField;
            sName = hfield.HeaderText;
            nCol = grid.HeaderRow.Cells.GetCellIndex(hcell);

            // The header text acts as a formatting code, tested in this order with substring
            // matches, so an earlier test wins. The data key column, or any name containing HIDE,
            // is hidden; Name_w_N shows Name at width N, as with Title_w_200; names containing No
            // or # are right-aligned at width 70.
            if (sName != "")
            {
                if (sName == sDataKey || sName.Contains("HIDE"))
                {
                    HideColumn(grid, sName);
                }
                else if (sName.Contains("_w_"))
                {
                    string[] parts = Functions.Split(sName, "_w_", false);
                    // The header is renamed to the part before _w_, and the part after it becomes
                    // the pixel width.
                    hcell.Text = sName = parts[0];
                    hcell.Width = Functions.ToInt(parts[1]);
                }
                else if (sName.Contains("No") || sName.Contains("#"))
                {
                    AlignColR(grid, sName);
                    hcell.Width = 70;
                }
                else
                {
                    if (sName.Contains("Date"))
                    {
                        AlignCol(grid, sName, HorizontalAlign.Center);
                        hcell.Width = 90;
                        foreach (TableRow row in grid.Rows)
                        {
                            // Removes the midnight time that date-only values carry, so a cell
                            // ending in 12:00:00 AM shows only the date.
                            row.Cells[nCol].Text = row.Cells[nCol].Text.Replace(" 12:00:00 AM", "");
                        }
                    }
                    else if (sName.Contains("$") || sName.Contains("Price"))
                    {
                        hcell.Width = 80;
                        foreach (TableRow row in grid.Rows)
                        {
                            row.Cells[nCol].HorizontalAlign = HorizontalAlign.Right;
                            // Each cell is reformatted through Functions.FormatCur as currency,
                            // with two decimals and thousands separators.
                            row.Cells[nCol].Text = Functions.FormatCur(row.Cells[nCol].Text, "", "{0:$#,##0.00}");
                        }
                    }
                    else if (sName.Contains("Quantity"))
                    {
                        hcell.Width = 70;
                        foreach (TableRow row in grid.Rows)
                        {
                            row.Cells[nCol].CssClass = "right";
                            // Quantities are parsed as ints and shown with group separators and no
                            // decimals; for example, 12500 shows as 12,500 under an English
                            // culture.
                            int nQty = Functions.ToInt(row.Cells[nCol].Text);
                            row.Cells[nCol].Text = String.Format("{0:N0}", nQty);
                        }
                    }
                }
            }
        }
    }

    public static string GetColWidth(DataColumn col)
    {
        // Maps the column's .NET type to a suggested width as text; any type not listed gives ""
        // for no width.
        string sType = col.DataType.ToString();
        switch (sType)
        {
            case "System.Byte":
            case "System.Int32":
                return "70";
            case "System.Single":
            case "System.Double":
                return "60";
            case "System.Decimal":
                return "80";
            case "System.DateTime":
                return "90";
            case "System.Int16":
            case "System.Boolean":
                return "70";
            default:
                return "";
        }
    }

    public static void HideColumn(GridView grid, string sColName)
    {
        HideColumn(grid, GetColumnIndex(grid, sColName));
    }

    public static void HideColumn(GridView grid, int nCol)
    {
        // GetColumnIndex returns -1 when no such column exists, and in that case nothing is
        // hidden.
        if (nCol > -1)
        {
            grid.HeaderRow.Cells[nCol].Visible = false;
            foreach (TableRow row in grid.Rows)
            {
                row.Cells[nCol].Visible = false;
            }
        }
    }

    public static void AlignColR(GridView grid, string sColName)
    {
        AlignCol(grid, sColName, HorizontalAlign.Right);
    }

    public static void AlignCol(GridView grid, string sColName, HorizontalAlign nAlign = HorizontalAlign.Right)
    {
        AlignCol(grid, GetColumnIndex(grid, sColName), nAlign);
    }

    public static void AlignColR(GridView grid, int nCol)
    {
        AlignCol(grid, nCol, HorizontalAlign.Right);
    }

    public static void AlignCol(GridView grid, int nCol, HorizontalAlign nAlign = HorizontalAlign.Right)
    {
        if (nCol > -1)
        {
            TableCell cell;
            foreach (TableRow row in grid.Rows)
            {
                cell = row.Cells[nCol];
                cell.HorizontalAlign = nAlign;
            }
        }
    }

    // Note: <%# "'" + Eval("JobNo") + "'" %>
    // gets you a row id, passed as 'JobNo' as a javascript quoted string...

    public static void SetRowAttributes(GridViewRowEventArgs e, int nSelectedIndex, string sCtrlID = "SelectMe")
    {
        // pass to RowDataBound...

        if (e.Row.RowType == DataControlRowType.DataRow && sCtrlID != "")
        {
            // Only data rows that contain a control with the ID sCtrlID are changed.
            Control ctrl = e.Row.FindControl(sCtrlID);
            if (ctrl != null)
            {
                string sRow = e.Row.RowIndex.ToString();
                string sCtrlName = ctrl.GetType().Name;
                switch (sCtrlName)
                {
                    // The row index becomes the command argument, so a RowCommand handler can tell
                    // which row was clicked. The control type is matched by its exact class name.
                    case "Button": ((Button)ctrl).CommandArgument = sRow; break;
                    case "LinkButton": ((LinkButton)ctrl).CommandArgument = sRow; break;
                    case "ImageButton": ((ImageButton)ctrl).CommandArgument = sRow; break;
                }

                // Column 0 is skipped; every other cell gets a pointer cursor appended to its
                // existing style.
                for (int nCol = 1; nCol < e.Row.Cells.Count; nCol++)
                {
                    var attrs = e.Row.Cells[nCol].Attributes;
                    attrs["style"] = attrs["style"] + " cursor:pointer; cursor:hand;";
                }
            }
        }
    }

    public static void RespondAsXML(Page pg, DataTable table)
    {
        pg.Response.ContentType = "text/xml";
        // The XML covers the table's whole DataSet, so the table must belong to one. Response.End
        // then stops the page, so nothing else is written after the XML.
        pg.Response.Write("<?xml version=\"1.0\" encoding=\"utf-8\"?>" + table.DataSet.GetXml());
        pg.Response.End();
    }

    public static void RespondAsHTML(Page pg, DataTable table)
    {
        // Writes the table as HTML produced by Functions.ToHtmlTable and then ends the response,
        // so no further page output follows.
        pg.Response.Write(Functions.ToHtmlTable(table));
        pg.Response.End();
    }
}
