namespace MediaLibrarianCore.Helpers
{
    public partial class SiteHelper
    {
        /// <summary>
        /// The page where the site's administrator edits the site (and its menu's tabs).
        /// </summary>
        public string Admin_EditSite
        {
            get { return GetSiteURL("Admin/EditSite.aspx"); }
        }

        /// <summary>
        /// The site's page of a media; {0} is the media's ID.
        /// </summary>
        public string MediaPageWithParameter
        {
            get { return GetSiteURL("Media.aspx?" + Constants.CHMediaGuid + "={0}"); }
        }
    }
}
