/*
 * Fakes the web server for page tests: TestSite is an HttpWorkerRequest that answers ASP.NET's
 * questions about the request from its own fields and collects the response bytes in Output. The
 * constructor copies web.config, builds the SQLite database from the schema script and points the
 * AppDomain at a new temp folder. NextRequest then installs an HttpContext carrying one session
 * that is kept across requests. Run hands that context to a page and returns what the page wrote,
 * and Sql and Rows reach the database through the DataBase class.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.SessionState;
using Mono.Data.Sqlite;

// A TestSite sets the AppDomain's site folder and data directory: tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A request inside a fresh copy of the site's folders: web.config, App_Data with a database built
/// from the schema, and HttpContext.Current with a session, so the code runs as a page runs it.
/// </summary>
public class TestSite : HttpWorkerRequest
{
    /// <summary>
    /// Found once by walking up from the test binaries' folder to the folder that holds
    /// PlanWeb.csproj, and the site's web.config and schema are read from there.
    /// </summary>
    public static string RepoDir = FindRepo(AppDomain.CurrentDomain.BaseDirectory);
    public string Dir;
    /// <summary>
    /// A non-null body switches Verb to POST in the constructor, and ContentType is only sent when
    /// Body is non-empty.
    /// </summary>
    public string Verb = "GET", Page, Query, Body = "", ContentType = "text/xml";
    public StringBuilder Output = new StringBuilder();
    public int Status = 200;
    /// <summary>
    /// Created once in the constructor and reused by NextRequest, so session values survive across
    /// the requests of one TestSite.
    /// </summary>
    HttpSessionStateContainer Session;

    public TestSite(string sPage = "Default.aspx", string sQuery = "", string sBody = null)
    {
        Page = sPage;
        Query = sQuery;
        if (sBody != null) { Verb = "POST"; Body = sBody; }
        // A new GUID folder per site keeps tests from seeing each other's files. The trailing
        // slash lets later code append by plain concatenation, as in Dir + "App_Data".
        Dir = Path.Combine(Path.GetTempPath(), "planweb-test-" + Guid.NewGuid().ToString("N")) + "/";
        foreach (string sDir in new[] { "App_Data", "JobRequests", "JobDocuments", "Mail" })
            Directory.CreateDirectory(Dir + sDir);
        File.Copy(Path.Combine(RepoDir, "site/web.config"), Dir + "web.config");
        using (SqliteConnection conn = new SqliteConnection("Data Source=" + Dir + "App_Data/PPlanData.db"))
        {
            conn.Open();
            // The whole schema script runs as a single command on the new database file.
            new SqliteCommand(File.ReadAllText(Path.Combine(RepoDir, "site/App_Data/PPlanData.sql")), conn).ExecuteNonQuery();
        }
        // These AppDomain values are process-wide, so each new TestSite repoints every later call
        // at its own folder, which is why test parallelism is disabled.
        AppDomain.CurrentDomain.SetData(".appPath", Dir);
        AppDomain.CurrentDomain.SetData(".appVPath", "/");
        AppDomain.CurrentDomain.SetData("DataDirectory", Dir + "App_Data");
        // as under the server, Mono's configuration reads the site's web.config only in a hosted app
        AppDomain.CurrentDomain.SetData(".:!MonoAspNetHostedApp!:.", "yes");
        // 20 is the session timeout in minutes, true marks a new session, and the final false
        // leaves it writable.
        Session = new HttpSessionStateContainer("test", new SessionStateItemCollection(),
            new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false);
        NextRequest();
    }

    // The same visitor's next request: a new HttpContext and response, the same session.
    public void NextRequest()
    {
        // Clearing Output and Status first means Run returns only the text of this request.
        Output.Clear();
        Status = 200;
        HttpContext ctx = new HttpContext(this);
        SessionStateUtility.AddHttpSessionStateToContext(ctx, Session);
        // From here on, any code that uses HttpContext.Current sees this request and the shared
        // session.
        HttpContext.Current = ctx;
    }

    static string FindRepo(string sDir)
    {
        // Climbs one parent at a time, and TrimEnd('/') stops GetDirectoryName from returning the
        // same folder for a path that ends in a slash.
        while (!File.Exists(Path.Combine(sDir, "PlanWeb.csproj")))
            sDir = Path.GetDirectoryName(sDir.TrimEnd('/'));
        return sDir;
    }

    public void Sql(string sSQL)
    {
        DataBase.ExecuteUpdate(sSQL);
    }

    // The rows a query gives, as text
    public static string Rows(string sSQL, string sRowBreak = "|", string sColumnBreak = " ")
    {
        // Each row becomes its values joined by sColumnBreak, and the rows are joined by
        // sRowBreak, so rows (1,a) and (2,b) give "1 a|2 b".
        return string.Join(sRowBreak, DataBase.GetDataTable(sSQL).Rows.Cast<DataRow>().Select(row => string.Join(sColumnBreak, row.ItemArray)));
    }

    public string Run(System.Web.UI.Page page)
    {
        page.ProcessRequest(HttpContext.Current);
        // Flush pushes the buffered response through SendResponseFromMemory into Output before
        // Output is read.
        HttpContext.Current.Response.Flush();
        return Output.ToString();
    }

    public override string GetUriPath() { return "/" + Page; }
    public override string GetFilePath() { return "/" + Page; }
    public override string GetQueryString() { return Query; }
    public override string GetRawUrl() { return "/" + Page + (Query == "" ? "" : "?" + Query); }
    public override string GetHttpVerbName() { return Verb; }
    public override string GetHttpVersion() { return "HTTP/1.0"; }
    public override string GetRemoteAddress() { return "127.0.0.1"; }
    public override int GetRemotePort() { return 0; }
    public override string GetLocalAddress() { return "127.0.0.1"; }
    public override int GetLocalPort() { return 80; }
    public override string GetAppPath() { return "/"; }
    public override string GetAppPathTranslated() { return Dir; }
    /// <summary>
    /// Leading ~ and / are stripped so that ~/App_Data/x maps to Dir + "App_Data/x"; Path.Combine
    /// would otherwise return a rooted second path unchanged.
    /// </summary>
    public override string MapPath(string virtualPath) { return Path.Combine(Dir, virtualPath.TrimStart('~', '/')); }
    public override byte[] GetPreloadedEntityBody() { return Encoding.UTF8.GetBytes(Body); }
    /// <summary>
    /// The whole body is handed over by GetPreloadedEntityBody, so no further body reads are asked
    /// for.
    /// </summary>
    public override bool IsEntireEntityBodyIsPreloaded() { return true; }
    public override string GetKnownRequestHeader(int index)
    {
        // Length and type are only reported for a non-empty body, so a GET sends neither and a
        // null ContentType leaves a post without a type.
        if (index == HeaderContentLength && Body != "") return Encoding.UTF8.GetByteCount(Body).ToString();
        if (index == HeaderContentType && Body != "") return ContentType;
        return null;
    }
    /// <summary>
    /// Only the status code is kept, while headers and file sends are dropped.
    /// </summary>
    public override void SendStatus(int statusCode, string statusDescription) { Status = statusCode; }
    public override void SendKnownResponseHeader(int index, string value) { }
    public override void SendUnknownResponseHeader(string name, string value) { }
    public override void SendResponseFromMemory(byte[] data, int length) { Output.Append(Encoding.UTF8.GetString(data, 0, length)); }
    public override void SendResponseFromFile(string filename, long offset, long length) { }
    public override void SendResponseFromFile(IntPtr handle, long offset, long length) { }
    public override void FlushResponse(bool finalFlush) { }
    public override void EndOfRequest() { }
}
