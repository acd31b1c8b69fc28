// Stands in for the TokBox OpenTok server SDK (namespace TokBox: OpenTokSDK and the SDK's
// Properties.Settings; not served by any registry). The video chat widget (158) reads the API key
// from the SDK's settings, asks CreateSession once per site for the chat session and
// GenerateToken(sessionId, null, null) for each page, and writes all three into its script.
// This stand-in opens NO connection to TokBox or any other service: session IDs and tokens are
// made up locally from random bytes, so they look like the SDK's but no TokBox server knows them
// (the browser's OpenTok script can't connect with them). The API key is read from the appSettings
// key "TokBox.opentok_key" of Web.config, empty when there is none (the SDK's own
// applicationSettings section can't be used: Mono's ClientSettingsSection fails in a web app).
using System;
using System.Configuration;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using System.Web;

namespace TokBox
{
    /// <summary>
    /// Makes OpenTok sessions and the tokens that let a browser join them (locally, see above).
    /// </summary>
    public class OpenTokSDK
    {
        #region Methods

        /// <summary>
        /// Returns the ID of a new session. The location (the address of the site the session is
        /// for) is only a hint to the OpenTok servers and is not used here.
        /// </summary>
        public string CreateSession(string location)
        {
            return "1_" + HttpServerUtility.UrlTokenEncode(GetRandomBytes(24));
        }

        /// <summary>
        /// Returns a token for joining the session with the role ("publisher" when null,
        /// "subscriber" or "moderator") and optional connection data handed to the other clients.
        /// </summary>
        public string GenerateToken(string sessionId, string role, string connectionData)
        {
            if (string.IsNullOrEmpty(sessionId)) throw new ArgumentNullException("sessionId", "sessionId can't be null or empty");
            if (role == null)
                role = "publisher";
            if (role != "publisher" && role != "subscriber" && role != "moderator")
                throw new ArgumentException(string.Format("'{0}' is not a role: use publisher, subscriber or moderator.", role), "role");

            var data = new StringBuilder();
            data.Append("session_id=").Append(HttpUtility.UrlEncode(sessionId));
            data.Append("&create_time=").Append(((long)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds).ToString(CultureInfo.InvariantCulture));
            data.Append("&role=").Append(role);
            data.Append("&nonce=").Append(HttpServerUtility.UrlTokenEncode(GetRandomBytes(12)));
            if (!string.IsNullOrEmpty(connectionData))
                data.Append("&connection_data=").Append(HttpUtility.UrlEncode(connectionData));
            return "T1==" + Convert.ToBase64String(Encoding.UTF8.GetBytes(data.ToString()));
        }

        private static byte[] GetRandomBytes(int count)
        {
            byte[] bytes = new byte[count];
            using (var random = RandomNumberGenerator.Create())
                random.GetBytes(bytes);
            return bytes;
        }

        #endregion
    }
}

namespace TokBox.Properties
{
    /// <summary>
    /// The SDK's settings, read from the application's appSettings as "TokBox.&lt;name&gt;".
    /// </summary>
    public sealed class Settings
    {
        #region Fields

        private const string KeyPrefix = "TokBox.";
        private static readonly Settings _default = new Settings();

        #endregion

        #region Properties

        /// <summary>
        /// Gets the settings.
        /// </summary>
        public static Settings Default
        {
            get { return _default; }
        }

        /// <summary>
        /// Gets the OpenTok API key; empty when the configuration sets none.
        /// </summary>
        public string opentok_key
        {
            get { return GetSetting("opentok_key"); }
        }

        #endregion

        #region Methods

        private static string GetSetting(string name)
        {
            return ConfigurationManager.AppSettings[KeyPrefix + name] ?? string.Empty;
        }

        #endregion
    }
}
