namespace MediaLibrarianCore.Helpers
{
    public static partial class URLs
    {
        public const string RootAdminHomeURL = "~/Root/Admin/Default.aspx";

        /// <summary>
        /// The Web.config of the root admin folder; it keeps the root admin's encrypted password
        /// (app setting "RootAdminPassword").
        /// </summary>
        public const string RootAdminWebConfigURL = "~/Root/Admin/Web.config";

        public static partial class Controls
        {
            public const string RootAdminLogoutControlURL = "~/Root/Admin/Controls/Logout.ascx";
        }
    }
}
