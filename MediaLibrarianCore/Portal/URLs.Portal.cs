using System;

namespace MediaLibrarianCore.Helpers
{
    public static partial class URLs
    {
        public const string RootHomeURL = "~/Root/Default.aspx";
        public const string RootTOSURL = "~/Root/TOS.aspx";
        public const string RootCreateSiteURL = "~/Root/Create.aspx";

        /// <summary>
        /// The client URL of a media file given by its app-relative path; empty for no path.
        /// </summary>
        public static string ResolveMediaFilePath(this string filePath, System.Web.UI.Control control)
        {
            if (control == null) throw new ArgumentNullException("control", "control can't be null");
            return String.IsNullOrEmpty(filePath) ? String.Empty : control.ResolveUrl(filePath);
        }

        /// <summary>
        /// The URL without its query string.
        /// </summary>
        public static string RemoveQueryString(string url)
        {
            if (url == null) throw new ArgumentNullException("url", "url can't be null");
            int question = url.IndexOf('?');
            return question < 0 ? url : url.Substring(0, question);
        }
    }
}
