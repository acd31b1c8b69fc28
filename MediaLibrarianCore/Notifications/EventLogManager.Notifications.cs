using System;

namespace MediaLibrarianCore
{
    public sealed partial class EventLogManager
    {
        /// <summary>
        /// Writes an entry about an object: its type as the source, the object as the event.
        /// </summary>
        public EventLog WriteEntry(object source, EventLogType type, string userName, string description)
        {
            if (source == null) throw new ArgumentNullException("source", "source can't be null");
            return WriteEntry(source.GetType().Name, type, source.ToString(), userName, description);
        }
    }
}
