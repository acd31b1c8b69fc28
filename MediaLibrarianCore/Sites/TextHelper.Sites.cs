using System;
using System.Text.RegularExpressions;

namespace MediaLibrarianCore.Helpers
{
    public static partial class TextHelper
    {
        private static readonly Regex _body = new Regex("<body[^>]*>(.*)</body>", RegexOptions.IgnoreCase | RegexOptions.Singleline);

        /// <summary>
        /// What the body of the HTML file at the app-relative URL holds (the file of the current
        /// UI culture when there is one); the whole text when it has no body tag.
        /// </summary>
        public static string GetBodyContentFromURL(string url)
        {
            if (String.IsNullOrEmpty(url)) throw new ArgumentNullException("url", "url can't be null");
            string html = FileUtils.ReadAllTextFromURL(LocalizationHelper.GetLocalizedFilePath(url), true);
            Match body = _body.Match(html);
            return body.Success ? body.Groups[1].Value : html;
        }
    }
}
