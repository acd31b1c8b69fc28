using System;

namespace MediaLibrarianCore.Helpers
{
    public partial class SiteHelper
    {
        /// <summary>
        /// The absolute URL of the site's administration.
        /// </summary>
        public string External_AdminURL
        {
            get { return URLs.ResolveToExternal(GetSiteURL("Admin/EditSite.aspx")); }
        }

        /// <summary>
        /// The absolute URL of the site's opt-out page, with {0} for the user's id.
        /// </summary>
        public string External_OptOutWithParameter
        {
            get { return URLs.ResolveToExternal(GetSiteURL("optout.aspx?" + Constants.CHUserGuid + "={0}")); }
        }
    }

    public static partial class ConfigHelper
    {
        public static partial class Smtp
        {
            /// <summary>
            /// The pause after each mail of a notification sent to many members (0 for none).
            /// </summary>
            public static int DelayBetweenMultipleEmailsInMilliseconds
            {
                get { return GetAppSettingOrDefaultInt("MediaLibrarian.Smtp.DelayBetweenMultipleEmailsInMilliseconds", 0); }
            }
        }
    }
}
