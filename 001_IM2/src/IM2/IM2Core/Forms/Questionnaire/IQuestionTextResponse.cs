using System.Windows.Forms;

using Evvinia.CEApp.DataSources;
using Evvinia.CEApp.Processes;

namespace Evvinia.CEApp.Forms.Questionnaire
{
    /// <summary>
    /// Interface for QuestionBase instances that need to perform an action when a
    /// search is requested.  Dismissed if returning Y otherwise processing continues.
    /// </summary>
    public interface IQuestionTextResponse
    {
        HandlerResult HandleResponse(IQuestionnaireForm Form, string Value, Questionnaire q);
        void InitialiseControl(TextBox TextControl, Questionnaire q);

    }
}
