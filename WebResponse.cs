using System.Web;

/// <summary>
/// Summary description for WebResponse
/// </summary>
public class WebResponse
{
    public bool isSuccessful = false;
    /// <summary>
    /// On failure, this holds the exception message.
    /// </summary>
    public string error = "";
    public string data = "";
}
