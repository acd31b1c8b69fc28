using System;
using System.Web.UI;

namespace MediaLibrarianCore.Helpers
{
    /// <summary>
    /// Script files shared by the portal's pages, each included once per page.
    /// </summary>
    public static partial class ClientScriptHelper
    {
        public const string CommonScriptURL = "~/js/common.js";
        public const string JQueryScriptURL = "~/js/jquery.js";

        public static void RegisterCommonScriptInclude(Page page)
        {
            registerInclude(page, "CommonScript", CommonScriptURL);
        }

        public static void RegisterJQueryInclude(Page page)
        {
            registerInclude(page, "JQuery", JQueryScriptURL);
        }

        private static void registerInclude(Page page, string key, string url)
        {
            if (page == null) throw new ArgumentNullException("page", "page can't be null");
            if (!page.ClientScript.IsClientScriptIncludeRegistered(typeof(ClientScriptHelper), key))
                page.ClientScript.RegisterClientScriptInclude(typeof(ClientScriptHelper), key, page.ResolveUrl(url));
        }
    }
}
