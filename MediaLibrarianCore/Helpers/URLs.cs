using System;
using System.Collections.Generic;
using System.Text;
using System.Web;

namespace MediaLibrarianCore.Helpers
{
    /// <summary>
    /// The portal's URLs and URL helpers.
    /// </summary>
    public static partial class URLs
    {
        public const string RootLicenseExpiredURL = "~/Root/License/LicenseExpired.aspx";
        public const string RootLicenseLimitURL = "~/Root/License/LicenseLimit.aspx";
        public const string RootTemplateFolder = "~/_template/Root";
        public const string RootClassifiedsURL = "~/Root/Classifieds.aspx";

        public static partial class Controls
        {
            public const string WindowIFrameURL = "~/Controls/WndIFrame.ascx";
            public const string DemoSiteBannerControlURL = "~/_template/DemoSiteBanner.ascx";
            public const string SubscriptionExpiresBannerControlURL = "~/_template/SubscriptionExpiresBanner.ascx";
        }

        public static partial class Css
        {
            public const string SharedURL = "~/Css/Shared.css";
            public const string SharedWithRootURL = "~/Css/SharedWithRoot.css";
            public const string CommonRootURL = "~/Css/CommonRoot.css";
            public const string HtmlEditorFixesURL = "~/Css/HtmlEditorFixes.css";
        }

        /// <summary>
        /// The text as URL-safe base64 of its UTF-8 bytes, for a query parameter.
        /// </summary>
        public static string EncodeURLSafe(string text)
        {
            if (text == null) throw new ArgumentNullException("text", "text can't be null");
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(text)).TrimEnd('=').Replace('+', '-').Replace('/', '_');
        }

        public static string DecodeURLSafe(string encoded)
        {
            if (encoded == null) throw new ArgumentNullException("encoded", "encoded can't be null");
            string base64 = encoded.Replace('-', '+').Replace('_', '/');
            return Encoding.UTF8.GetString(Convert.FromBase64String(base64.PadRight(base64.Length + (4 - base64.Length % 4) % 4, '=')));
        }

        /// <summary>
        /// The URL with the parameter set (an existing one of the name is replaced); the value is
        /// URL-encoded when asked, else written as given.
        /// </summary>
        public static string AddQueryParameter(string url, string name, string value, bool urlEncodeValue)
        {
            if (url == null) throw new ArgumentNullException("url", "url can't be null");
            if (String.IsNullOrEmpty(name)) throw new ArgumentNullException("name", "name can't be null");
            int question = url.IndexOf('?');
            string path = question < 0 ? url : url.Substring(0, question);
            var parts = new List<string>();
            if (question >= 0)
                foreach (string part in url.Substring(question + 1).Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
                    if (String.Compare(HttpUtility.UrlDecode(part.Split('=')[0]), name, true) != 0)
                        parts.Add(part);
            parts.Add(HttpUtility.UrlEncode(name) + "=" + (urlEncodeValue ? HttpUtility.UrlEncode(value) : value));
            return path + "?" + String.Join("&", parts.ToArray());
        }

        /// <summary>
        /// The members' guide in the root help.
        /// </summary>
        public static string External_MembersGuideURL
        {
            get { return ResolveToExternal("~/Help/Default.aspx"); }
        }

        /// <summary>
        /// The absolute URL of an app-relative one, on the root site's URL from the settings.
        /// </summary>
        public static string ResolveToExternal(string appRelativeUrl)
        {
            if (appRelativeUrl == null) throw new ArgumentNullException("appRelativeUrl", "appRelativeUrl can't be null");
            if (!appRelativeUrl.StartsWith("~/"))
                return appRelativeUrl;
            return ConfigHelper.RootSite.URL + appRelativeUrl.Substring(2);
        }
    }
}
