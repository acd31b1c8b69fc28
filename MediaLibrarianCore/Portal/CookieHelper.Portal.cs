using System;
using System.Web;

namespace MediaLibrarianCore.Helpers
{
    /// <summary>
    /// The portal's cookies.
    /// </summary>
    public static partial class CookieHelper
    {
        /// <summary>
        /// The cookie that remembers the demo site a visitor was given.
        /// </summary>
        public const string DemoSiteCookieName = "MediaLibrarian.DemoSite";

        /// <summary>
        /// The demo site named by the request's cookie, or null.
        /// </summary>
        public static string GetDemoSiteNameFromCookie()
        {
            HttpCookie cookie = HttpContext.Current.Request.Cookies[DemoSiteCookieName];
            return cookie == null || String.IsNullOrEmpty(cookie.Value) ? null : cookie.Value;
        }

        /// <summary>
        /// Remembers the demo site for as long as it is kept.
        /// </summary>
        public static void SaveDemoSiteCookie(Site demoSite)
        {
            if (demoSite == null) throw new ArgumentNullException("demoSite", "demoSite can't be null");
            HttpCookie cookie = new HttpCookie(DemoSiteCookieName, demoSite.SiteName);
            cookie.Expires = demoSite.Created.AddHours(ConfigHelper.RootSite.DemoSiteLifetimeInHours);
            cookie.HttpOnly = true;
            HttpContext.Current.Response.Cookies.Add(cookie);
        }
    }
}
