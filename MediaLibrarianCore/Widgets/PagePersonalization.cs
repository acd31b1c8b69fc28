using System;
using System.ComponentModel;

namespace MediaLibrarianCore
{
    /// <summary>
    /// The saved web parts of one page of a site: their zones, order and settings.
    /// </summary>
    public partial class PagePersonalization
    {
        public PagePersonalization()
        {
            PagePersonalizationID = Guid.NewGuid();
        }

        [DataObjectField(true)]
        public Guid PagePersonalizationID { get; set; }

        public string SiteName { get; set; }

        /// <summary>
        /// The app-relative path of the page ("~/Default.aspx").
        /// </summary>
        public string Path { get; set; }

        public string Data { get; set; }

        public DateTime LastUpdated { get; set; }
    }

    /// <summary>
    /// The saved web parts of the sites' pages.
    /// </summary>
    public sealed partial class PagePersonalizationManager : ORMapperBasedManager<PagePersonalization, Guid>
    {
        private static readonly object _syncLock = new object();
        private static PagePersonalizationManager _instance;

        private PagePersonalizationManager()
        {
        }

        public static PagePersonalizationManager Instance
        {
            get
            {
                if (_instance == null)
                    lock (_syncLock)
                        if (_instance == null)
                            _instance = new PagePersonalizationManager();
                return _instance;
            }
        }

        /// <summary>
        /// The saved web parts of the site's page, or null.
        /// </summary>
        public PagePersonalization Retrieve(string siteName, string path)
        {
            if (siteName == null) throw new ArgumentNullException("siteName", "siteName can't be null");
            if (path == null) throw new ArgumentNullException("path", "path can't be null");
            return QueryScalar("SiteName = @p0 AND Path = @p1", siteName, path);
        }

        /// <summary>
        /// Saves the web parts of the site's page, replacing the ones saved before.
        /// </summary>
        public void Save(string siteName, string path, string data)
        {
            PagePersonalization personalization = Retrieve(siteName, path);
            if (personalization == null)
            {
                personalization = new PagePersonalization();
                personalization.SiteName = siteName;
                personalization.Path = path;
            }
            personalization.Data = data;
            personalization.LastUpdated = DateTime.Now;
            Save(personalization);
        }

        /// <summary>
        /// Drops the saved web parts of the site's page.
        /// </summary>
        public void Reset(string siteName, string path)
        {
            PagePersonalization personalization = Retrieve(siteName, path);
            if (personalization != null)
                Delete(personalization);
        }
    }
}
