using System;
using System.Web;

namespace MediaLibrarianCore.Helpers
{
    /// <summary>
    /// The portal's URLs and URL helpers.
    /// </summary>
    public static class URLs
    {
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
