using System;
using System.IO;
using System.Xml.Serialization;

namespace MediaLibrarianCore
{
    /// <summary>
    /// Base of the entities that are kept as XML (XmlSerializer) as well.
    /// </summary>
    public abstract class SerializableObjectBase<T> where T : SerializableObjectBase<T>
    {
        private static readonly XmlSerializer _serializer = new XmlSerializer(typeof(T));

        /// <summary>
        /// The object the XML describes; throws an InvalidOperationException when the XML doesn't
        /// describe one.
        /// </summary>
        public static T Deserialize(string xml)
        {
            if (String.IsNullOrEmpty(xml)) throw new ArgumentNullException("xml", "xml can't be empty");
            using (StringReader reader = new StringReader(xml))
                return (T)_serializer.Deserialize(reader);
        }
    }
}
