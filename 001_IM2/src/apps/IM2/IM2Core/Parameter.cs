/*
 * Named value with a list of options. It exposes its value and the group of the matching option,
 * and writes itself out as an answer element.
 */
using System.Collections.Generic;
using System.Xml;

namespace Evvinia.CEApp.Forms.Questionnaire
{
    public class Parameter : IRecordedGroup, IRecordedValue
    {
        public string Name { get; set; }
        public string Source { get; set; }
        public string Key { get; set; }
        public string Path { get; set; }

        public string Value { get; set; }
        public List<QuestionnaireOption> Options { get; private set; }

        public Parameter()
        {
            Options = new List<QuestionnaireOption>();
        }

        #region IRecordedGroup Members

        /// <summary>
        /// Uses the first option whose Key equals Value. No match, including an empty Options list,
        /// gives an empty string, so GroupTest then compares its group against empty.
        /// </summary>
        public string Group
        {
            get
            {
                QuestionnaireOption match = Options.Find(item => item.Key == Value);
                if (match != null)
                {
                    return match.Group;
                }
                return string.Empty;
            }
        }

        #endregion

        #region IRecordedValue Members

        public string RValue
        {
            get { return Value; }
        }

        #endregion
        /// <summary>
        /// Only creates the element in the parent's document and returns it; the caller must append
        /// it. The key attribute holds Name, not Key, and param="true" marks it as a parameter.
        /// </summary>
        public XmlElement AnswerNode(XmlElement parentNode)
        {
            XmlElement Answer = parentNode.OwnerDocument.CreateElement("add");
            Answer.SetAttribute("key", Name);
            Answer.SetAttribute("value", Value);
            Answer.SetAttribute("param", "true");
            return Answer;
        }
    }
}
