using System;
using System.ComponentModel;
using System.Web;
using System.Web.Caching;

namespace MediaLibrarianCore
{
    /// <summary>
    /// A site's own title for one of its menu's tabs, or the tab hidden; the tab is known by the
    /// path it links to.
    /// </summary>
    public partial class CustomPage
    {
        public CustomPage()
        {
        }

        /// <summary>
        /// With isNew the page gets its new ID at once.
        /// </summary>
        public CustomPage(bool isNew)
        {
            if (isNew)
                CustomPageID = Guid.NewGuid();
        }

        [DataObjectField(true)]
        public Guid CustomPageID { get; set; }

        public string SiteName { get; set; }

        public string Path { get; set; }

        public string Title { get; set; }

        public bool Hide { get; set; }
    }

    /// <summary>
    /// The sites' custom menu tabs; the ones read for the menu are cached until their key is
    /// removed from the cache.
    /// </summary>
    public sealed partial class CustomPageManager : ORMapperBasedManager<CustomPage, Guid>
    {
        private static readonly object _syncLock = new object();
        private static CustomPageManager _instance;

        private CustomPageManager()
        {
        }

        public static CustomPageManager Instance
        {
            get
            {
                if (_instance == null)
                    lock (_syncLock)
                        if (_instance == null)
                            _instance = new CustomPageManager();
                return _instance;
            }
        }

        /// <summary>
        /// The site's custom page for the path, or null.
        /// </summary>
        public CustomPage Retrieve(string path, string siteName)
        {
            if (path == null) throw new ArgumentNullException("path", "path can't be null");
            return siteName == null ? null : QueryScalar("Path = @p0 COLLATE NOCASE AND SiteName = @p1 COLLATE NOCASE", path, siteName);
        }

        /// <summary>
        /// Retrieve through the cache, under GetCacheKey(path, siteName); a path without a custom
        /// page is looked up again each time.
        /// </summary>
        public CustomPage RetrieveCached(string path, string siteName)
        {
            string key = GetCacheKey(path, siteName);
            CustomPage customPage = HttpRuntime.Cache[key] as CustomPage;
            if (customPage == null)
            {
                customPage = Retrieve(path, siteName);
                if (customPage != null)
                    HttpRuntime.Cache.Insert(key, customPage, null, Cache.NoAbsoluteExpiration, TimeSpan.FromMinutes(20));
            }
            return customPage;
        }

        public string GetCacheKey(string path, string siteName)
        {
            if (path == null) throw new ArgumentNullException("path", "path can't be null");
            return String.Format("CustomPage:{0}:{1}", siteName, path).ToLowerInvariant();
        }
    }
}
