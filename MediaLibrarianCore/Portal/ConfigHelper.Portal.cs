namespace MediaLibrarianCore.Helpers
{
    public static partial class ConfigHelper
    {
        /// <summary>
        /// Whether messages users send each other (questions, feedback) go out from the portal's
        /// sender (Smtp.From) rather than from the address the user typed.
        /// </summary>
        public static bool SendUserMessagesFromSmtpSetting
        {
            get { return GetAppSettingOrDefaultBool("MediaLibrarian.SendUserMessagesFromSmtpSetting", true); }
        }

        public static partial class RootSite
        {
            /// <summary>
            /// The app-relative URL of the root portal's logo; the name is shown when it is empty
            /// or its file is missing.
            /// </summary>
            public static string LogoURL
            {
                get { return GetAppSettingOrDefault("MediaLibrarian.RootSite.LogoURL", null); }
            }

            /// <summary>
            /// Whether the portal's home page shows the top rated and the most viewed media.
            /// </summary>
            public static bool DisplayTopMediaOnFrontPage
            {
                get { return GetAppSettingOrDefaultBool("MediaLibrarian.RootSite.DisplayTopMediaOnFrontPage", false); }
            }

            /// <summary>
            /// Whether the portal's home page offers visitors a demo site to try.
            /// </summary>
            public static bool AllowTryDemo
            {
                get { return GetAppSettingOrDefaultBool("MediaLibrarian.RootSite.AllowTryDemo", false); }
            }

            public static bool DisplayLoginOnFrontPage
            {
                get { return GetAppSettingOrDefaultBool("MediaLibrarian.RootSite.DisplayLoginOnFrontPage", true); }
            }

            /// <summary>
            /// Hours a demo site is kept after it was created.
            /// </summary>
            public static int DemoSiteLifetimeInHours
            {
                get { return GetAppSettingOrDefaultInt("MediaLibrarian.RootSite.DemoSiteLifetimeInHours", 24); }
            }
        }

        public static partial class Announcements
        {
            /// <summary>
            /// How many announcements the portal's home page lists.
            /// </summary>
            public static int HowMany
            {
                get { return GetAppSettingOrDefaultInt("MediaLibrarian.Announcements.HowMany", 10); }
            }
        }

        public static partial class Contact
        {
            /// <summary>
            /// Where visitors' questions are sent.
            /// </summary>
            public static string HelpEmail
            {
                get { return GetAppSettingOrDefault("MediaLibrarian.Contact.HelpEmail", FeedbackEmail); }
            }
        }
    }
}
