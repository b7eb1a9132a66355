
namespace Evvinia.CEApp.Forms.Questionnaire
{
    public enum ConditionResult
    {
        True,
        Hide,
        Disable
    }; 

    /// <summary>
    /// Interface used for condition explorer options
    /// </summary>
    public interface IConditionTest
    {
        bool Test(Questionnaire q);
    }
}
