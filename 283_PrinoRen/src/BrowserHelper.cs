using System;
using System.Web;

namespace PrinoRen
{
    /// <summary>
    /// Contains helper methods for determinting browser capabilities.
    /// </summary>
    public static class BrowserHelper
    {
        static BrowserHelper()
        {
            // This runs once per application domain, on first use. If that use is outside a
            // request, the type fails to initialise and stays unusable.
            if (HttpContext.Current == null) throw new InvalidOperationException("Cannot create BrowserHelper outside the context of a web request");
        }

        /// <returns>The version of the user's browser, if they are using IE or null if they are not using IE.</returns>
        public static Version GetIEVersion()
        {
            HttpBrowserCapabilities browser = HttpContext.Current.Request.Browser;
            // Only the exact name "IE" counts. The minor version is truncated to an int, so 0.5
            // becomes 0.
            if (browser.Browser == "IE")
                return new Version(browser.MajorVersion, (int)browser.MinorVersion);
            else
                return null;
        }

        /// <returns>True if the user is using Internet Explorer version 7, else false.</returns>
        public static bool IsIE7()
        {
            Version ieVersion = GetIEVersion();
            if (ieVersion == null) return false;
            return ieVersion.Major == 7;
        }

        /// <returns>True if the user is using Internet Explorer version 7 or less, else false.</returns>
        public static bool IsIELessThan8()
        {
            Version ieVersion = GetIEVersion();
            if (ieVersion == null) return false;
            return ieVersion.Major <= 7;
        }
    }
}
