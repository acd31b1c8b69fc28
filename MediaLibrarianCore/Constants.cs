namespace MediaLibrarianCore
{
    /// <summary>
    /// Query parameter names and fixed texts shared by the portal (the query names match
    /// QueryParams of the web code).
    /// </summary>
    public static partial class Constants
    {
        public const string CHUserGuid = "uid";
        public const string CHFormGuid = "FormID";
        public const string CHClassifiedGuid = "ClassifiedID";
        public const string CHBlogPostGuid = "BlogPostID";
        public const string CHMediaGuid = "MediaID";
        public const string CHMediaCategoryGuid = "MediaCategoryID";
        public const string CHCustomerID = "CustomerID";
        public const string CHSubscriptionLevelID = "SubscriptionLevelID";
        public const string CHUICulture = "uiculture";
        public const string CHHelpTopicID = "htid";
        public const string CHVideoTitle = "vt";

        /// <summary>
        /// The uiculture value that follows the browser's languages.
        /// </summary>
        public const string UICultureAutoValue = "auto";

        public static class ExceptionMessages
        {
            public const string ObjectCanBeUsedOnlyInWebApplicationsMessage = "This object can be used only in web applications (HttpContext.Current is null).";
        }
    }
}
