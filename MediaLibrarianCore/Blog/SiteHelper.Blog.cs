namespace MediaLibrarianCore.Helpers
{
    public partial class SiteHelper
    {
        /// <summary>
        /// The site's blog page.
        /// </summary>
        public string BlogURL
        {
            get { return GetSiteURL("Blog.aspx"); }
        }

        /// <summary>
        /// The blog page of one post: a format string taking the post's key as {0}.
        /// </summary>
        public string BlogPageWithParameter
        {
            get { return GetSiteURL("Blog.aspx?" + Constants.CHBlogPostGuid + "={0}"); }
        }

        public string External_BlogPageWithParameter
        {
            get { return URLs.ResolveToExternal(BlogPageWithParameter); }
        }

        /// <summary>
        /// The RSS feed of the site's blog.
        /// </summary>
        public string BlogFeedURL
        {
            get { return GetSiteURL("BlogFeed.axd"); }
        }
    }
}
