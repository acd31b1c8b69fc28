using System;
using System.IO;
using System.Text;
using System.Web;
using System.Web.Caching;
using System.Web.Hosting;

namespace MediaLibrarianCore.Helpers
{
    /// <summary>
    /// File helpers of the web application.
    /// </summary>
    public static partial class FileUtils
    {
        /// <summary>
        /// The text of the file at an app-relative URL (e.g. an e-mail template under ~/App_Data).
        /// With useCache the text is kept in the cache until the file changes.
        /// </summary>
        public static string ReadAllTextFromURL(string url, bool useCache)
        {
            if (String.IsNullOrEmpty(url)) throw new ArgumentNullException("url", "url can't be null");
            string path = HostingEnvironment.MapPath(url);
            if (!useCache)
                return File.ReadAllText(path, Encoding.UTF8);

            string key = "FileUtils.ReadAllTextFromURL:" + path;
            string text = HttpRuntime.Cache[key] as string;
            if (text == null)
            {
                text = File.ReadAllText(path, Encoding.UTF8);
                HttpRuntime.Cache.Insert(key, text, new CacheDependency(path));
            }
            return text;
        }
    }
}
