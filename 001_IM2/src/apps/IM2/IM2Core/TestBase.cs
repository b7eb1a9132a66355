/*
 * Base for condition tests: Test runs the subclass's RawTest and inverts the result when Not is
 * set.
 */
namespace Evvinia.CEApp.Forms.Questionnaire
{
    public abstract class TestBase : IConditionTest
    {
        public bool Not { get; set; }
        protected abstract bool RawTest(Questionnaire q);

        public bool Test(Questionnaire q)
        {
            bool result = RawTest(q);
            if (!Not) { return result; }
            return !result;
        }
    }
}
