namespace MediaLibrarianCore.Helpers
{
    /// <summary>
    /// Regular expressions of the portal.
    /// </summary>
    public static class RegExHelper
    {
        public static class Expressions
        {
            /// <summary>
            /// Follows the application path in a URL: a site's folder (any first folder but Root),
            /// captured as "sn", and the rest of that URL up to the next parameter.
            /// </summary>
            public const string Expression_ExtractSiteNameFromURL = @"(?!Root/)(?<sn>[^/?&=]+)/[^&]*";
        }
    }
}
