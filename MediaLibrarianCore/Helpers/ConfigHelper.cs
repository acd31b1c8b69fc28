using System;
using System.Globalization;
using System.Web.Configuration;

namespace MediaLibrarianCore.Helpers
{
    /// <summary>
    /// Reads the portal's settings from the appSettings of Web.config ("MediaLibrarian.*" keys),
    /// with a default for each missing or unreadable value. Values are read on every call, so a
    /// saved Web.config applies at once.
    /// </summary>
    public static class ConfigHelper
    {
        #region generic access

        public static string GetAppSettingOrDefault(string key, string defaultValue)
        {
            if (key == null) throw new ArgumentNullException("key", "key can't be null");
            string value = WebConfigurationManager.AppSettings[key];
            return String.IsNullOrEmpty(value) ? defaultValue : value;
        }

        public static bool GetAppSettingOrDefaultBool(string key, bool defaultValue)
        {
            bool value;
            return Boolean.TryParse(GetAppSettingOrDefault(key, null), out value) ? value : defaultValue;
        }

        public static int GetAppSettingOrDefaultInt(string key, int defaultValue)
        {
            int value;
            return Int32.TryParse(GetAppSettingOrDefault(key, null), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
        }

        #endregion

        /// <summary>
        /// Whether the first-run setup wizard has been completed.
        /// </summary>
        public static bool SetupRun
        {
            get { return GetAppSettingOrDefaultBool("MediaLibrarian.SetupRun", false); }
        }

        public static class RootSite
        {
            /// <summary>
            /// The root portal's name, shown as the site name of the root.
            /// </summary>
            public static string Name
            {
                get { return GetAppSettingOrDefault("MediaLibrarian.RootSite.Name", "MediaLibrarian"); }
            }

            /// <summary>
            /// The absolute URL of the root portal, ending with "/".
            /// </summary>
            public static string URL
            {
                get
                {
                    string url = GetAppSettingOrDefault("MediaLibrarian.RootSite.URL", "http://localhost/");
                    return url.EndsWith("/") ? url : url + "/";
                }
            }
        }

        public static class Smtp
        {
            /// <summary>
            /// The sender of the portal's mails.
            /// </summary>
            public static string From
            {
                get { return GetAppSettingOrDefault("MediaLibrarian.Smtp.From", "portal@localhost"); }
            }
        }

        public static class Jobs
        {
            /// <summary>
            /// Whether the scheduled jobs run in this application.
            /// </summary>
            public static bool Enable
            {
                get { return GetAppSettingOrDefaultBool("MediaLibrarian.Jobs.Enable", false); }
            }
        }
    }
}
