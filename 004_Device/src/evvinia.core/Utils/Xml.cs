/*
 * Offers XmlNode and XmlDocument helpers that read attributes, node text and label/value pairs,
 * with defaults for missing parts. Other helpers keep named values under an AttributeData root and
 * turn a flat key/value dictionary into add elements and back. Each method that parses a string
 * turns off the document's XmlResolver before loading. RawString lets XmlSerializer carry a member
 * as unescaped inner XML.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;

namespace Evvinia.Utils
{
    public static class Xml
    {
        /// <summary>
        /// Legacy; GMT output format must match file/form date record format
        /// </summary>
        public const string UTCDateTimeFormat = "yyyy'-'MM'-'dd'T'HH':'mm':'ss'.'fff'Z'";//RFC3339 ISO8601

        /// <summary>
        /// Returns an empty string, not null, when the attribute is missing, so an absent attribute
        /// and an empty one look the same.
        /// </summary>
        public static string ReadAttribute(XmlNode node, string attribute)
        {
            var result = node.Attributes[attribute];
            if (result == null)
                return string.Empty;
            return result.Value;
        }

        public static string ReadAttribute(this XmlNode node, string attribute, string defaultValue)
        {
            var result = node.Attributes[attribute];
            if (result == null)
                return defaultValue;
            return result.Value;
        }

        /// <summary>
        /// bool.Parse accepts only true or false text, ignoring case and surrounding spaces; any
        /// other value throws FormatException rather than returning defaultValue.
        /// </summary>
        public static bool ReadBoolAttribute(this XmlNode node, string attribute, bool defaultValue)
        {
            var result = node.Attributes[attribute];
            if (result == null)
                return defaultValue;
            return bool.Parse(result.Value);
        }

        /// <summary>
        /// The hours, minutes and seconds attributes all have to exist and parse as ints, or this
        /// throws.
        /// </summary>
        public static TimeSpan ReadTimeSpan(this XmlNode node)
        {
            int hour = int.Parse(node.Attributes["hours"].Value);
            int minute = int.Parse(node.Attributes["minutes"].Value);
            int second = int.Parse(node.Attributes["seconds"].Value);
            return new TimeSpan(hour, minute, second);
        }

        /// <summary>
        /// Falls back to defaultValue when the attribute is missing, empty or rejected by
        /// Enum&lt;T&gt;.TryParse.
        /// </summary>
        public static T ReadAttribute<T>(XmlNode node, string attribute, T defaultValue)
        {
            var str = ReadAttribute(node, attribute);
            if (string.IsNullOrEmpty(str))
                return defaultValue;
            var result = default(T);
            if (Enum<T>.TryParse(str, out result))
                return result;
            return defaultValue;
        }

        public static string ReadXmlNode(this XmlDocument xmlDoc, string nodeName, string defaultReturn)
        {
            if (xmlDoc != null)
            {
                // Takes the first element with this tag anywhere in the document; the list indexer
                // yields null when none match, and the next check catches that.
                XmlNode node = xmlDoc.GetElementsByTagName(nodeName)[0];
                if (node != null)
                {
                    return node.InnerText;
                }
            }

            return defaultReturn;
        }

        public static string ReadNodeValue(XmlDocument xmlDoc, string nodepath)
        {
            if ((xmlDoc != null) && (xmlDoc.DocumentElement != null))
            {
                // nodepath is an XPath evaluated relative to the root element; a missing document,
                // root or match gives an empty string.
                XmlNode node = xmlDoc.DocumentElement.SelectSingleNode(nodepath);
                if (node != null)
                {
                    return node.InnerText;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Parses xmldoc from text and returns the attribute of the node at nodepath. The result is
        /// an empty string when xmldoc is null, no node matches or the attribute is missing;
        /// malformed XML throws from LoadXml.
        /// </summary>
        public static string ReadNodeAttribute(string xmldoc, string nodepath, string attributename)
        {
            var result = "";
            if (xmldoc != null)
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.LoadXml(xmldoc);

                if (doc.DocumentElement.SelectSingleNode(nodepath) != null)
                    result = ReadAttribute(doc.DocumentElement.SelectSingleNode(nodepath), attributename);
            }

            return result;
        }

        /// <summary>
        /// Shared empty result; being an array, it rejects Add, so callers must not modify what
        /// they get back.
        /// </summary>
        static IList<Pair<string, string>> NoSubnodes = new Pair<string, string>[0];
        public static IList<Pair<string, string>> ExtractSubnodeData(string xmldata, string nodePath)
        {
            IList<Pair<string, string>> result = null;
            if (!String.IsNullOrEmpty(xmldata))
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.LoadXml(xmldata);
                if (doc.DocumentElement != null)
                {
                    XmlNode node = doc.DocumentElement.SelectSingleNode(nodePath);

                    if (node != null)
                        result = ExtractSubnodeData(node);
                }
            }

            // Empty input, no root or no match all return NoSubnodes instead of null.
            return result ?? NoSubnodes;
        }

        /// <summary>
        /// Builds one pair per child element: its label attribute (trying "label", then "Label",
        /// else empty) and its inner text. Text and comment children are skipped, so an unlabelled
        /// element holding 2 gives the pair ("", "2").
        /// </summary>
        public static IList<Pair<string, string>> ExtractSubnodeData(XmlNode node)
        {
            var result = new List<Pair<string, string>>();
            foreach (var item in node.ChildNodes.OfType<XmlElement>())
            {
                string name = item.GetAttribute("label");
                if (name == String.Empty)
                    name = item.GetAttribute("Label");
                string value = item.InnerText;
                var pair = new Pair<string, string>(name, value);
                result.Add(pair);
            }

            return result;
        }

        public const string AttributeRoot = "AttributeData";

        /// <summary>
        /// Sets nodeName's text and attributes under an AttributeData root, creating the root when
        /// the document has none and the child when it is missing. An existing child keeps any
        /// attributes not listed. For example, on an empty document, calls with (Speed, 5) then
        /// (Speed, 6) leave one Speed element holding 6.
        /// </summary>
        public static void UpdateXMLNode(this XmlDocument xmlDoc, string nodeName, string value, params Pair<string, string>[] attributes)
        {
            bool isNew = true;
            // Evaluated from the document node, so this finds AttributeData only when it is the
            // root element itself.
            var attrRoot = xmlDoc.SelectSingleNode(AttributeRoot);
            if (attrRoot == null)
            {
                var root = xmlDoc.CreateElement(AttributeRoot);
                xmlDoc.AppendChild(root);
            }
            else
            {
                string key = string.Format("{0}/{1}", AttributeRoot, nodeName);
                var node = (XmlElement)xmlDoc.SelectSingleNode(key);
                if (node != null)
                {
                    node.InnerText = value;
                    SetAttributes(node, attributes);
                    isNew = false;
                }
            }
            if (isNew)
            {
                XmlElement newElem = xmlDoc.CreateElement(nodeName);
                newElem.InnerText = value;
                SetAttributes(newElem, attributes);

                // The new element goes under the document element, which is the AttributeData root
                // made just above when the document was empty.
                var root = xmlDoc.DocumentElement;
                root.AppendChild(newElem);
            }
        }

        private static void SetAttributes(XmlElement newElem, Pair<string, string>[] attributes)
        {
            foreach (Pair<string, string> pair in attributes)
            {
                newElem.SetAttribute(pair.First, pair.Second);
            }
        }

        /// <summary>
        /// Writes the document with no added indentation through an XmlTextWriter into a string.
        /// </summary>
        public static string ConvertToString(this XmlDocument xmlDoc)
        {
            var stream = new StringWriter();
            var xmlTextWriter = new XmlTextWriter(stream);
            xmlDoc.WriteTo(xmlTextWriter);
            return stream.ToString();
        }

        /// <summary>
        /// Produces a root element holding one add element per entry, with key and value
        /// attributes, in the form ParseSettingsXml reads back.
        /// </summary>
        public static string ConvertToString(string root, Dictionary<string, string> values)
        {
            var stream = new StringWriter();
            var xmlTextWriter = new XmlTextWriter(stream);
            xmlTextWriter.WriteStartElement(root);
            foreach (var kvp in values)
            {
                xmlTextWriter.WriteStartElement("add");
                xmlTextWriter.WriteAttributeString("key", kvp.Key);
                xmlTextWriter.WriteAttributeString("value", kvp.Value);
                xmlTextWriter.WriteEndElement();
            }
            xmlTextWriter.WriteEndElement();
            return stream.ToString();
        }

        /// <summary>
        /// rootNode is an XPath from the document node, so it has to name the root element. Each
        /// add element needs both key and value attributes, and a repeated key throws from
        /// Dictionary.Add. Null or empty input gives an empty dictionary.
        /// </summary>
        public static Dictionary<string, string> ParseSettingsXml(string sourceXml, string rootNode)
        {
            var result = new Dictionary<string, string>();
            if (!string.IsNullOrEmpty(sourceXml))
            {
                var xml = new XmlDocument();
                xml.XmlResolver = null;
                xml.LoadXml(sourceXml);

                foreach (XmlNode node in xml.SelectNodes(rootNode + "/add"))
                {
                    result.Add(node.Attributes["key"].Value, node.Attributes["value"].Value);
                }
            }
            return result;
        }

        /// <summary>
        /// Returns null for a null element instead of throwing.
        /// </summary>
        public static string Text(this XmlElement element)
        {
            if (element != null)
            {
                return element.InnerText;
            }

            return null;
        }

        /// <summary>
        /// A null element gives null, but a missing attribute on a real element gives an empty
        /// string from GetAttribute.
        /// </summary>
        public static string AttributeValue(this XmlElement element, string attributeName)
        {
            if (element != null)
            {
                return element.GetAttribute(attributeName);
            }
            return null;
        }
    }

    /// <summary>
    /// Lets XmlSerializer carry a string as raw markup: ReadXml keeps the element's inner XML
    /// unparsed, and WriteXml writes Value with no escaping. Value therefore has to be well-formed
    /// XML content for the output to be well-formed. The implicit conversion allows plain strings
    /// to be assigned directly.
    /// </summary>
    public class RawString : IXmlSerializable
    {
        public string Value { get; set; }

        public static implicit operator RawString(string value)
        {
            return new RawString { Value = value };
        }

        /// <summary>
        /// No schema is provided; IXmlSerializable implementations return null here.
        /// </summary>
        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // ReadInnerXml also moves the reader past this element, as XmlSerializer expects of
            // ReadXml.
            this.Value = reader.ReadInnerXml();
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteRaw(this.Value);
        }
    }

}
