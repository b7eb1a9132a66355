/*
 * Pairs a Condition string with an OnConditionFalse string; Empty, with both null, is a new
 * Questionnaire's starting default.
 */
namespace Evvinia.CEApp.Forms.Questionnaire
{
    public class DefinedDefault
    {
        public string Condition { get; set; }
        public string OnConditionFalse { get; set; }

        public static readonly DefinedDefault Empty = new DefinedDefault { Condition = null, OnConditionFalse = null };
    }
}
