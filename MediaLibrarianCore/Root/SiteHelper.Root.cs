namespace MediaLibrarianCore.Helpers
{
    public partial class SiteHelper
    {
        public string ProfileURL
        {
            get { return GetSiteURL("profile.aspx"); }
        }

        public string MembersURL
        {
            get { return GetSiteURL("Members.aspx"); }
        }
    }
}
