using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Xml.Linq;

namespace MediaLibrarianCore
{
    /// <summary>
    /// The sites' own versions of the notifications.
    /// </summary>
    public sealed partial class NotificationManager : ORMapperBasedManager<Notification, Guid>
    {
        private static readonly object _syncLock = new object();
        private static NotificationManager _instance;

        private NotificationManager()
        {
        }

        public static NotificationManager Instance
        {
            get
            {
                if (_instance == null)
                    lock (_syncLock)
                        if (_instance == null)
                            _instance = new NotificationManager();
                return _instance;
            }
        }

        /// <summary>
        /// The manager of the component a notification of the serial tells about.
        /// </summary>
        public IComponentManager CreateComponentManager(NotificationSerial serial)
        {
            switch (serial)
            {
                case NotificationSerial.MediaFeedback:
                case NotificationSerial.MediaRating:
                case NotificationSerial.NewMedia:
                    return MediaManager.Instance;
                case NotificationSerial.NewBlogPostFeedback:
                case NotificationSerial.NewBlogPost:
                    return BlogPostManager.Instance;
                case NotificationSerial.ClassifiedFeedback:
                    return ClassifiedManager.Instance;
                case NotificationSerial.NewFunFact:
                    return FunFactManager.Instance;
                case NotificationSerial.UserJoinedOnlyInfo:
                case NotificationSerial.UserJoinedApprovalNeeded:
                    return UserManager.Instance;
                default:
                    throw new NotSupportedException(String.Format("Notifications of serial {0} have no component.", serial));
            }
        }
    }

    /// <summary>
    /// The message templates of the mails.
    /// </summary>
    public sealed partial class MessageTemplateManager : ORMapperBasedManager<MessageTemplate, Guid>
    {
        private static readonly object _syncLock = new object();
        private static MessageTemplateManager _instance;

        private MessageTemplateManager()
        {
        }

        public static MessageTemplateManager Instance
        {
            get
            {
                if (_instance == null)
                    lock (_syncLock)
                        if (_instance == null)
                            _instance = new MessageTemplateManager();
                return _instance;
            }
        }

        /// <summary>
        /// A new template (with a new key) read from an XML file whose root holds the elements
        /// Subject, Body and IsBodyHtml; it is also saved when persist is true.
        /// </summary>
        /// <exception cref="FileNotFoundException">The file doesn't exist.</exception>
        public MessageTemplate CreateFromXmlFile(string path, bool persist)
        {
            if (path == null) throw new ArgumentNullException("path", "path can't be null");
            XElement root = XDocument.Load(path).Root;
            MessageTemplate template = new MessageTemplate(true);
            template.Subject = (string)root.Element("Subject");
            template.Body = (string)root.Element("Body");
            template.IsBodyHtml = (bool?)root.Element("IsBodyHtml");
            if (persist)
                Save(template);
            return template;
        }
    }

    /// <summary>
    /// The queue of outbound notifications the scheduled job sends.
    /// </summary>
    public sealed partial class NotificationQueueItemManager : ORMapperBasedManager<NotificationQueueItem, Guid>
    {
        private static readonly object _syncLock = new object();
        private static NotificationQueueItemManager _instance;

        private NotificationQueueItemManager()
        {
        }

        public static NotificationQueueItemManager Instance
        {
            get
            {
                if (_instance == null)
                    lock (_syncLock)
                        if (_instance == null)
                            _instance = new NotificationQueueItemManager();
                return _instance;
            }
        }

        /// <summary>
        /// Queues a notification of the serial for the site, unless one is already waiting: the
        /// mail names no item, so one mail tells of all the content added since the last run.
        /// </summary>
        public void Enqueue(NotificationSerial serial, string siteName)
        {
            lock (_syncLock)
            {
                if (QueryScalar("Serial = @p0 AND SiteName IS @p1", serial, siteName) != null)
                    return;
                NotificationQueueItem item = ObjectSpace.GetObject<NotificationQueueItem>();
                item.Serial = serial;
                item.SiteName = siteName;
                item.Created = DateTime.Now;
                Save(item);
            }
        }

        /// <summary>
        /// Takes the oldest item off the queue; null when the queue is empty.
        /// </summary>
        public NotificationQueueItem Dequeue()
        {
            lock (_syncLock)
            {
                Collection<NotificationQueueItem> oldest = ObjectSpace.GetCollection<NotificationQueueItem>(null, "Created", 1, 0);
                if (oldest.Count == 0)
                    return null;
                Delete(oldest[0]);
                return oldest[0];
            }
        }
    }
}
