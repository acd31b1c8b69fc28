using System;

namespace MediaLibrarianCore
{
    public sealed partial class ObserverManager
    {
        /// <summary>
        /// Whether the member observes the event of the classified ad.
        /// </summary>
        public bool IsUserObservingClassified(User user, Classified classified, string eventName)
        {
            if (classified == null) throw new ArgumentNullException("classified", "classified can't be null");
            return IsUserObserving(user, classified.ClassifiedID, eventName);
        }
    }
}
