using System;
using MediaLibrarianCore.Helpers;

namespace MediaLibrarianCore
{
    /// <summary>
    /// The sites of the portal.
    /// </summary>
    public sealed partial class SiteManager : ORMapperBasedManager<Site, string>
    {
        private static readonly object _syncLock = new object();
        private static SiteManager _instance;

        private SiteManager()
        {
        }

        public static SiteManager Instance
        {
            get
            {
                if (_instance == null)
                    lock (_syncLock)
                        if (_instance == null)
                            _instance = new SiteManager();
                return _instance;
            }
        }

        /// <summary>
        /// The number of sites of the portal.
        /// </summary>
        public int GetTotalNumber()
        {
            return Count(null);
        }

        /// <summary>
        /// Gives a site without a subscription level the free default level, when there is one
        /// that isn't retired.
        /// </summary>
        public void AssignFreeSubscriptionLevelWhenPossible(Site site)
        {
            if (site == null) throw new ArgumentNullException("site", "site can't be null");
            if (!String.IsNullOrEmpty(site.SubscriptionLevelID))
                return;
            SubscriptionLevel level = SubscriptionLevelManager.Instance.GetFreeDefaultLevel();
            if (level == null)
                return;
            site.SubscriptionLevelID = level.SubscriptionLevelID;
            site.SubscriptionEnds = null;
            Save(site);
        }
    }

    /// <summary>
    /// The subscription levels of the portal.
    /// </summary>
    public sealed partial class SubscriptionLevelManager : ORMapperBasedManager<SubscriptionLevel, string>
    {
        private static readonly object _syncLock = new object();
        private static SubscriptionLevelManager _instance;

        private SubscriptionLevelManager()
        {
        }

        public static SubscriptionLevelManager Instance
        {
            get
            {
                if (_instance == null)
                    lock (_syncLock)
                        if (_instance == null)
                            _instance = new SubscriptionLevelManager();
                return _instance;
            }
        }

        /// <summary>
        /// The free default level that isn't retired, or null.
        /// </summary>
        public SubscriptionLevel GetFreeDefaultLevel()
        {
            return RetrieveScalar("IsDefault = 1 AND IsFree = 1 AND IsRetired = 0");
        }
    }

    /// <summary>
    /// The media of the sites.
    /// </summary>
    public sealed partial class MediaManager : ORMapperBasedManager<Media, Guid>
    {
        private static readonly object _syncLock = new object();
        private static MediaManager _instance;

        private MediaManager()
        {
        }

        public static MediaManager Instance
        {
            get
            {
                if (_instance == null)
                    lock (_syncLock)
                        if (_instance == null)
                            _instance = new MediaManager();
                return _instance;
            }
        }
    }

    /// <summary>
    /// The media categories of the sites.
    /// </summary>
    public sealed partial class MediaCategoryManager : ORMapperBasedManager<MediaCategory, Guid>
    {
        private static readonly object _syncLock = new object();
        private static MediaCategoryManager _instance;

        private MediaCategoryManager()
        {
        }

        public static MediaCategoryManager Instance
        {
            get
            {
                if (_instance == null)
                    lock (_syncLock)
                        if (_instance == null)
                            _instance = new MediaCategoryManager();
                return _instance;
            }
        }
    }

    /// <summary>
    /// The blog posts of the sites.
    /// </summary>
    public sealed partial class BlogPostManager : ORMapperBasedManager<BlogPost, Guid>
    {
        private static readonly object _syncLock = new object();
        private static BlogPostManager _instance;

        private BlogPostManager()
        {
        }

        public static BlogPostManager Instance
        {
            get
            {
                if (_instance == null)
                    lock (_syncLock)
                        if (_instance == null)
                            _instance = new BlogPostManager();
                return _instance;
            }
        }
    }

    /// <summary>
    /// The classified ads of the sites.
    /// </summary>
    public sealed partial class ClassifiedManager : ORMapperBasedManager<Classified, Guid>
    {
        private static readonly object _syncLock = new object();
        private static ClassifiedManager _instance;

        private ClassifiedManager()
        {
        }

        public static ClassifiedManager Instance
        {
            get
            {
                if (_instance == null)
                    lock (_syncLock)
                        if (_instance == null)
                            _instance = new ClassifiedManager();
                return _instance;
            }
        }
    }

    /// <summary>
    /// The forms of the sites.
    /// </summary>
    public sealed partial class FormManager : ORMapperBasedManager<Form, Guid>
    {
        private static readonly object _syncLock = new object();
        private static FormManager _instance;

        private FormManager()
        {
        }

        public static FormManager Instance
        {
            get
            {
                if (_instance == null)
                    lock (_syncLock)
                        if (_instance == null)
                            _instance = new FormManager();
                return _instance;
            }
        }
    }

    /// <summary>
    /// Names of the actions of a site, used as keys.
    /// </summary>
    public static class SiteActions
    {
        /// <summary>
        /// The header image of a site (with the site name appended).
        /// </summary>
        public const string HeaderImageControl = "HeaderImage_";
    }

    /// <summary>
    /// The portal's event log.
    /// </summary>
    public sealed partial class EventLogManager : ORMapperBasedManager<EventLog, Guid>
    {
        private static readonly object _syncLock = new object();
        private static EventLogManager _instance;

        private EventLogManager()
        {
        }

        public static EventLogManager Instance
        {
            get
            {
                if (_instance == null)
                    lock (_syncLock)
                        if (_instance == null)
                            _instance = new EventLogManager();
                return _instance;
            }
        }

        /// <summary>
        /// Writes an entry: where it comes from, its type, the event, the user (may be null) and
        /// its description.
        /// </summary>
        public EventLog WriteEntry(string source, EventLogType type, string eventName, string userName, string description)
        {
            EventLog entry = ObjectSpace.GetObject<EventLog>();
            entry.Created = DateTime.Now;
            entry.Source = source;
            entry.Type = type;
            entry.Event = eventName;
            entry.UserName = userName;
            entry.Description = description;
            Save(entry, true);
            return entry;
        }

        public EventLog WriteEntry(string source, EventLogType type, string userName, string description)
        {
            return WriteEntry(source, type, null, userName, description);
        }
    }
}
