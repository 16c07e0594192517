/*
 * Turns virtual paths under the site into disk paths, builds file names that don't clash with
 * existing files, downloads remote documents into a per-customer folder, and appends tab-separated
 * lines to log files under the JobRequests folder. Most paths start from MappedPath, so these
 * helpers need a live HTTP request. A download goes from DownloadItemDoc to GetDownloadtoPath,
 * then to DownloadFile, which picks a file name, creates the folder with DirectoryExists and
 * renames with GetUniqueFullPathToSave. Failures are written to the console and show up as an
 * empty string or false, not as exceptions.
 */
using System.IO;
using System.Collections.Specialized;
using System;
using System.Web;
using Newtonsoft.Json.Linq;
using System.Net;

public class Files
{
    public Files()
    {
    
    }
    /// <summary>
    /// Resolves through HttpContext.Current, so it only works while a request is being handled;
    /// outside one, Current is null and the call throws.
    /// </summary>
    public static string MappedPath(string sPath)
    {
        return HttpContext.Current.Server.MapPath(sPath);
    }
    public static string EncodeUrl(string sPath)
    {
        return HttpContext.Current.Server.UrlEncode(sPath);
    }
    public static string JobRequestPath()
    {
        return Files.MappedPath("~/JobRequests");

    }
    public static string JobDocumentPath()
    {
        return Files.MappedPath("~/JobDocuments");
    }
    public static string TargetDir(string sSpecialFolderName)
    {
        // The folder is JobDocuments, then the customer number from WebUser.CusNo, then the given
        // subfolder name.
        var targetDir = Path.Combine(Files.JobDocumentPath(), WebUser.CusNo.ToString(), sSpecialFolderName);
        // DirectoryExists creates the folder by default, so a missing folder is made here, and an
        // empty string is returned only if creation throws.
        if (DirectoryExists(ref targetDir))
                return targetDir;
        return "";
    }
    public static string GetUniqueFullPath(string sSpecialFolderName, string sFileName)
    {
        var targetDir = TargetDir(sSpecialFolderName);
        // An empty result tells the caller that no path could be built, either because the folder
        // couldn't be made or because no name was given.
        if (targetDir == "" || sFileName == "")
            return "";

        var noExt = Path.GetFileNameWithoutExtension(sFileName);
        // The extension is lowercased, so "Report.PDF" is looked up and saved as "Report.pdf".
        var ext = Path.GetExtension(sFileName).ToLower();

        var result = string.Format("{0}\\{1}{2}", targetDir, noExt, ext);
        // Because i starts at 1 and is pre-incremented, the first clash gives "Report2.pdf", then
        // "Report3.pdf", with no separator before the number.
        int i = 1;
        while (File.Exists(result))
        {
            result = string.Format("{0}\\{1}{2}{3}", targetDir, noExt, ++i, ext);
        }

        return result;
    }

