using System; using System.IO; using System.Text; using System.Web; using System.Web.SessionState; using Xunit;
class TestWorker : HttpWorkerRequest {
  string page, query, dir; public StringBuilder Output = new StringBuilder();
  public TestWorker(string dir, string page, string query) { this.dir = dir; this.page = page; this.query = query; }
  public override string GetUriPath() { return "/" + page; }
  public override string GetFilePath() { return "/" + page; }
  public override string GetQueryString() { return query; }
  public override string GetRawUrl() { return "/" + page + (query == "" ? "" : "?" + query); }
  public override string GetHttpVerbName() { return "GET"; }
  public override string GetHttpVersion() { return "HTTP/1.1"; }
  public override string GetRemoteAddress() { return "127.0.0.1"; }
  public override int GetRemotePort() { return 0; }
  public override string GetLocalAddress() { return "127.0.0.1"; }
  public override int GetLocalPort() { return 80; }
  public override string GetAppPath() { return "/"; }
  public override string GetAppPathTranslated() { return dir; }
  public override string MapPath(string virtualPath) { return Path.Combine(dir, virtualPath.TrimStart('~', '/')); }
  public override void SendStatus(int statusCode, string statusDescription) { }
  public override void SendKnownResponseHeader(int index, string value) { }
  public override void SendUnknownResponseHeader(string name, string value) { }
  public override void SendResponseFromMemory(byte[] data, int length) { Output.Append(Encoding.UTF8.GetString(data, 0, length)); }
  public override void SendResponseFromFile(string filename, long offset, long length) { }
  public override void SendResponseFromFile(IntPtr handle, long offset, long length) { }
  public override void FlushResponse(bool finalFlush) { }
  public override void EndOfRequest() { }
}
public class Smoke {
  [Fact] public void Runs() {
    AppDomain.CurrentDomain.SetData(".appPath", "/tmp/siteX/"); AppDomain.CurrentDomain.SetData(".appVPath", "/");
    var w = new TestWorker("/tmp/siteX/", "Listener.aspx", "a=1");
    var ctx = new HttpContext(w);
    SessionStateUtility.AddHttpSessionStateToContext(ctx, new HttpSessionStateContainer("x", new SessionStateItemCollection(), new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false));
    HttpContext.Current = ctx;
    ctx.Session["a"] = "b";
    Console.WriteLine("MAP=" + ctx.Server.MapPath("~/JobRequests"));
    Console.WriteLine("Q=" + ctx.Request.QueryString["a"]);
    ctx.Response.Write("hello"); ctx.Response.Flush();
    Console.WriteLine("OUT=" + w.Output);
  } }
