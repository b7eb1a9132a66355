/*
 * Condition test that passes when every question with a non-empty group has the configured group.
 * ReadXml builds it from the "group" attribute and returns null when that attribute is absent or
 * empty.
 */
using System;
using System.Xml;
using System.Linq;

namespace Evvinia.CEApp.Forms.Questionnaire
{
    public class AllGroupTest : TestBase
    {
        private string Group;

        public static AllGroupTest ReadXml(XmlReader testNode)
        {
            string Group = testNode.GetAttribute("group");

            if (!string.IsNullOrEmpty(Group))
            {
                return new AllGroupTest { Group = Group };
            }

            return null;
        }

        protected override bool RawTest(Questionnaire questions)
        {
            // Questions with no group are skipped. If none remain, All returns true, so the test
            // passes with nothing to compare.
            return questions.OfType<IRecordedGroup>().Where(q => q is IQuestion && (!String.IsNullOrEmpty(q.Group))).All(q => Group == q.Group);
        }
    }
}
