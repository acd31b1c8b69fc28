using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace MediaLibrarianCore
{
    public sealed partial class ClassifiedManager
    {
        /// <summary>
        /// The event that members who subscribe to an ad's comments observe (ObserverManager).
        /// </summary>
        public const string FeedbackEventName = "New_Classified_Feedback";

        /// <summary>
        /// Saves the ad; a new one gets its creation time, every one the time of the change.
        /// </summary>
        public override void Save(Classified instance, bool persistChanges)
        {
            if (instance == null) throw new ArgumentNullException("instance", "instance can't be null");
            if (instance.CreatedTime == DateTime.MinValue)
                instance.CreatedTime = DateTime.Now;
            instance.UpdatedTime = DateTime.Now;
            base.Save(instance, persistChanges);
        }

        /// <summary>
        /// One page (pageIndex from 0) of the ads matching the where clause; totalCount gets the
        /// number of all of them.
        /// </summary>
        public Collection<Classified> RetrievePage(string whereClause, string sortClause, int pageSize, int pageIndex, ref int totalCount)
        {
            totalCount = ObjectSpace.GetObjectCount<Classified>(whereClause);
            return ObjectSpace.GetCollection<Classified>(whereClause, sortClause, pageSize, pageIndex);
        }

        /// <summary>
        /// Counts one more view of the ad and saves it (its time of change stays); returns the
        /// views so far.
        /// </summary>
        public int IncreaseViewNumber(Classified classified)
        {
            if (classified == null) throw new ArgumentNullException("classified", "classified can't be null");
            classified.Views = classified.Views.GetValueOrDefault() + 1;
            base.Save(classified, true);
            return classified.Views.Value;
        }

        /// <summary>
        /// Adds a comment to the ad, from the member or else from the visitor's name, e-mail and
        /// website; subscribe says whether the writer is mailed the ad's next comments.
        /// </summary>
        public ClassifiedFeedback SubmitFeedbackForClassified(Classified classified, string comments, User user, string name, string email, string website, bool subscribe)
        {
            if (classified == null) throw new ArgumentNullException("classified", "classified can't be null");
            if (String.IsNullOrEmpty(comments)) throw new ArgumentNullException("comments", "comments can't be null");

            ClassifiedFeedback feedback = new ClassifiedFeedback
            {
                ClassifiedFeedbackID = Guid.NewGuid(),
                ClassifiedID = classified.ClassifiedID,
                SiteName = classified.SiteName
            };
            feedback.SetWriter(user, name, email, website, comments);
            ClassifiedFeedbackManager.Instance.Save(feedback);
            ObserverManager.Instance.ObserveAfterComment(classified.ClassifiedID, FeedbackEventName, user, email, subscribe);
            return feedback;
        }
    }

    /// <summary>
    /// The comments on the classified ads.
    /// </summary>
    public sealed class ClassifiedFeedbackManager : ORMapperBasedManager<ClassifiedFeedback, Guid>
    {
        private static readonly object _syncLock = new object();
        private static ClassifiedFeedbackManager _instance;

        private ClassifiedFeedbackManager()
        {
        }

        public static ClassifiedFeedbackManager Instance
        {
            get
            {
                if (_instance == null)
                    lock (_syncLock)
                        if (_instance == null)
                            _instance = new ClassifiedFeedbackManager();
                return _instance;
            }
        }

        public IList<ClassifiedFeedback> RetrieveByClassified(Guid classifiedID)
        {
            return Query("ClassifiedID = @p0", "Created", classifiedID);
        }

        /// <summary>
        /// Deletes the comment with the key; nothing when there is none.
        /// </summary>
        public void DeleteByKey(Guid classifiedFeedbackID)
        {
            ClassifiedFeedback feedback = Retrieve(classifiedFeedbackID);
            if (feedback != null)
                Delete(feedback);
        }
    }
}
