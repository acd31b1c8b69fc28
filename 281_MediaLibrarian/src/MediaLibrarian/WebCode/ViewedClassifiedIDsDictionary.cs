/*
 * Serializable dictionary from Guid keys to DateTime values; it adds no members.
 */
using System;

namespace MediaLibrarian.WebCode
{
    public class ViewedClassifiedIDsDictionary : SerializableDictionary<Guid, DateTime>
    {
    }
}
