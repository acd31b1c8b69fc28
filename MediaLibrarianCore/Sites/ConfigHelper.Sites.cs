namespace MediaLibrarianCore.Helpers
{
    public static partial class ConfigHelper
    {
        /// <summary>
        /// Whether a new site is public unless its creator chooses otherwise.
        /// </summary>
        public static bool SitesArePublicByDefault
        {
            get { return GetAppSettingOrDefaultBool("MediaLibrarian.SitesArePublicByDefault", true); }
        }

        /// <summary>
        /// Who gets a blind copy of the mail sent to the owner of a new site; none when empty.
        /// </summary>
        public static string NewSiteBCCEmail
        {
            get { return GetAppSettingOrDefault("MediaLibrarian.NewSiteBCCEmail", null); }
        }
    }
}
