using BraneRio;
using Evvinia.CEApp.Processes;

namespace Evvinia.CEApp.Processes
{
    /// <summary>
    /// Implement for questionnaires that should support viewing past questionnaires.
    /// </summary>
    public interface IQuestionnaireReviewer : IQuestionnaireData
    {
        CQuestionnaire SavedQuestionnaire{get;set;}
    }
}
