/*
 * Lazily parses an XML string of attributes and finds elements by name anywhere below the root, in
 * document order. The element names come from TAttributeType through ToString, so an enum member's
 * name selects its element. Single-value, text and boolean lookups are built on the element
 * search, each with a default for missing data.
 */
namespace BraneRio
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml;

    using Evvinia.Utils;

    public class AttributeHandler
    {
        /// <summary>
        /// Shared by every handler whose data is null or empty; it has no root element, so every
        /// search on it yields nothing.
        /// </summary>
        protected static readonly XmlDocument EmptyDoc = new XmlDocument();

        /// <summary>
        /// Compared after upper-casing, so "yes", "True" and "1" all count as true; any other
        /// non-empty text counts as false.
        /// </summary>
        protected static readonly string[] TrueStrings = new string[] { "Y", "YES", "TRUE", "1" };
    }

    public class AttributeHandler<TAttributeType> : AttributeHandler
    {
        public AttributeHandler(string attributeData)
        {
            this.attributeData = attributeData;
        }

        private readonly string attributeData;

        private XmlDocument attributesXmlInternal;
        public XmlDocument Xml
        {
            get
            {
                // Parsing happens on first access only; later calls return the cached document.
                if (this.attributesXmlInternal == null)
                {
                    if (!string.IsNullOrEmpty(this.attributeData))
                    {
                        this.attributesXmlInternal = new XmlDocument();
                        // Stops the parser from fetching external resources, such as DTDs or
                        // entities, that the attribute data refers to.
                        this.attributesXmlInternal.XmlResolver = null;
                        this.attributesXmlInternal.LoadXml(this.attributeData);
                    }
                    else
                    {
                        this.attributesXmlInternal = EmptyDoc;
                    }
                }

                return this.attributesXmlInternal;
            }
        }
                
        /// <summary>
        /// Walks the tree depth first without recursion, starting at the root's first child, so the
        /// root itself is never matched. It descends only when a node's first child is an element,
        /// so an element whose first child is text or whitespace has its children skipped. The
        /// search is lazy and runs only as the result is enumerated. For example, with
        /// &lt;A&gt;&lt;x&gt;&lt;y/&gt;&lt;/x&gt;&lt;y/&gt;&lt;/A&gt; and the name "y", it visits
        /// x, descends to the inner y and yields it, climbs back to x, moves to the outer y and
        /// yields it, and then stops.
        /// </summary>
        public IEnumerable<XmlElement> CustomElements(string name)
        {
            if (this.Xml.DocumentElement != null)
            {                
                XmlNode node = this.Xml.DocumentElement.FirstChild;
                // Depth below the root's children, used so that climbing stops at the top level
                // instead of leaving the root.
                int nodeLevel = 0;
                while (node != null)
                {
                    if (node.NodeType == XmlNodeType.Element && node.Name == name)
                    {
                        yield return (XmlElement)node;
                    }

                    if (node.ChildNodes.Count >= 1 && node.FirstChild.NodeType == XmlNodeType.Element)
                    {
                        node = node.FirstChild;
                        nodeLevel++;
                    }
                    else if (node.NextSibling == null && nodeLevel > 0)
                    {
                        // Climbs until it reaches an ancestor with a next sibling or returns to
                        // the top level; the next sibling may then be null, which ends the walk.
                        do
                        {
                            node = node.ParentNode;
                            nodeLevel--;
                        }
                        while (node.NextSibling == null && nodeLevel > 0);
                        node = node.NextSibling;
                    }
                    else
                    {
                        node = node.NextSibling;
                    }
                }
            }
        }

        public IEnumerable<XmlElement> Elements(TAttributeType name)
        {
            return this.CustomElements(name.ToString());
        }

        public XmlElement Element(TAttributeType name)
        {
            // Returns the first match in document order, or null when there is none.
            return this.Elements(name).FirstOrDefault();
        }

        public XmlElement Element(string name)
        {
            return this.CustomElements(name).FirstOrDefault();
        }

        public IEnumerable<string> Values(TAttributeType attribute)
        {
            return this.Elements(attribute).Select(e => e.Text());
        }

        public string Value(TAttributeType attribute)
        {
            return this.Value(attribute, string.Empty);
        }

        public string Value(TAttributeType attribute, string defaultValue)
        {
            // The default is used only when Text() gives null; an element with empty text yields
            // the empty string.
            return this.Element(attribute).Text() ?? defaultValue;
        }

        public string CustomValue(string name, string defaultValue)
        {
            return this.Element(name).Text() ?? defaultValue;
        }

        public bool BoolValue(TAttributeType attribute, bool defaultValue)
        {
            string value = this.Value(attribute);
            // A missing or empty value gives the default; any other value is true only if it
            // appears in TrueStrings.
            return string.IsNullOrEmpty(value) ? defaultValue : TrueStrings.Contains(value.ToUpper());
        }
    }
}
