namespace MediaLibrarianCore
{
    public partial class Site
    {
        /// <summary>
        /// Whether visitors who aren't signed in may see the site's pages.
        /// </summary>
        public bool IsEntireSitePublic { get; set; }

        /// <summary>
        /// Whether only signed-in members may see the site's pages.
        /// </summary>
        public bool RequiresLogin()
        {
            return !IsEntireSitePublic;
        }
    }
}
