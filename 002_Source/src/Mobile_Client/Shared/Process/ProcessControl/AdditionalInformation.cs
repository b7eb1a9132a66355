/*
 * Wraps an XML element of extra information and presents its subnodes as display lines, each being
 * either the bare value or "label:value" when a label is present.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Evvinia.Utils;

namespace Evvinia.CEApp.ProcessControl
{
    public class AdditionalInformation
    {
        private readonly XmlElement element;

        public bool IsEmpty
        {
            get { return element == null || Lines.Count() == 0; }
        }


        public AdditionalInformation(XmlElement element)
        {
            // An element with empty inner text is stored as null, so Lines yields nothing and
            // IsEmpty is true.
            this.element = element != null && element.InnerText != string.Empty
                ? element : null;
        }

        public IEnumerable<string> Lines
        {
            get
            {
                if (element != null)
                {
                    var subnodeData = Evvinia.Utils.Xml.ExtractSubnodeData(element);

                    foreach (var nodeData in subnodeData)
                    {
                        yield return string.IsNullOrEmpty(nodeData.First)
                            ? nodeData.Second
                            : string.Format("{0}:{1}", nodeData.First, nodeData.Second);
                    }
                }
            }
        }
    }
}
