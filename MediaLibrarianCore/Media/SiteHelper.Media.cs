namespace MediaLibrarianCore.Helpers
{
    public partial class SiteHelper
    {
        /// <summary>
        /// The site's page of a media category (with the parameter MediaCategoryID).
        /// </summary>
        public string CategoryURL
        {
            get { return GetSiteURL("Category.aspx"); }
        }

        /// <summary>
        /// The absolute URL of the site's page of a media; {0} is the media's ID.
        /// </summary>
        public string External_MediaPageWithParameter
        {
            get { return URLs.ResolveToExternal(MediaPageWithParameter); }
        }
    }
}
