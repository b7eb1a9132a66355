
namespace Evvinia.CEApp.Forms.Questionnaire
{
    /// <summary>
    /// Interface providing access to the underlying recorded values byt he questions & their containers
    /// </summary>
    public interface IRecordedValue
    {
        string RValue { get;}
    }
}
