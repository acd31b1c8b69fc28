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
        }
    }
}
