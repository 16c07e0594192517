// Stand-in for the PayPal REST SDK (PayPal.Api), which is not served here: only the members that
// PayPalListener calls. It is a billing service, so it answers unpaid: no token without a client
// id and secret, no webhook validated and no event known, except what test code alone registers.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using Newtonsoft.Json.Linq;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("PlanWeb.Tests")]

namespace PayPal
{
    public class PayPalException : Exception
    {
        public PayPalException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}

namespace PayPal.Api
{
    public class OAuthTokenCredential
    {
        private Dictionary<string, string> config;

        public OAuthTokenCredential(Dictionary<string, string> config)
        {
            this.config = config;
        }

        public string GetAccessToken()
        {
            string clientId, clientSecret;
            config.TryGetValue("clientId", out clientId);
            config.TryGetValue("clientSecret", out clientSecret);
            if (String.IsNullOrEmpty(clientId) || String.IsNullOrEmpty(clientSecret))
                throw new PayPalException("Exception in OAuthTokenCredential", new ArgumentException("clientId and clientSecret are required"));
            return "Bearer " + clientId;
        }
    }

    public class APIContext
    {
        public string AccessToken { get; private set; }
        public Dictionary<string, string> Config { get; set; }

        public APIContext(string accessToken)
        {
            AccessToken = accessToken;
        }
    }

    public class WebhookEvent
    {
        // events that test code registered: the only ones this stand-in validates and knows
        private static Dictionary<string, WebhookEvent> registered = new Dictionary<string, WebhookEvent>();

        public string id { get; set; }
        public string event_type { get; set; }

        internal static void Register(WebhookEvent evt)
        {
            registered[evt.id] = evt;
        }

        public static bool ValidateReceivedEvent(APIContext apiContext, NameValueCollection requestHeaders, string requestBody, string webhookId)
        {
            string sId = (string)JObject.Parse(requestBody)["id"];
            return sId != null && registered.ContainsKey(sId);
        }

        public static WebhookEvent Get(APIContext apiContext, string webhookEventId)
        {
            WebhookEvent evt;
            if (!registered.TryGetValue(webhookEventId, out evt))
                throw new PayPalException("Resource not found", new Exception("The requested resource ID was not found: " + webhookEventId));
            return evt;
        }
    }
}
