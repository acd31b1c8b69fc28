using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using MediaLibrarianCore.Helpers;

namespace MediaLibrarianCore
{
    /// <summary>
    /// A short message a site posts to the whole portal.
    /// </summary>
    public partial class Announcement
    {
        /// <summary>
        /// How announcements typed on the portal's own pages arrive.
        /// </summary>
        public const string DefaultVia = "Web";

        private Site _siteObject;

        public Announcement()
        {
            CreatedTime = DateTime.Now;
        }

        [DataObjectField(true)]
        public Guid AnnouncementID { get; set; }

        public string SiteName { get; set; }

        public string Description { get; set; }

        public DateTime CreatedTime { get; set; }

        /// <summary>
        /// How the announcement arrived (DefaultVia for the announcements page).
        /// </summary>
        public string Via { get; set; }

        /// <summary>
        /// A private announcement isn't listed.
        /// </summary>
        public bool IsPrivate { get; set; }

        /// <summary>
        /// The site that posted the announcement; setting it sets SiteName.
        /// </summary>
        public Site SiteObject
        {
            get
            {
                if (_siteObject == null && !String.IsNullOrEmpty(SiteName))
                    _siteObject = SiteManager.Instance.Retrieve(SiteName);
                return _siteObject;
            }
            set
            {
                if (value == null) throw new ArgumentNullException("value", "value can't be null");
                _siteObject = value;
                SiteName = value.SiteName;
            }
        }
    }

    /// <summary>
    /// The announcements of the sites.
    /// </summary>
    public sealed partial class AnnouncementManager : ORMapperBasedManager<Announcement, Guid>, IComponentManager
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
        /// The public announcements of the sites that aren't hidden, newest first; all of them
        /// when number is null, else at most number.
        /// </summary>
        public Collection<Announcement> RetrieveForNotHiddenSites(int? number)
        {
            if (number.HasValue && number.Value < 1) throw new ArgumentOutOfRangeException("number", "number must be at least 1");
            return ObjectSpace.GetCollection<Announcement>(
                "IsPrivate = 0 AND SiteName NOT IN (SELECT [SiteName] FROM [Site] WHERE IsHidden = 1)",
                "CreatedTime DESC", number.GetValueOrDefault(0), 0);
        }

        public string GetComponentName(SiteHelper siteHelper)
        {
            return TH.Translate("ComponentNames", "Text_Announcement");
        }
    }
}
