using System.Windows.Forms;
using Evvinia.CEApp.Processes;

namespace Evvinia.CEApp.Forms.Questionnaire
{

    /// <summary>
    /// Interface implemented by forms that hold questionnaires.
    /// </summary>
    public interface IQuestionnaireForm
    {
        void SetQuestionnaire(Questionnaire toUse, IQuestionnaireData handler);
        Questionnaire GetQuestionnaire();
        /// <summary>
        /// Confirm with the application that a question should be present
        /// </summary>
        DialogResult ConfirmQuestionResponse(string Message);

        /// <summary>
        /// Indicates whether to filter this form out when no active questionnaire is available.
        /// </summary>
        bool SkipIfNoQuestionnaire { get; set;}

        bool IsReadOnly { get;}
    }
}
