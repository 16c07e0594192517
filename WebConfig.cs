/*
 * Reads application settings from web.config: numeric and flag values kept in connectionStrings,
 * the SMTP sender and host, the maximum request length, and appSettings entries. It also writes
 * appSettings entries back. All members are static and share no state. AddUpdateAppSettings saves
 * the site's web.config and then refreshes the appSettings section, so later reads through
 * ReadAppSetting see the new value. The appSettings methods swallow ConfigurationErrorsException
 * instead of passing it on.
 */
using System.Web;
using System.Configuration;
using System.Collections.Specialized;
using System.Net.Configuration;
using System.Web.Configuration;

public class WebConfig
{
    public WebConfig()
    {
    }

    //------------------------ connectionStrings ------------------------/

    public static int GetDefCSRNo()
    {
        // DefaultCSRNo
        int iValue = Functions.ToInt(ConfigurationManager.ConnectionStrings["DefaultCSRNo"]);

        // Both bounds are exclusive, so only 101 to 199 pass. For example, 150 is returned, while
        // 100 or 200 gives 0.
        if (iValue > 100 && iValue < 200)
        {
            return iValue;
        }

        return 0;
    }

    public static int GetNewJobType()
    {
        // NewJobType
        string sValue = Functions.ToText(ConfigurationManager.ConnectionStrings["NewJobType"]);

        // Any stored value other than "0", including a missing or empty entry, yields job type
        // 4; only an explicit "0" yields 0.
        if (sValue != "0")
        {
            return Constants.WEBORDER;
        }

        return Constants.ORDER;
    }

    //------------------------ SmtpSection ------------------------/

    public static string GetSmtpEmail()
    {
        // <mailSettings>
        SmtpSection Section = (SmtpSection)ConfigurationManager.GetSection("system.net/mailSettings/smtp");
        return Functions.ToText(Section.From);
    }

    public static string GetSmtpHost()
    {
        // <mailSettings>
        SmtpSection Section = (SmtpSection)ConfigurationManager.GetSection("system.net/mailSettings/smtp");
        return Functions.ToText(Section.Network.Host);
    }

    //------------------------ HttpRuntimeSection ------------------------/

    public static string GetMaxReqSize()
    {
        // <httpRuntime>
        HttpRuntimeSection Section = (HttpRuntimeSection)ConfigurationManager.GetSection("system.web/httpRuntime");
        // MaxRequestLength is an int, so it is handed back as text.
        return Functions.ToText(Section.MaxRequestLength);
    }

    //------------------------ appSettings ------------------------/

    public static void ReadAppSettings()
    {
        try
        {
            NameValueCollection appSettings = ConfigurationManager.AppSettings;

            if (appSettings.Count > 0)
            {
                foreach (string key in appSettings.AllKeys)
                {
                    appSettings[key].ToString();
                }
            }
        }
        catch (ConfigurationErrorsException)
        {
        }
    }

    public static string ReadAppSetting(string sKey)
    {
        try
        {
            NameValueCollection appSettings = ConfigurationManager.AppSettings;
            // The NameValueCollection indexer gives null for a missing key, so a missing key
            // returns null here, not the empty string.
            string sValue = appSettings[sKey];

            return sValue;
        }
        catch (ConfigurationErrorsException)
        {
        }

        // This line is reached only when reading the configuration threw
        // ConfigurationErrorsException.
        return "";
    }

    public static void AddUpdateAppSettings(string sKey, string sValue)
    {
        try
        {
            // The path "~" opens the web.config at the application root.
            System.Configuration.Configuration configFile = WebConfigurationManager.OpenWebConfiguration("~");
            KeyValueConfigurationCollection settings = configFile.AppSettings.Settings;

            // For an existing key, the value is updated in place rather than calling Add a second
            // time.
            if (settings[sKey] == null)
            {
                settings.Add(sKey, sValue);
            }
            else
            {
                settings[sKey].Value = sValue;
            }

            configFile.Save(ConfigurationSaveMode.Modified);
            // Without this refresh, ConfigurationManager would keep serving the cached appSettings
            // values until the application restarts.
            ConfigurationManager.RefreshSection(configFile.AppSettings.SectionInformation.Name);
        }
        catch (ConfigurationErrorsException)
        {
        }
    }
}
