using System;
using System.Text;
using System.Web.UI;
using MediaLibrarianCore.Helpers;

namespace MediaLibrarianCore
{
    public partial class Site
    {
        /// <summary>
        /// The author a site names until its owner gives another: the portal.
        /// </summary>
        public static string GetDefaultAuthor()
        {
            return SiteHelper.RootSiteName;
        }
    }
}

namespace MediaLibrarianCore.Helpers
{
    public static partial class TextHelper
    {
        /// <summary>
        /// The text with each letter that starts a word (follows no letter or digit) in upper case.
        /// </summary>
        public static string MakeEachWordToStartWithUpperCase(string text)
        {
            if (String.IsNullOrEmpty(text))
                return text;
            StringBuilder sb = new StringBuilder(text);
            for (int i = 0; i < sb.Length; i++)
                if (i == 0 || !Char.IsLetterOrDigit(sb[i - 1]))
                    sb[i] = Char.ToUpperInvariant(sb[i]);
            return sb.ToString();
        }
    }

    public static partial class ClientScriptHelper
    {
        public const string JQueryToolsScriptURL = "~/js/jquery.tools.js";

        public static void RegisterJQueryToolsInclude(Page page)
        {
            registerInclude(page, "JQueryTools", JQueryToolsScriptURL);
        }
    }
}
