using System;

namespace MediaLibrarianCore
{
    public sealed partial class ObserverManager
    {
        /// <summary>
        /// Whether the member observes the event of the media.
        /// </summary>
        public bool IsUserObservingMedia(User user, Media media, string eventName)
        {
            if (media == null) throw new ArgumentNullException("media", "media can't be null");
            return IsUserObserving(user, media.MediaID, eventName);
        }
    }
}
