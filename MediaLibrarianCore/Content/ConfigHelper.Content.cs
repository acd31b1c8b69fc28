namespace MediaLibrarianCore.Helpers
{
    public static partial class ConfigHelper
    {
        /// <summary>
        /// How many announcements the announcements widget lists when its user chose no number.
        /// </summary>
        public static int DefaultNumberOfAnnouncements
        {
            get { return GetAppSettingOrDefaultInt("MediaLibrarian.DefaultNumberOfAnnouncements", 5); }
        }

        public static partial class Announcements
        {
            /// <summary>
            /// Whether sites may post announcements to the portal.
            /// </summary>
            public static bool Enabled
            {
                get { return GetAppSettingOrDefaultBool("MediaLibrarian.Announcements.Enabled", true); }
            }

            /// <summary>
            /// The width in pixels of the site's thumbnail beside each announcement.
            /// </summary>
            public static int AvatarWidth
            {
                get { return GetAppSettingOrDefaultInt("MediaLibrarian.Announcements.AvatarWidth", 48); }
            }

            /// <summary>
            /// Whether an announcement shows how long ago it was posted.
            /// </summary>
            public static bool ShowTime
            {
                get { return GetAppSettingOrDefaultBool("MediaLibrarian.Announcements.ShowTime", true); }
            }
        }
    }
}
