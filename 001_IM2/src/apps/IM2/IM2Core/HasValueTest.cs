/*
 * Condition test that passes when the named parameter has a non-empty value or the named question
 * has a recorded value. ReadXml needs a non-empty "question" attribute.
 */
using System.Xml;

namespace Evvinia.CEApp.Forms.Questionnaire
{
    public class HasValueTest : TestBase
    {
        private string Key;
        public static HasValueTest ReadXml(XmlReader testNode)
        {
            string Key = testNode.GetAttribute("question");

            if (!string.IsNullOrEmpty(Key))
            {
                 return new HasValueTest { Key = Key };
            }
            
            return null;
        }

        protected override bool RawTest(Questionnaire q)
        {
            if (q.Parameters.ContainsKey(Key))
            {
                return !string.IsNullOrEmpty(q.Parameters[Key].Value);
            }

            IQuestion question = q[Key];
            // A key matching neither a parameter nor a question passes, as does any question whose
            // recorded value is non-null.
            if (question != null && question.RecordedValue == null)
            {
                return false;
            }
            return true;
        }
    }
}
