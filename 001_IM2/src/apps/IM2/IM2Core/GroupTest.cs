/*
 * Condition test comparing a configured group with the group of one named parameter or question.
 * ReadXml returns null unless both the "question" and "group" attributes are non-empty.
 */
using System.Xml;

namespace Evvinia.CEApp.Forms.Questionnaire
{
    public class GroupTest : TestBase
    {
        private string Key;
        private string Group;

        public static GroupTest ReadXml(XmlReader testNode)
        {
            string Key = testNode.GetAttribute("question");
            string Group = testNode.GetAttribute("group");

            if (!string.IsNullOrEmpty(Key) && !string.IsNullOrEmpty(Group))
            {
                return new GroupTest { Key = Key, Group = Group };
            }

            return null;
        }

        protected override bool RawTest(Questionnaire q)
        {
            // A parameter with this key takes precedence over a question with the same key. Its
            // group comes from the option whose key equals its value.
            if (q.Parameters.ContainsKey(Key))
            {
                return CheckGroup(q.Parameters[Key]);
            }

            // An unknown key passes. A known question fails if it has no recorded value, is not an
            // IRecordedGroup, or has a different group.
            IQuestion question = q[Key];
            if (question != null)
            {
                if (question.RecordedValue == null)
                {
                    return false;
                }
                return CheckGroup(question as IRecordedGroup);
            }
            return true;
        }

        private bool CheckGroup(IRecordedGroup recGroup)
        {
            if (recGroup == null)
            {
                return false;
            }
            if (recGroup.Group != Group)
            {
                return false;
            }
            return true;
        }


    }
}
