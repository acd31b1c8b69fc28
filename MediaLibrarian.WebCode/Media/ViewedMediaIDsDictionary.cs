using System;

namespace MediaLibrarian.WebCode
{
    /// <summary>
    /// When a visitor last viewed each media (by its Guid).
    /// </summary>
    public class ViewedMediaIDsDictionary : SerializableDictionary<Guid, DateTime>
    {
    }
}
