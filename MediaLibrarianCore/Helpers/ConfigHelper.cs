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
    public static partial class ConfigHelper
    {
        #region generic access

        public static string GetAppSettingOrDefault(string key, string defaultValue)
        {
            if (key == null) throw new ArgumentNullException("key", "key can't be null");
            string value = WebConfigurationManager.AppSettings[key];
            return String.IsNullOrEmpty(value) ? defaultValue : value;
        }

        /// <summary>
        /// The boolean setting; false when it is missing or not a boolean.
        /// </summary>
        public static bool GetAppSettingBool(string key)
        {
            return GetAppSettingOrDefaultBool(key, false);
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

        /// <summary>
        /// The template of sites that name none.
        /// </summary>
        public static string DefaultTemplate
        {
            get { return GetAppSettingOrDefault("MediaLibrarian.DefaultTemplate", "The_Winter"); }
        }

        /// <summary>
        /// Where feedback and questions are sent.
        /// </summary>
        public static string FeedbackEmail
        {
            get { return GetAppSettingOrDefault("MediaLibrarian.FeedbackEmail", Smtp.From); }
        }

        public static partial class RootSite
        {
            /// <summary>
            /// Whether the root portal uses the custom template in ~/Custom/RootTemplate.
            /// </summary>
            public static bool UseCustomTemplate
            {
                get { return GetAppSettingOrDefaultBool("MediaLibrarian.RootSite.UseCustomTemplate", false); }
            }

            /// <summary>
            /// The root portal's template (a folder of ~/_template/Root).
            /// </summary>
            public static string Template
            {
                get { return GetAppSettingOrDefault("MediaLibrarian.RootSite.Template", null); }
            }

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

        public static partial class Subscriptions
        {
            /// <summary>
            /// Whether sites need a subscription.
            /// </summary>
            public static bool Enable
            {
                get { return GetAppSettingOrDefaultBool("MediaLibrarian.Subscriptions.Enable", false); }
            }

            /// <summary>
            /// Days a new site may be used before it needs a subscription.
            /// </summary>
            public static int TrialPeriodInDays
            {
                get { return GetAppSettingOrDefaultInt("MediaLibrarian.Subscriptions.TrialPeriodInDays", 30); }
            }
        }

        public static partial class Classifieds
        {
            public static bool Enable
            {
                get { return GetAppSettingOrDefaultBool("MediaLibrarian.Classifieds.Enable", true); }
            }
        }

        public static partial class SEO
        {
            /// <summary>
            /// Whether public sites may set their own meta tags.
            /// </summary>
            public static bool AllowForPublicSites
            {
                get { return GetAppSettingOrDefaultBool("MediaLibrarian.SEO.AllowForPublicSites", true); }
            }
        }

        public static partial class PayPal
        {
            /// <summary>
            /// Whether the HTML editors offer a PayPal button to insert.
            /// </summary>
            public static bool SupportHtmlEditors
            {
                get { return GetAppSettingOrDefaultBool("MediaLibrarian.PayPal.SupportHtmlEditors", false); }
            }
        }

        public static partial class Smtp
        {
            /// <summary>
            /// The sender of the portal's mails.
            /// </summary>
            public static string From
            {
                get { return GetAppSettingOrDefault("MediaLibrarian.Smtp.From", "portal@localhost"); }
            }
        }

        public static partial class Jobs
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
