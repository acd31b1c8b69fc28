namespace MediaLibrarianCore.Helpers
{
    public static partial class ConfigHelper
    {
        /// <summary>
        /// How many posts the latest blog posts widget lists when its user chose no number.
        /// </summary>
        public static int DefaultNumberOfLatestBlogPosts
        {
            get { return GetAppSettingOrDefaultInt("MediaLibrarian.DefaultNumberOfLatestBlogPosts", 5); }
        }

        /// <summary>
        /// How many comments the recent comments widget lists when its user chose no number.
        /// </summary>
        public static int DefaultNumberOfRecentComments
        {
            get { return GetAppSettingOrDefaultInt("MediaLibrarian.DefaultNumberOfRecentComments", 5); }
        }
    }
}
