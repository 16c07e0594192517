using System;
using System.Collections;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;


public partial class Oops : System.Web.UI.Page {
    protected void Page_Load(object sender, EventArgs e) {
        Exception ex = Server.GetLastError() ?? new HttpException("defaultRedirect");

        /*  When we create an Exception object, 
         *  we can fill it with a lot of different information to give us better clues about where it came from.
         *  We can use the exception StackTrace property to show a trail of how our 
         *  program worked through code pages and different exceptions to reach this point.
         *  When we use the output from the Exception object, we normally include it in our <asp:Label> or LIteral control.
         *  (However, you can always output it directly to the browser with a Response.Write(...) statement.)
         */

        string exception = "";

        if (ex.InnerException != null) {
            exception = "Inner Exception Type: ";
            exception += ex.InnerException.GetType().ToString() + "<br/>";
            exception += "Inner Exception: <br/>";
            exception += ex.InnerException.Message + "<br/>";
            exception += "Inner Source: <br/>";
            exception += ex.InnerException.Source + "<br/>";
            if (ex.InnerException.StackTrace != null) {
                exception += "Inner Stack Trace: <br/>";
                exception += ex.InnerException.StackTrace + "<br/>";
            }
        }

        /* We create an Exception object above. Then we have an if blcok which checks to see if it has an 
         * inner exception. Some useful exceptions tell you what went wrong, and where the error
         * ultimately occurred.
         */

        exception += "Exception Type: <br/>";
        // The full type name, for example System.Web.HttpException, is shown rather than only the
        // message.
        exception += ex.GetType().ToString() + "<br/>";
        exception += "Exception: " + ex.Message + "<br/>";
        // The referring address comes from the request and is HTML-encoded because the text is
        // shown as markup. With no Referer header, UrlReferrer is null and the line shows nothing
        // after the label.
        exception = exception + "Source: " + HttpUtility.HtmlEncode(Request.UrlReferrer) + "<br/>";
        exception += "Stack Trace: <br/>";
        if (ex.StackTrace != null) {
            exception += ex.StackTrace + "<br/>";
        }


        // A Label writes its Text out as HTML, so the <br/> tags above become line breaks, one
        // item per line.
        ErrorInfo.Text = exception;

    }
}
