namespace MediaLibrarianCore.Helpers
{
    /// <summary>
    /// Placeholders of the e-mail templates, as regular expressions.
    /// </summary>
    public static class RegexReplacementVariables
    {
        public const string UserName = "%UserName%";
        public const string PasswordNote = "%PasswordNote%";
        public const string SiteName = "%SiteName%";
        public const string ChangePasswordURL = "%ChangePasswordURL%";
        public const string SiteTopURL = "%HomeURL%";
        public const string MemberLocatorApplication = "%RootSiteName%";
        public const string RetrievePasswordURL = "%RetrievePasswordURL%";
        public const string MembersGuideURL = "%MembersGuide%";
    }
}
