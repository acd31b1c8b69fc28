/*
 * Lets a Dictionary round-trip through XmlSerializer. WriteXml emits one item element per entry,
 * holding a key element and a value element, each serialized by an XmlSerializer for its type.
 * ReadXml consumes that same layout and refills the dictionary.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace MediaLibrarian.WebCode
{
	/// <summary>
	/// Represents a generic dictionary that can be serialized to and deserialized from xml.
	/// </summary>
	[XmlRoot("dictionary")]
	public class SerializableDictionary<TKey, TValue> : Dictionary<TKey, TValue>, IXmlSerializable
	{
		private const string ItemElementName = "ITEM_ELEMENT_NAME";
		private const string KeyElementName = "KEY_ELEMENT_NAME";
		private const string ValueElementName = "VALUE_ELEMENT_NAME";

		public XmlSchema GetSchema()
		{
			return null;
		}

		public void ReadXml(XmlReader reader)
		{
			XmlSerializer keySerializer = new XmlSerializer(typeof(TKey));
			XmlSerializer valueSerializer = new XmlSerializer(typeof(TValue));

			// An empty root element has no end tag, so reading must stop right after it.
			bool wasEmpty = reader.IsEmptyElement;
			reader.Read();
			if (wasEmpty)
				return;

			while (reader.NodeType != XmlNodeType.EndElement)
			{
				reader.ReadStartElement(ItemElementName);

				reader.ReadStartElement(KeyElementName);
				TKey key = (TKey)keySerializer.Deserialize(reader);
				reader.ReadEndElement();

				reader.ReadStartElement(ValueElementName);
				TValue value = (TValue)valueSerializer.Deserialize(reader);
				reader.ReadEndElement();

				// Add throws on a duplicate key in the input.
				Add(key, value);

				reader.ReadEndElement();
				// Skips whitespace so the loop test sees the next item or the closing tag.
				reader.MoveToContent();
			}

			reader.ReadEndElement();
		}

		public void WriteXml(XmlWriter writer)
		{
			XmlSerializer keySerializer = new XmlSerializer(typeof(TKey));
			XmlSerializer valueSerializer = new XmlSerializer(typeof(TValue));

			// Only the entries are written here; the enclosing dictionary element comes from the
			// serializer.
			foreach (TKey key in Keys)
			{
				writer.WriteStartElement(ItemElementName);

				writer.WriteStartElement(KeyElementName);
				keySerializer.Serialize(writer, key);
				writer.WriteEndElement();

				writer.WriteStartElement(ValueElementName);
				TValue value = this[key];
				valueSerializer.Serialize(writer, value);
				writer.WriteEndElement();

				writer.WriteEndElement();
			}
		}
	}
}
