namespace MediaLibrarianCore.Helpers
{
    public partial class SiteHelper
    {
        /// <summary>
        /// The page where the site's administrator edits its settings.
        /// </summary>
        public string AdminURL
        {
            get { return GetSiteURL("Admin/EditSite.aspx"); }
        }

        public string Admin_UploadPicturesURL
        {
            get { return GetSiteURL("Admin/UploadPictures.aspx"); }
        }

        public string FunFactsURL
        {
            get { return GetSiteURL("FunFacts/Default.aspx"); }
        }
    }
}
