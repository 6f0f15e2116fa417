/*
 * Dictionary that reads and writes its entries as XML. Each entry becomes an item element holding
 * key and value elements, and each of those holds the XmlSerializer output for TKey or TValue.
 * WriteXml emits only the items, and ReadXml consumes the enclosing element as well, from its
 * start tag to its end tag.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace ManagedCore
{
    [XmlRoot("dictionary")]
    public class SerializableDictionary<TKey, TValue>
        : Dictionary<TKey, TValue>, IXmlSerializable
    {
        public XmlSchema GetSchema()
        {
            return (null);
        }

        public void ReadXml(XmlReader reader)
        {
            XmlSerializer keySerializer =
                new XmlSerializer(typeof (TKey));

            XmlSerializer valueSerializer =
                new XmlSerializer(typeof (TValue));

            // An empty element like <dictionary/> has no end tag, so it must be detected before
            // Read moves past it.
            bool wasEmpty = reader.IsEmptyElement;
            reader.Read();

            if (wasEmpty)
            {
                return;
            }
            else
            {
                // Reads items until the wrapper's end tag is reached.
                while (reader.NodeType != XmlNodeType.EndElement)
                {
                    reader.ReadStartElement("item");

                    reader.ReadStartElement("key");
                    TKey key = (TKey) keySerializer.Deserialize(reader);
                    reader.ReadEndElement();

                    reader.ReadStartElement("value");
                    TValue value = (TValue) valueSerializer.Deserialize(reader);
                    reader.ReadEndElement();

                    // Add throws on a duplicate key, so a document with two equal keys fails to
                    // load.
                    this.Add(key, value);

                    reader.ReadEndElement();
                    // Skips whitespace after each item so the loop test sees the next element or
                    // the end tag.
                    reader.MoveToContent();
                }

                // Consumes the wrapper's end tag, leaving the caller's reader positioned after the
                // dictionary.
                reader.ReadEndElement();
            }
        }


        public void WriteXml(XmlWriter writer)
        {
            XmlSerializer keySerializer =
                new XmlSerializer(typeof (TKey));
            XmlSerializer valueSerializer =
                new XmlSerializer(typeof (TValue));

            // Enumeration order is whatever Dictionary yields, so the written item order is not
            // guaranteed.
            foreach (TKey key in base.Keys)
            {
                writer.WriteStartElement("item");

                writer.WriteStartElement("key");
                keySerializer.Serialize(writer, key);
                writer.WriteEndElement();

                writer.WriteStartElement("value");
                TValue value = this[key];
                valueSerializer.Serialize(writer, value);
                writer.WriteEndElement();

                writer.WriteEndElement();
            }
        }
    }
}
