/*
 * Code-behind for an ASP.NET page that adds no server-side logic of its own.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;



public partial class ErrorPages_404 : System.Web.UI.Page {
    

   
    /// <summary>
    /// Runs on each request to this page but does nothing.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e) {
    }
}
