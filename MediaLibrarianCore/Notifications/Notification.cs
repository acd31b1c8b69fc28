using System;
using System.ComponentModel;

namespace MediaLibrarianCore
{
    /// <summary>
    /// The kinds of notification the portal sends. The name of a value is also the name of its
    /// message template file (~/App_Data/Notifications/{Serial}.xml).
    /// </summary>
    public enum NotificationSerial
    {
        MediaFeedback = 0,
        NewBlogPostFeedback = 1,
        ClassifiedFeedback = 2,
        MediaRating = 3,
        UserJoinedOnlyInfo = 4,
        UserJoinedApprovalNeeded = 5,
        NewBlogPost = 6,
        NewMedia = 7,
        NewFunFact = 8
    }

    /// <summary>
    /// Who of a site's members gets a notification.
    /// </summary>
    public enum NotificationRecipient
    {
        AnyUser = 0,
        AnyAdmin = 1
    }

    /// <summary>
    /// A notification of a site: what is sent (serial and template), to whom, and whether it is
    /// sent at all. The portal's built-in notifications are made in code; a site's own version of
    /// one is stored.
    /// </summary>
    public partial class Notification
    {
        private MessageTemplate _messageTemplateObject;

        public Notification()
        {
        }

        /// <summary>
        /// Creates a notification, with a new key when asked.
        /// </summary>
        public Notification(bool createNewID)
        {
            if (createNewID)
                NotificationID = Guid.NewGuid();
        }

        [DataObjectField(true)]
        public Guid NotificationID { get; set; }

        public string SiteName { get; set; }

        public NotificationSerial Serial { get; set; }

        public NotificationRecipient Recipient { get; set; }

        public string Name { get; set; }

        public bool IsDisabled { get; set; }

        /// <summary>
        /// Whether the notification goes out to the members (sent by the scheduled job), not in
        /// to the site's admins.
        /// </summary>
        public bool IsOutbound { get; set; }

        /// <summary>
        /// The site's own template; null for the template file of the serial.
        /// </summary>
        public Guid? MessageTemplateID { get; set; }

        public Site SiteObject
        {
            get { return SiteName == null ? null : SiteManager.Instance.Retrieve(SiteName); }
            set { SiteName = value == null ? null : value.SiteName; }
        }

        /// <summary>
        /// The template of the mail; setting it sets MessageTemplateID.
        /// </summary>
        public MessageTemplate MessageTemplateObject
        {
            get
            {
                if (_messageTemplateObject == null && MessageTemplateID.HasValue)
                    _messageTemplateObject = MessageTemplateManager.Instance.Retrieve(MessageTemplateID.Value);
                return _messageTemplateObject;
            }
            set
            {
                _messageTemplateObject = value;
                MessageTemplateID = value == null ? (Guid?)null : value.MessageTemplateID;
            }
        }

        public override string ToString()
        {
            return String.Format("{0} to {1}", Serial, Recipient);
        }
    }

    /// <summary>
    /// The subject and body of a mail, with [[...]] placeholders filled when it is sent.
    /// </summary>
    public partial class MessageTemplate
    {
        public MessageTemplate()
        {
        }

        /// <summary>
        /// Creates a template, with a new key when asked.
        /// </summary>
        public MessageTemplate(bool createNewID)
        {
            if (createNewID)
                MessageTemplateID = Guid.NewGuid();
        }

        [DataObjectField(true)]
        public Guid MessageTemplateID { get; set; }

        public string Subject { get; set; }

        public string Body { get; set; }

        public bool? IsBodyHtml { get; set; }
    }

    /// <summary>
    /// An outbound notification of a site waiting to be sent by the scheduled job.
    /// </summary>
    public partial class NotificationQueueItem
    {
        [DataObjectField(true)]
        public Guid NotificationQueueItemID { get; set; }

        public string SiteName { get; set; }

        public NotificationSerial Serial { get; set; }

        public DateTime Created { get; set; }
    }
}
