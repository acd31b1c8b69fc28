using System;
using System.ComponentModel;
using System.Text;
using MediaLibrarianCore.Helpers;
using MediaLibrarianCore.Mail;

namespace MediaLibrarianCore
{
    /// <summary>
    /// Someone who is mailed when an event (e.g. a new comment) happens to an entity.
    /// </summary>
    public class Observer
    {
        [DataObjectField(true)]
        public Guid ObserverID { get; set; }

        /// <summary>
        /// The key of the observed entity (a classified ad ...).
        /// </summary>
        public Guid EntityID { get; set; }

        public string EventName { get; set; }

        /// <summary>
        /// The observing member; null for a visitor.
        /// </summary>
        public Guid? MembershipID { get; set; }

        public string Email { get; set; }
    }

    /// <summary>
    /// Who observes which entity's events, and the mails they get.
    /// </summary>
    public sealed class ObserverManager : ORMapperBasedManager<Observer, Guid>
    {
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

        public bool IsUserObservingClassified(User user, Classified classified, string eventName)
        {
            if (classified == null) throw new ArgumentNullException("classified", "classified can't be null");
            return user != null && Query("EntityID = @p0 AND EventName = @p1 AND MembershipID = @p2", null, classified.ClassifiedID, eventName, user.UserID).Count > 0;
        }

        /// <summary>
        /// Starts or ends the observation of the entity's event by the member, or else by the
        /// e-mail address; an observer without either is not kept.
        /// </summary>
        public void SetObserving(Guid entityID, string eventName, Guid? membershipID, string email, bool observe)
        {
            if (String.IsNullOrEmpty(eventName)) throw new ArgumentNullException("eventName", "eventName can't be null");

            var observers = membershipID.HasValue
                ? Query("EntityID = @p0 AND EventName = @p1 AND MembershipID = @p2", null, entityID, eventName, membershipID.Value)
                : Query("EntityID = @p0 AND EventName = @p1 AND Email = @p2", null, entityID, eventName, email ?? String.Empty);
            if (!observe)
            {
                foreach (Observer observer in observers)
                    Delete(observer);
            }
            else if (observers.Count == 0 && !String.IsNullOrEmpty(email))
            {
                Save(new Observer { ObserverID = Guid.NewGuid(), EntityID = entityID, EventName = eventName, MembershipID = membershipID, Email = email });
            }
        }

        /// <summary>
        /// Sends the message to each observer of the entity's event, one mail each; debugInfo
        /// gets a line per mail sent or failed.
        /// </summary>
        public void NotifyObserversByEmail<T>(T entity, string eventName, MediaLibrarianMailMessage message, MediaLibrarianSmtpClient client, ref string debugInfo) where T : class
        {
            if (entity == null) throw new ArgumentNullException("entity", "entity can't be null");
            if (message == null) throw new ArgumentNullException("message", "message can't be null");
            if (client == null) throw new ArgumentNullException("client", "client can't be null");

            StringBuilder log = new StringBuilder(debugInfo);
            foreach (Observer observer in Query("EntityID = @p0 AND EventName = @p1", null, ReflectionHelper.GetID(entity), eventName))
            {
                try
                {
                    message.To.Clear();
                    message.AddTOAddresses(observer.Email);
                    client.Send(message);
                    log.AppendLine("Sent to " + observer.Email);
                }
                catch (Exception ex)
                {
                    log.AppendLine("Not sent to " + observer.Email + ": " + ex.Message);
                }
            }
            debugInfo = log.ToString();
        }
    }
}
