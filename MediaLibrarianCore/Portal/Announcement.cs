using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace MediaLibrarianCore
{
    /// <summary>
    /// A short message a site posts on the portal.
    /// </summary>
    public partial class Announcement
    {
        /// <summary>
        /// The Via of announcements posted by a site's administrator.
        /// </summary>
        public const string DefaultVia = "web";

        [DataObjectField(true)]
        public Guid AnnouncementID { get; set; }

        public string SiteName { get; set; }

        public string Description { get; set; }

        public DateTime CreatedTime { get; set; }

        public bool IsPrivate { get; set; }

        /// <summary>
        /// How the announcement was posted.
        /// </summary>
        public string Via { get; set; }

        public Site SiteObject
        {
            get { return String.IsNullOrEmpty(SiteName) ? null : SiteManager.Instance.Retrieve(SiteName); }
            set { SiteName = value == null ? null : value.SiteName; }
        }
    }

    /// <summary>
    /// The announcements of the sites.
    /// </summary>
    public sealed partial class AnnouncementManager : ORMapperBasedManager<Announcement, Guid>
    {
        private static readonly object _syncLock = new object();
        private static AnnouncementManager _instance;

        private AnnouncementManager()
        {
        }

        public static AnnouncementManager Instance
        {
            get
            {
                if (_instance == null)
                    lock (_syncLock)
                        if (_instance == null)
                            _instance = new AnnouncementManager();
                return _instance;
            }
        }

        /// <summary>
        /// The newest announcements of the sites that are not hidden, at most howMany of them
        /// (all when it is null).
        /// </summary>
        public IList<Announcement> RetrieveForNotHiddenSites(int? howMany)
        {
            if (howMany < 0) throw new ArgumentOutOfRangeException("howMany", "howMany can't be negative");
            return ObjectSpace.GetCollection<Announcement>("SiteName IN (SELECT SiteName FROM [Site] WHERE IsHidden IS NULL OR IsHidden = 0)",
                                                           "CreatedTime DESC", howMany.GetValueOrDefault(0), 0);
        }
    }
}
