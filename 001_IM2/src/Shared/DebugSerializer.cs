using System;
using System.IO;
using System.Text;
using System.Xml;

namespace Evvinia.CEApp.DebugSupport
{
    public class XmlFormatter : IFormatProvider, ICustomFormatter
    {

        public object GetFormat(Type formatType)
        {
            return this; // Usually the provider and formatter are both 'this'
        }
        public string Format(string format, object arg, IFormatProvider formatProvider)
        {
            string formattedValue = arg as string;
            if ((formattedValue != null) && (format == "pretty"))
            {
                formattedValue = XMLFormatter(formattedValue);
            }
            return formattedValue;
        }

        private static string XMLFormatter(string xml)
        {
            string formattedXmlString = String.Empty;
            using (MemoryStream memStream = new MemoryStream())
            {
                using (XmlTextWriter xmlWriter = new XmlTextWriter(memStream, Encoding.Unicode))
                {
                    XmlDocument doc = new XmlDocument();
                    try
                    {
                        //Load the Xml file
                        doc.LoadXml(xml);

                        //Set the formatting property for the XmlTextWriter object
                        xmlWriter.Formatting = Formatting.Indented;

                        //Write the Xml content to the XmlTextWriter
                        doc.WriteContentTo(xmlWriter);

                        //Flush the contents of the XmlTextWriter
                        xmlWriter.Flush();

                        memStream.Flush();

                        //Having Position = 0 is importnant!!
                        memStream.Position = 0;

                        //Use a StreamReader to read the contents from the Stream
                        StreamReader streamReader = new StreamReader(memStream);

                        //Get the contents as a string
                        formattedXmlString = streamReader.ReadToEnd();
                    }
                    catch (XmlException)
                    {
                    }
                    memStream.Close();
                    xmlWriter.Close();
                }
            }
            return formattedXmlString;
        }
    }

    public class DebugSerializer
    {
        readonly XmlDocument debugRootDoc = new XmlDocument();

        public DebugSerializer(string nodeName, string nodeText)
        {
            XmlElement rootNode = debugRootDoc.CreateElement(nodeName);
            rootNode.AppendChild(debugRootDoc.CreateTextNode(nodeText));
            debugRootDoc.AppendChild(rootNode);
        }

        public void AddElement(int element, string name)
        {
            AddElement(element.ToString(), name);
        }

        public void AddElement(string element, int name)
        {
            AddElement(element, name.ToString());
        }

        public void AddElement(string element, string name)
        {
            if (!String.IsNullOrEmpty(name))
            {        // Only add elements if they are non empty
                XmlElement elementNode = debugRootDoc.CreateElement(element);
                elementNode.AppendChild(debugRootDoc.CreateTextNode(name));
                debugRootDoc.DocumentElement.AppendChild(elementNode);
            }
        }

        public override string ToString()
        {
            // Return unformatted (one very long string)
            return debugRootDoc.OuterXml;
        }

        public string ToString(IFormatProvider fmtProv)
        {
            // Return formatted (one very long string with nice formatting)
            string strResult = string.Format(fmtProv, "{0:pretty}", debugRootDoc.OuterXml);

            return strResult;
        }
    }
}
