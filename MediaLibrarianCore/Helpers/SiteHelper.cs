using System;
using System.IO;
using System.Web;
using System.Web.Hosting;

namespace MediaLibrarianCore.Helpers
{
    /// <summary>
    /// The member site of a request and its URLs. A site's pages are reached as
    /// "~/{SiteName}/{page}"; SiteUrlModule rewrites them to the page at the application root and
    /// keeps the site name for the request.
    /// </summary>
    public partial class SiteHelper
    {
        #region constants

        /// <summary>
        /// Context item of the site name found for the current request.
        /// </summary>
        public const string ContextSiteName = "MediaLibrarian.SiteName";

        /// <summary>
        /// Query parameter that carries the site name (e.g. to the login page).
        /// </summary>
        public const string QuerySiteName = "sn";

        /// <summary>
        /// Context item set when a page changed the title the master page shows.
        /// </summary>
        public const string ContextTitleChanged = "MediaLibrarian.TitleChanged";

        #endregion

        private readonly string _siteName;
        private Site _siteObject;

        /// <summary>
        /// The helper of the current request's site.
        /// </summary>
        public SiteHelper() : this(GetCurrentSiteName())
        {
        }

        public SiteHelper(string siteName)
        {
            _siteName = siteName;
        }

        #region properties

        public string SiteName
        {
            get { return _siteName; }
        }

        /// <summary>
        /// The stored site, or null when the name is empty or unknown.
        /// </summary>
        public Site SiteObject
        {
            get
            {
                if (_siteObject == null && !String.IsNullOrEmpty(_siteName))
                    _siteObject = SiteManager.Instance.Retrieve(_siteName);
                return _siteObject;
            }
        }

        /// <summary>
        /// The app-relative home page of the site, "~/{SiteName}/".
        /// </summary>
        public string HomeURL
        {
            get { return GetSiteURL(String.Empty); }
        }

        public string External_HomeURL
        {
            get { return URLs.ResolveToExternal(HomeURL); }
        }

        public string ChangePasswordURL
        {
            get { return GetSiteURL("ChangePassword.aspx"); }
        }

        public string External_ChangePasswordURL
        {
            get { return URLs.ResolveToExternal(ChangePasswordURL); }
        }

        public string RetrievePasswordURL
        {
            get { return GetSiteURL("RetrievePassword.aspx"); }
        }

        public string External_RetrievePasswordURL
        {
            get { return URLs.ResolveToExternal(RetrievePasswordURL); }
        }

        public string SubscribeURL
        {
            get { return GetSiteURL("subscribe.aspx"); }
        }

        public string SubscriptionExpiredURL
        {
            get { return GetSiteURL("SubscriptionExpired.aspx"); }
        }

        public string ContentPages_SetupSiteURL
        {
            get { return GetSiteURL("ContentPages/SetupSite.aspx"); }
        }

        #endregion

        /// <summary>
        /// The app-relative URL of a page of the site.
        /// </summary>
        public string GetSiteURL(string page)
        {
            return String.Format("~/{0}/{1}", _siteName, page);
        }

        #region static members

        /// <summary>
        /// The root portal's name.
        /// </summary>
        public static string RootSiteName
        {
            get { return ConfigHelper.RootSite.Name; }
        }

        /// <summary>
        /// The site of the current request: the one SiteUrlModule found in the URL's first
        /// folder, else the "sn" query parameter; null outside a site.
        /// </summary>
        public static string GetCurrentSiteName()
        {
            HttpContext context = HttpContext.Current;
            if (context == null)
                return null;
            string siteName = context.Items[ContextSiteName] as string;
            if (String.IsNullOrEmpty(siteName))
                siteName = context.Request.QueryString[QuerySiteName];
            return String.IsNullOrEmpty(siteName) ? null : siteName;
        }

        public static Site GetCurrentSiteObject()
        {
            string siteName = GetCurrentSiteName();
            return siteName == null ? null : SiteManager.Instance.Retrieve(siteName);
        }

        /// <summary>
        /// The site name in the first folder of an app-relative path ("~/name/..."), or null when
        /// that folder is the root portal's (Root) or exists in the web application (Admin,
        /// Controls ...).
        /// </summary>
        public static string ExtractSiteNameFromPath(string appRelativePath, out string pathInSite)
        {
            pathInSite = null;
            if (String.IsNullOrEmpty(appRelativePath) || !appRelativePath.StartsWith("~/"))
                return null;
            string rest = appRelativePath.Substring(2);
            int slash = rest.IndexOf('/');
            if (slash <= 0)
                return null;
            string first = rest.Substring(0, slash);
            if (String.Compare(first, "Root", true) == 0)
                return null;
            string physical = HostingEnvironment.MapPath("~/" + first);
            if (physical == null || Directory.Exists(physical) || File.Exists(physical))
                return null;
            pathInSite = "~/" + rest.Substring(slash + 1);
            return first;
        }

        #endregion
    }
}
