using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Xunit;

// The site started as the README starts it, ./start.sh with PORT, from a copy of start.sh, conf/
// and the built site/ with no database yet, on free ports, so that a site already running from
// the repo is left alone. Dispose stops the whole process group.
public class SiteTests : IDisposable
{
    readonly string sDir = Path.Combine(Path.GetTempPath(), "planweb-site-" + Guid.NewGuid().ToString("N")) + "/";
    readonly StringBuilder output = new StringBuilder();
    Process process;

    [Fact]
    public void StartServesLoginAndSendsAMissingPageToThe404Page()
    {
        int nPort = Start();
        Assert.True(File.Exists(sDir + "site/App_Data/PPlanData.db"), "no database made from the schema");

        Uri final;
        string sLogin = Get(nPort, "login.aspx", out final);
        Assert.Contains("PlanWeb.pp is missing.", sLogin);
        Assert.Contains("Welcome to PlanWeb", sLogin);

        Get(nPort, "Default.aspx", out final);
        Assert.Equal("/login.aspx", final.AbsolutePath);

        string sMissing = Get(nPort, "QuickOrder.aspx", out final);
        Assert.Equal("/ErrorPages/404.aspx", final.AbsolutePath);
        Assert.Contains("Page not found", sMissing);

        // the home page posted back with a view state the site never gave: the error page shows its error
        Assert.Contains("System.FormatException", PostBack(nPort, "Default.aspx"));
    }

    int Start()
    {
        string sRepo = TestSite.RepoDir;
        Copy(Path.Combine(sRepo, "conf"), sDir + "conf");
        Copy(Path.Combine(sRepo, "site"), sDir + "site");
        File.Delete(sDir + "site/App_Data/PPlanData.db");
        File.Copy(Path.Combine(sRepo, "start.sh"), sDir + "start.sh");

        int nPort = FreePort();
        // setsid: start.sh leads a process group of its own, which Dispose ends
        ProcessStartInfo info = new ProcessStartInfo("setsid", "./start.sh")
        {
            WorkingDirectory = sDir, UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true
        };
        info.EnvironmentVariables["PORT"] = nPort.ToString();
        info.EnvironmentVariables["SMTP_PORT"] = FreePort().ToString();
        process = Process.Start(info);
        process.OutputDataReceived += (s, e) => { lock (output) output.AppendLine(e.Data); };
        process.ErrorDataReceived += (s, e) => { lock (output) output.AppendLine(e.Data); };
        process.BeginOutputReadLine();
        process.BeginErrorReadLine();

        // it builds first when site/bin is out of date, so allow for that
        Stopwatch watch = Stopwatch.StartNew();
        while (!Answers(nPort))
        {
            Assert.False(process.HasExited, "start.sh ended:\n" + output);
            Assert.True(watch.Elapsed < TimeSpan.FromMinutes(3), "nothing answers on port " + nPort + ":\n" + output);
            Thread.Sleep(250);
        }
        return nPort;
    }

    static int FreePort()
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int nPort = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return nPort;
    }

    static bool Answers(int nPort)
    {
        try
        {
            using (TcpClient client = new TcpClient())
                client.Connect(IPAddress.Loopback, nPort);
            return true;
        }
        catch (SocketException)
        {
            return false;
        }
    }

    static string Get(int nPort, string sPage, out Uri final)
    {
        HttpWebRequest request = (HttpWebRequest)WebRequest.Create("http://127.0.0.1:" + nPort + "/" + sPage);
        request.Proxy = null;
        request.Timeout = 120000;   // Mono compiles a page on its first request
        using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
        using (StreamReader reader = new StreamReader(response.GetResponseStream()))
        {
            final = response.ResponseUri;
            return reader.ReadToEnd();
        }
    }

    static string PostBack(int nPort, string sPage)
    {
        HttpWebRequest request = (HttpWebRequest)WebRequest.Create("http://127.0.0.1:" + nPort + "/" + sPage);
        request.Proxy = null;
        request.Method = "POST";
        request.ContentType = "application/x-www-form-urlencoded";
        byte[] body = Encoding.ASCII.GetBytes("__VIEWSTATE=garbage");
        using (Stream stream = request.GetRequestStream())
            stream.Write(body, 0, body.Length);
        using (System.Net.WebResponse response = request.GetResponse())
        using (StreamReader reader = new StreamReader(response.GetResponseStream()))
            return reader.ReadToEnd();
    }

    static void Copy(string sFrom, string sTo)
    {
        Directory.CreateDirectory(sTo);
        // the built site, without the code-behind sources that sit beside the pages
        foreach (string sFile in Directory.GetFiles(sFrom))
            if (!sFile.EndsWith(".cs"))
                File.Copy(sFile, Path.Combine(sTo, Path.GetFileName(sFile)));
        foreach (string sSub in Directory.GetDirectories(sFrom))
            Copy(sSub, Path.Combine(sTo, Path.GetFileName(sSub)));
    }

    void Signal(string sSignal)
    {
        ProcessStartInfo info = new ProcessStartInfo("kill", "-" + sSignal + " -- -" + process.Id)
        {
            UseShellExecute = false, RedirectStandardError = true
        };
        using (Process kill = Process.Start(info))
            kill.WaitForExit();
    }

    public void Dispose()
    {
        if (process != null)
        {
            Signal("TERM");
            process.WaitForExit(20000);
            Signal("KILL");
            process.WaitForExit(10000);
        }
        try
        {
            Directory.Delete(sDir, true);
        }
        catch (IOException)
        {
        }
    }
}
