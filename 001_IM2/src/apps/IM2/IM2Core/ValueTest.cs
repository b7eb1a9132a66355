/*
 * Condition test that passes when the named parameter or question holds exactly the configured
 * value. ReadXml returns null unless both the "question" and "value" attributes are non-empty.
 */
using System.Xml;

namespace Evvinia.CEApp.Forms.Questionnaire
{
    public class ValueTest : TestBase
    {
        private string Key;
        private string Value;
        public static ValueTest ReadXml(XmlReader testNode)
        {
            string Key = testNode.GetAttribute("question");
            string Value = testNode.GetAttribute("value");

            if (!string.IsNullOrEmpty(Key) && !string.IsNullOrEmpty(Value))
            {
                return new ValueTest { Key = Key, Value = Value };
            }

            return null;
        }

        protected override bool RawTest(Questionnaire q)
        {
            if (q.Parameters.ContainsKey(Key))
            {
                // String == is ordinal and case-sensitive, so "Yes" does not match "yes".
                return q.Parameters[Key].Value == Value;
            }

            // An unknown key passes. A known question fails if it has no recorded value, is not an
            // IRecordedValue, or its RValue differs.
            IQuestion question = q[Key];
            if (question != null)
            {
                if (question.RecordedValue == null)
                {
                    return false;
                }
                IRecordedValue valuedQ = question as IRecordedValue;
                if (valuedQ == null || valuedQ.RValue != Value)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
