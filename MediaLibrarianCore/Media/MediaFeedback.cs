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
