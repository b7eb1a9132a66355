/*
 * Condition test that passes when at least one question with a non-empty group has the configured
 * group. ReadXml returns null unless the "group" attribute is non-empty.
 */
using System;
using System.Xml;
using System.Linq;

namespace Evvinia.CEApp.Forms.Questionnaire
{
    public class AnyGroupTest : TestBase
    {
        private string Group;

        public static AnyGroupTest ReadXml(XmlReader testNode)
        {
            string Group = testNode.GetAttribute("group");

            if (!string.IsNullOrEmpty(Group))
            {
                return new AnyGroupTest { Group = Group };
            }

            return null;
        }

        protected override bool RawTest(Questionnaire questions)
        {
            // Parameters are not in the question list, so they never count. With no grouped
            // questions, Any returns false.
            return questions.OfType<IRecordedGroup>().Where(q => q is IQuestion && (!String.IsNullOrEmpty(q.Group))).Any(q => Group == q.Group);
        }
    }
}
