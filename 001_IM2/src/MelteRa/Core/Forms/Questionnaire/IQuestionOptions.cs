/*
 * Contract that exposes QuestionnaireOption entries as a List that callers can change in place.
 */
using System.Collections.Generic;

namespace Evvinia.CEApp.Forms.Questionnaire
{
    public interface IQuestionOptions
    {
        List<QuestionnaireOption> Options { get;}
    }
}
