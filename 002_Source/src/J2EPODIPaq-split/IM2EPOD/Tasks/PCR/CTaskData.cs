/*
 * Builds the two XML text columns of a task record. ResultSummary is replaced with a single
 * element carrying a readable attribute. TaskAttributes gains one child element per call, carrying
 * a key, a value and optional attributes.
 */
using System.Xml;

using BraneRio;

using Evvinia.Utils;

namespace BraneRio
{
    public partial class CTaskData : esCTaskData
    {
        /// <summary>
        /// Just a helper function, adds readable=". to the ResultSummary xml
        /// </summary>
        public void SetSimpleResultSummary(string readable)
        {
            XmlDocument doc = new XmlDocument();
            
            XmlElement root = doc.CreateElement("result");
            doc.AppendChild(root);
            
            // SetAttribute escapes the text; readable "Done" gives <result readable="Done" />.
            root.SetAttribute("readable",readable);

            this.ResultSummary = doc.OuterXml;
        }
        
        public void AddToTaskAttributes(string key, string value, params Pair<string, string>[] attributes)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            XmlElement root;

            // An empty column starts a new AttributeData root. Otherwise the stored XML is parsed,
            // and malformed text throws XmlException.
            if (string.IsNullOrEmpty(this.TaskAttributes) == true)
            {
                root = doc.CreateElement("AttributeData");
                doc.AppendChild(root);
            }
            else
            {
                doc.LoadXml(this.TaskAttributes);
                root = doc.DocumentElement; 
            }

            // Key must be a valid XML name. A repeated key adds a second element rather than
            // replacing the first. For example, ("Reason", "Late", ("code", "3")) appends <Reason
            // code="3">Late</Reason>.
            XmlElement newRoot = doc.CreateElement(key);
            root.AppendChild(newRoot);

            newRoot.InnerText = value;

            foreach (Pair<string, string> p in attributes)
            {
                // A repeated attribute name overwrites the earlier value.
                newRoot.SetAttribute(p.First, p.Second);
            }
        
            this.TaskAttributes = doc.OuterXml;
        }


    }
}
