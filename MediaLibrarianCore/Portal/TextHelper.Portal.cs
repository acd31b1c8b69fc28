using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Web.Hosting;
using PrinoRen;

namespace MediaLibrarianCore.Helpers
{
    public static partial class TextHelper
    {
        /// <summary>
        /// The content of the body of the HTML file at the app-relative URL, in the file of the
        /// current UI culture when there is one; empty when there is no file.
        /// </summary>
        public static string GetBodyContentFromURL(string url)
        {
            if (String.IsNullOrEmpty(url)) throw new ArgumentNullException("url", "url can't be null");
            string path = HostingEnvironment.MapPath(LocalizationHelper.GetLocalizedFilePath(url));
            if (!File.Exists(path))
                return String.Empty;
            return GetTagContent(File.ReadAllText(path, Encoding.UTF8), "body");
        }

        /// <summary>
        /// What stands between the first opening tag of the name and its closing tag (tag names
        /// ignore case); the whole text when the tag isn't there.
        /// </summary>
        public static string GetTagContent(string html, string tagName)
        {
            if (html == null) throw new ArgumentNullException("html", "html can't be null");
            if (String.IsNullOrEmpty(tagName)) throw new ArgumentNullException("tagName", "tagName can't be null");
            Match match = Regex.Match(html, String.Format(@"<{0}(\s[^>]*)?>(?<content>.*)</{0}\s*>", Regex.Escape(tagName)),
                                      RegexOptions.IgnoreCase | RegexOptions.Singleline);
            return match.Success ? match.Groups["content"].Value : html;
        }

        /// <summary>
        /// The plain text of HTML.
        /// </summary>
        public static string Html2Text(string html)
        {
            return ConversionHelper.Html2Text(html);
        }
    }
}
