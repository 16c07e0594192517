/*
 * Holds shared constants: integer document-type codes, one byte code, and two decimal amounts,
 * exactly zero and the small non-zero 0.0001.
 */
using System.Web;

/// <summary>
/// Summary description for Constants
/// </summary>
public class Constants
{
    
    public Constants()
    {

    }

    // Document types
    public const int
        ORDER = 0,
        QUOTE = 1,
        TEMPLATE = 2,
        HISTORY = 3,
        WEBORDER = 4,
        WEBQUOTE = 5,
        QUICKORDER = 9;

    public const byte
        USE_WEB_PRICE = 53;

    public static readonly decimal ZEROCUR = 0.0M;
    public static readonly decimal NOCHARGE = 0.0001M;

}