    /// <summary>
    /// Creates the folder by default when it is missing. It returns false only when it may not
    /// create the folder or when creation throws; the ref argument is not changed.
    /// </summary>
    public static bool DirectoryExists(ref string sDir, bool bCreate = true)
    {
        if (Directory.Exists(sDir))
            return true;
        if (bCreate)
        {
            try
            {
                Directory.CreateDirectory(sDir);
                return true;
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.ToString());
            }
        }
        return false;
    }
    public static bool FileExists(string sPath, bool bRelPath = false)
    {
        if (bRelPath)
        {
            return File.Exists(MappedPath(sPath));
        }

        return File.Exists(sPath);
    }
    /// <summary>
    /// If the path is free it comes back unchanged; otherwise a number is added before the
    /// extension, so "a.txt" becomes "a (2).txt", then "a (3).txt".
    /// </summary>
    public static string GetUniqueFullPathToSave(string sSaveAs)
    {
        if (File.Exists(sSaveAs))
        {
            var dir = Path.GetDirectoryName(sSaveAs);
            var noExt = Path.GetFileNameWithoutExtension(sSaveAs);
            var ext = Path.GetExtension(sSaveAs).Replace(".", "");
            int i = 1;
            while (File.Exists(sSaveAs))
            {
                sSaveAs = string.Format("{0}\\{1} ({2}).{3}", dir, noExt, ++i, ext); 
            }
        }

        return sSaveAs;
    }
    /// <summary>
    /// Returns true both when the file is deleted and when it was never there; false means only
    /// that the delete threw.
    /// </summary>
    public static bool DeleteFile(string sFullPath)
    {
        if (File.Exists(sFullPath))
        {
            try
            {
                File.Delete(sFullPath);
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.Message);
                return false;
            }
        }
        return true;
    }
    public static string GetDownloadtoPath(int nCusNo)
    {
        return Path.Combine(Files.JobDocumentPath(), nCusNo.ToString());
    }

    public static void DownloadItemDoc(int nItemID, string sDownloadFrom, int nCusNo)
    {
        // An item ID of zero means nothing is downloaded or recorded.
        if (nItemID != 0)
        {
            var sDownloadtoPath = GetDownloadtoPath(nCusNo);
            string sOutFile = DownloadFile(sDownloadFrom, sDownloadtoPath);
            // A row is recorded in the database only when the download returned a saved path.
            if (sOutFile != "")
                DataBase.InsertToSamples(nItemID, sOutFile);
        }
    }
    public static string DownloadItemDoc(string sDownloadFrom, int nCusNo)
    {
        if (string.IsNullOrEmpty(sDownloadFrom) == false)
        {
            var sDownloadtoPath = GetDownloadtoPath(nCusNo);
            return DownloadFile(sDownloadFrom, sDownloadtoPath);
        }
        return "";
    }
    public static string DownloadFile(string sURL, string sDownloadtoPath)
    {
        // A first guess at the name from the last URL segment; query values below can replace it.
        var sSaveAs = System.IO.Path.GetFileName(sURL.Trim());
        if (sSaveAs != "")
        {
            try
            {
                // ServicePointManager is process-wide, so this setting applies to every later
                // connection in the application, not just this download.
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls11 | System.Net.SecurityProtocolType.Tls12; // .NET 4.5

                // An invalid URL throws here and is caught by the outer handler, so the method
                // returns an empty string.
                Uri uri = new Uri(sURL);
                NameValueCollection qscoll = HttpUtility.ParseQueryString(uri.Query);
                string sFile = qscoll["file"];
                if (!string.IsNullOrEmpty(sFile))
                {
                    sSaveAs = sFile;
                }
                var sCartItemID = qscoll["CartItemID"];
                // The CartItemID name is used only when there is no "file" value; for example
                // CartItemID=42 gives "42.zip".
                if (!string.IsNullOrEmpty(sCartItemID) && string.IsNullOrEmpty(sFile))
                {
                    sSaveAs = sCartItemID + ".zip";
                }

                if (DirectoryExists(ref sDownloadtoPath))
                {
                    System.Net.WebClient wc = new System.Net.WebClient();
                    if (uri.Scheme == Uri.UriSchemeHttp)
                    {
                    }
                    else if (uri.Scheme == Uri.UriSchemeFtp)
                    {
                        wc.Credentials = new NetworkCredential("anonymous", "janeDoe@contoso.com");
                    }
                    try
                    {
                        // The trailing separators are trimmed so that the string compares equal to
                        // what GetDirectoryName returns below.
                        var sFullDir = System.IO.Path.GetFullPath(sDownloadtoPath).TrimEnd(System.IO.Path.DirectorySeparatorChar, System.IO.Path.AltDirectorySeparatorChar);
                        // GetFileName drops any folder parts of the chosen name, so only the bare
                        // name is joined to the download folder.
                        var LocalPath = System.IO.Path.Combine(sDownloadtoPath, System.IO.Path.GetFileName(sSaveAs));
                        // The file is saved only if its resolved parent folder is the download
                        // folder itself, compared without regard to case; otherwise nothing is
                        // written and an empty string is returned.
                        if (!string.Equals(System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(LocalPath)), sFullDir, StringComparison.OrdinalIgnoreCase))
                        {
                            return "";
                        }
                        // Adds a numbered suffix when needed, so an earlier download with the same
                        // name is never overwritten.
                        LocalPath = GetUniqueFullPathToSave(LocalPath);
                        wc.DownloadFile(uri, LocalPath);
                        
                        // The caller gets the full local path. An exception from the transfer
                        // falls through to the empty-string return below.
                        return LocalPath;
                    }
                    catch (Exception e)
                    {
                        System.Console.WriteLine(e.ToString());
                    }
                }
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.ToString());
            }
        }
        return "";

    }

    public static void DownloadFileFTP(string sURL, string sDownloadtoPath)
    {
        FtpWebRequest request = (FtpWebRequest)WebRequest.Create(sURL);
        request.Method = WebRequestMethods.Ftp.DownloadFile;
        request.Credentials = new NetworkCredential("anonymous", "janeDoe@contoso.com");
        // The response body is read as text and written to the console; nothing is saved to
        // sDownloadtoPath.
        FtpWebResponse response = (FtpWebResponse)request.GetResponse();
        Stream responseStream = response.GetResponseStream();
        StreamReader reader = new StreamReader(responseStream);
        Console.WriteLine(reader.ReadToEnd());
        Console.WriteLine("Download Complete, status {0}", response.StatusDescription);
        reader.Close();
        response.Close();
    }
    public static void WriteReqLog(string sLogInfo, System.Web.HttpRequest request)
    {
        try
        {
            string sRequestInfo = Files.GetRequestInfo(request);

            string sLogFile = Path.Combine(JobRequestPath(), "_requests2.log");

            // The header is written only when the file is first created. Later calls only append.
            if (!File.Exists(sLogFile))
            {
                using (StreamWriter w = File.CreateText(sLogFile))
                {
                    w.WriteLine("Time\tNew\tBuyerEmail\tSenderDomain\tSenderID\tFromDomain\tFromID\tToDomain\tToID\tFromURL\tToURL");
                }
            }

            using (StreamWriter w = File.AppendText(sLogFile))
            {
                // Each row is the local time in 24-hour form, the caller's text and the request
                // info, separated by tabs. To match the header, sLogInfo has to carry the columns
                // from New through ToID, separated by tabs.
                w.WriteLine(string.Format("{0}\t{1}\t{2}", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"), sLogInfo, sRequestInfo));
            }
        }
        catch (Exception e)
        {
                System.Console.WriteLine(e.ToString());
        }
    }
    public static void WritePayPalLog(string sLogInfo)
    {
        try
        {
            string sLogFile = Path.Combine(JobRequestPath(), "_PayPalRequests.log");

            if (!File.Exists(sLogFile))
            {
                using (StreamWriter w = File.CreateText(sLogFile))
                {
                    w.WriteLine("Time\tSenderID\tInvoiceID\tPaidAmount");
                }
            }

            using (StreamWriter w = File.AppendText(sLogFile))
            {
                w.WriteLine(sLogInfo);
            }
        }
        catch (Exception e)
        {
            System.Console.WriteLine(e.ToString());
        }
    }
    public static void WritePayPalLogJson(string sLogInfo)
    {
        try
        {
            string sLogFile = Path.Combine(JobRequestPath(), "_PayPalRequestsDebug.log");

            // Unlike the other PayPal log, this one gets no header, and AppendText creates the
            // file on first use.
            using (StreamWriter w = File.AppendText(sLogFile))
            {
                w.WriteLine(sLogInfo);
            }
        }
        catch (Exception e)
        {
            System.Console.WriteLine(e.ToString());
        }
    }

    public static void WriteErrorLog(string sLogInfo, string logpath)
    {
        try
        {
            // If logpath is an absolute path, Path.Combine returns it unchanged, so the log is
            // written outside JobRequests.
            string sLogFile = Path.Combine(JobRequestPath(), logpath);

            using (StreamWriter w = File.AppendText(sLogFile))
            {
                w.WriteLine(sLogInfo);
            }
        }
        catch (Exception e)
        {
            System.Console.WriteLine(e.ToString());
        }
    }
    public static string GetRequestInfo(System.Web.HttpRequest request)
    {
        try
        {
            if (request.UrlReferrer != null)
            {
                Uri uReferrer = request.UrlReferrer;
                // Both values are HTML-encoded and joined by a tab; they fill the FromURL and
                // ToURL columns of the request log.
                return string.Format("{0}\t{1}", HttpUtility.HtmlEncode(uReferrer.AbsoluteUri), HttpUtility.HtmlEncode(request.Path));
            }
            else
                return string.Format("{0}", "URL Refferal NULL");
        }
        catch (Exception e)
        {
            // The exception text is returned instead of thrown, so the log line is still written.
            return e.ToString();
        }
    }    
    public static void ReadLog(System.IO.StreamReader r)
    {
        // Reads log.txt under JobRequests and echoes each line to the console; the reader passed
        // in is not used.
        System.IO.StreamReader sr = File.OpenText(JobRequestPath() + "\\log.txt");
        string s = "";
        while ((s = sr.ReadLine()) != null)
        {
            System.Console.WriteLine(s);
        }
        sr.Close();
    }

}
