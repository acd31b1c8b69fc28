using System;
using System.ComponentModel;

namespace MediaLibrarianCore
{
    /// <summary>
    /// A member's comment on a media.
    /// </summary>
    public partial class MediaFeedback
    {
        [DataObjectField(true)]
        public Guid MediaFeedbackID { get; set; }
    }

    /// <summary>
    /// A member's rating of a media.
    /// </summary>
    public partial class MediaRating
    {
        /// <summary>
        /// The member who rated.
        /// </summary>
        public Guid? MembershipID { get; set; }
    }

    /// <summary>
    /// The comments on the sites' media.
    /// </summary>
    public sealed partial class MediaFeedbackManager : ORMapperBasedManager<MediaFeedback, Guid>
    {
        private static readonly object _syncLock = new object();
        private static MediaFeedbackManager _instance;

        private MediaFeedbackManager()
        {
        }

        public static MediaFeedbackManager Instance
        {
            get
            {
                if (_instance == null)
                    lock (_syncLock)
                        if (_instance == null)
                            _instance = new MediaFeedbackManager();
                return _instance;
            }
        }

        /// <summary>
        /// How many comments the member wrote.
        /// </summary>
        public int GetNumberOfFeedbackByUser(Guid userID)
        {
            return Query("MembershipID = @p0", null, userID).Count;
        }

        /// <summary>
        /// Deletes the comment with the key; nothing when there is none.
        /// </summary>
        public void DeleteByKey(Guid mediaFeedbackID)
        {
            MediaFeedback feedback = Retrieve(mediaFeedbackID);
            if (feedback != null)
                Delete(feedback);
        }
    }

    public sealed partial class MediaManager
    {
        /// <summary>
        /// The event that members who subscribe to a media's comments observe (ObserverManager).
        /// </summary>
        public const string FeedbackEventName = "New_Media_Feedback";

        /// <summary>
        /// Adds a comment to the media, from the member or else from the visitor's name, e-mail and
        /// website; subscribe says whether the writer is mailed the media's next comments.
        /// </summary>
        public MediaFeedback SubmitFeedbackForMedia(Media media, string comments, User user, string name, string email, string website, bool subscribe)
        {
            if (media == null) throw new ArgumentNullException("media", "media can't be null");
            if (String.IsNullOrEmpty(comments)) throw new ArgumentNullException("comments", "comments can't be null");

            MediaFeedback feedback = new MediaFeedback
            {
                MediaFeedbackID = Guid.NewGuid(),
                MediaID = media.MediaID,
                SiteName = media.SiteName
            };
            feedback.SetWriter(user, name, email, website, comments);
            MediaFeedbackManager.Instance.Save(feedback);
            ObserverManager.Instance.ObserveAfterComment(media.MediaID, FeedbackEventName, user, email, subscribe);
            return feedback;
        }
    }

    /// <summary>
    /// The ratings of the sites' media.
    /// </summary>
    public sealed partial class MediaRatingManager
    {
        /// <summary>
        /// How many media the member rated.
        /// </summary>
        public int GetNumberOfRatingsByUser(Guid userID)
        {
            return Query("MembershipID = @p0", null, userID).Count;
        }
    }
}
