/*
 * Record of a completed questionnaire: when it happened, the questionnaire itself and a nullable
 * ID it was saved under.
 */
using System;
using Evvinia.CEApp.Forms.Questionnaire;

namespace Evvinia.CEApp.Processes
{
    public interface IQuestionnaireSummary
    {
        DateTime When { get; }
        Guid? SavedQuestionnaireID { get;set;}
        Questionnaire CompletedQuestionnaire { get; set;}
    }
}
