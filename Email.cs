/*
 * Sends one email through an SmtpClient built without arguments, so host and port come from the
 * application's mail configuration. A body containing </html> is also added as an HTML alternate
 * view, and a file is attached when the given path exists. On success it returns an empty string;
 * on failure, the exception message plus host, port and delivery method.
 */
using System;
using System.Net.Mail;
using System.Net.Mime;

public class Email          // This class provides static methods to email messages to clients.
{

  static public string Send(string sFrom, string sTo, string sSubject, string sBody,                  // If email fails then the returned string holds an error message.
    string sAttachmentFullPath)
  {
    SmtpClient mailClient = new SmtpClient();
    try 
    {
      MailMessage msg = new MailMessage(sFrom, sTo , sSubject, sBody);
      if (sBody.Contains("</html>"))
      {
          ContentType mimeType = new ContentType("text/html");

          AlternateView alternate = AlternateView.CreateAlternateViewFromString(sBody, mimeType);
          msg.IsBodyHtml = true;
          msg.AlternateViews.Add(alternate);
      }
      if (Files.FileExists(sAttachmentFullPath, false))
      {
        string sFilename = System.IO.Path.GetFileName(sAttachmentFullPath);
        System.IO.FileStream reader = new System.IO.FileStream(sAttachmentFullPath,
          System.IO.FileMode.Open, System.IO.FileAccess.Read);
        Attachment attachment = new Attachment(reader, sFilename);
        msg.Attachments.Add(attachment);
      }

      mailClient.Send(msg);
      // Disposing the attachments also closes the FileStream opened for the file.
      msg.Attachments.Dispose();
      return "";
    } 
    catch(Exception ex)
    {
        return ex.Message + string.Format(" (host: {0}, port: {1}, method: {2})", mailClient.Host, mailClient.Port, mailClient.DeliveryMethod);
    }
  }
}
