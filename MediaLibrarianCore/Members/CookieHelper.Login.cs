using System;
using System.Web;

namespace MediaLibrarianCore.Helpers
{
    public static partial class CookieHelper
    {
        /// <summary>
        /// The cookie the login page gives the browser to learn whether it sends cookies back.
        /// </summary>
        public const string SampleCookieName = "MediaLibrarian.SampleCookie";

        /// <summary>
        /// Whether the login page checks that the browser sends cookies back before it logs in.
        /// </summary>
        public static bool Login_CheckIfCookiesAreEnabled
        {
            get { return ConfigHelper.GetAppSettingOrDefaultBool("MediaLibrarian.Login.CheckIfCookiesAreEnabled", true); }
        }

        public static void SaveSampleCookie()
        {
            HttpContext.Current.Response.Cookies.Add(new HttpCookie(SampleCookieName, "1") { HttpOnly = true });
        }

        /// <summary>
        /// Sends the browser that did not send back the sample cookie to the page asking for
        /// cookies, as no login could hold without them.
        /// </summary>
        public static void CheckSampleCookie()
        {
            if (HttpContext.Current.Request.Cookies[SampleCookieName] == null)
                HttpContext.Current.Response.Redirect(URLs.RootNoCookiesURL);
        }
    }

    public static partial class URLs
    {
        public const string RootNoCookiesURL = "~/Root/NoCookies.aspx";
    }

    public partial class SiteHelper
    {
        /// <summary>
        /// The absolute URL of the page approving a new member, with {0} for the member's
        /// encrypted id.
        /// </summary>
        public string External_ApproveWithParameter
        {
            get { return URLs.ResolveToExternal(GetSiteURL("Approve.aspx?" + Constants.CHUserGuid + "={0}")); }
        }
    }
}
