/*
 * Adds XML serialization to a generic dictionary by writing each entry as an item element holding
 * a key and a value element. The key and value inside them are serialized by XmlSerializer for
 * TKey and TValue. ReadXml expects exactly the shape WriteXml produces, so the two must stay in
 * step.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml;

namespace Qualatec.CMS.Common
{
    public class SerializableDictionary<TKey, TValue>
      : Dictionary<TKey, TValue>, IXmlSerializable
    {
        #region IXmlSerializable Members

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            XmlSerializer keySerializer = new XmlSerializer(typeof(TKey));
            XmlSerializer valueSerializer = new XmlSerializer(typeof(TValue));

            // An empty element such as <dict/> has no entries, so nothing is added.
            bool wasEmpty = reader.IsEmptyElement;

            if (wasEmpty || !reader.Read())
                return;

            while (reader.NodeType != XmlNodeType.EndElement)
            {
                // For Dictionary<string,int> one entry reads as
                // <item><key><string>a</string></key><value><int>1</int></value></item>.
                reader.ReadStartElement("item");

                reader.ReadStartElement("key");
                TKey key = (TKey)keySerializer.Deserialize(reader);
                reader.ReadEndElement();

                reader.ReadStartElement("value");
                TValue value = (TValue)valueSerializer.Deserialize(reader);
                reader.ReadEndElement();

                reader.ReadEndElement();

                // Skips whitespace between items so the loop condition sees either the next item
                // or the closing tag.
                reader.MoveToContent();

                // Entries are added to whatever the dictionary already holds, and a repeated key
                // makes Add throw ArgumentException.
                this.Add(key, value);
            }
            reader.ReadEndElement();

        }

        /// <summary>
        /// Writes only the items; the enclosing element comes from the caller, such as
        /// XmlSerializer.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            XmlSerializer keySerializer = new XmlSerializer(typeof(TKey));
            XmlSerializer valueSerializer = new XmlSerializer(typeof(TValue));

            foreach (TKey key in this.Keys)
            {
                writer.WriteStartElement("item");

                writer.WriteStartElement("key");
                keySerializer.Serialize(writer, key);
                writer.WriteEndElement();

                writer.WriteStartElement("value");
                valueSerializer.Serialize(writer, this[key]);
                writer.WriteEndElement();

                writer.WriteEndElement();
            }
        }

        #endregion
    }
}
