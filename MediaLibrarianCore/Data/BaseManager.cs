using System;
using System.ComponentModel;

namespace MediaLibrarianCore
{
    /// <summary>
    /// Retrieves and saves entities of type T keyed by K.
    /// </summary>
    [DataObject]
    public abstract class BaseManager<T, K> where T : class
    {
        /// <summary>
        /// The entity with the key, or null when there is none.
        /// </summary>
        public abstract T Retrieve(K id);

        /// <summary>
        /// Saves the entity; with persistChanges false it is only tracked for a later save.
        /// </summary>
        public abstract void Save(T instance, bool persistChanges);

        public void Save(T instance)
        {
            Save(instance, true);
        }

        /// <summary>
        /// Whether the entity is stored in the database.
        /// </summary>
        public abstract bool IsSaved(T instance);
    }
}
