using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using MediaLibrarianCore.Helpers;
using MediaLibrarianCore.Mail;

namespace MediaLibrarianCore
{
    /// <summary>
    /// Somebody who is mailed when an event happens to an item (e.g. a new comment on a blog
    /// post): a member, or a visitor by e-mail.
    /// </summary>
    public partial class Observer
    {
        [DataObjectField(true)]
        public Guid ObserverID { get; set; }

        /// <summary>
        /// The key of the item observed.
        /// </summary>
        public Guid ObjectID { get; set; }

        public string EventName { get; set; }

        /// <summary>
        /// The member observing; null for a visitor.
        /// </summary>
        public Guid? MembershipID { get; set; }

        /// <summary>
        /// The visitor's e-mail; a member is mailed at the member's own.
        /// </summary>
        public string Email { get; set; }
    }

    /// <summary>
    /// Who observes which events of which items, and the mails to them.
    /// </summary>
    public sealed partial class ObserverManager : ORMapperBasedManager<Observer, Guid>
    {
        private const string ObserverOfObjectWhere = "ObjectID = @p0 AND EventName = @p1";

        private static readonly object _syncLock = new object();
        private static ObserverManager _instance;

        private ObserverManager()
        {
        }

        public static ObserverManager Instance
        {
            get
            {
                if (_instance == null)
                    lock (_syncLock)
                        if (_instance == null)
                            _instance = new ObserverManager();
                return _instance;
            }
        }

        public bool IsUserObservingBlogPost(User user, BlogPost blogPost, string eventName)
        {
            if (blogPost == null) throw new ArgumentNullException("blogPost", "blogPost can't be null");
            return IsUserObserving(user, blogPost.BlogPostID, eventName);
        }

        /// <summary>
        /// Whether the member observes the event of the item; false for no member.
        /// </summary>
        public bool IsUserObserving(User user, Guid objectID, string eventName)
        {
            if (user == null)
                return false;
            return QueryScalar(ObserverOfObjectWhere + " AND MembershipID = @p2", objectID, eventName, user.UserID) != null;
        }

        /// <summary>
        /// After a comment on the item: with subscribe its writer (a member, or a visitor who gave
        /// an e-mail) observes the event; a member who doesn't subscribe stops observing it.
        /// </summary>
        public void ObserveAfterComment(Guid objectID, string eventName, User user, string email, bool subscribe)
        {
            if (subscribe)
                StartObserving(objectID, eventName, user, email);
            else if (user != null)
                StopObserving(objectID, eventName, user);
        }

        /// <summary>
        /// Makes the member (or, for no member, the visitor with the e-mail) observe the event of
        /// the item, once; a visitor without an e-mail can't observe.
        /// </summary>
        public void StartObserving(Guid objectID, string eventName, User user, string email)
        {
            if (user == null && String.IsNullOrEmpty(email))
                return;
            lock (_syncLock)
            {
                Observer existing = user != null
                    ? QueryScalar(ObserverOfObjectWhere + " AND MembershipID = @p2", objectID, eventName, user.UserID)
                    : QueryScalar(ObserverOfObjectWhere + " AND MembershipID IS NULL AND Email = @p2", objectID, eventName, email);
                if (existing != null)
                    return;
                Observer observer = ObjectSpace.GetObject<Observer>();
                observer.ObjectID = objectID;
                observer.EventName = eventName;
                observer.MembershipID = user == null ? (Guid?)null : user.UserID;
                observer.Email = user == null ? email : null;
                Save(observer);
            }
        }

        /// <summary>
        /// The member no longer observes the event of the item.
        /// </summary>
        public void StopObserving(Guid objectID, string eventName, User user)
        {
            if (user == null) throw new ArgumentNullException("user", "user can't be null");
            foreach (Observer observer in Query(ObserverOfObjectWhere + " AND MembershipID = @p2", null, objectID, eventName, user.UserID))
                Delete(observer);
        }

        /// <summary>
        /// Mails the message to each observer of the event of the item, one mail each; a
        /// failed mail doesn't stop the others. Every address and its outcome is added to log.
        /// </summary>
        public void NotifyObserversByEmail<T>(T item, string eventName, MediaLibrarianMailMessage message, MediaLibrarianSmtpClient client, ref string log) where T : class
        {
            if (item == null) throw new ArgumentNullException("item", "item can't be null");
            if (message == null) throw new ArgumentNullException("message", "message can't be null");
            if (client == null) throw new ArgumentNullException("client", "client can't be null");

            Collection<Observer> observers = Query(ObserverOfObjectWhere, null, ReflectionHelper.GetID<T, Guid>(item), eventName);
            foreach (Observer observer in observers)
            {
                string address = observer.Email;
                if (observer.MembershipID.HasValue)
                {
                    User user = UserManager.Instance.Retrieve(observer.MembershipID.Value);
                    address = user == null ? null : user.Email;
                }
                if (String.IsNullOrEmpty(address))
                    continue;
                try
                {
                    message.To.Clear();
                    message.To.Add(address);
                    client.Send(message);
                    log += String.Format("{0}: sent{1}", address, Environment.NewLine);
                }
                catch (Exception ex)
                {
                    log += String.Format("{0}: {1}{2}", address, ex.Message, Environment.NewLine);
                }
            }
        }
    }
}
