/*
 * Contract for objects that expose questionnaire identifiers; the getter returns the List itself,
 * so callers can add or remove entries.
 */
using System.Collections.Generic;
using Evvinia.CEApp.EventHandlers;
using Evvinia.CEApp.Processes;
using Evvinia.CEApp.SatNavHAL;
using Microsoft.WindowsMobile.Status;

namespace Evvinia.CEApp.Forms.Questionnaire
{
    public interface IQuestionIdentifiers
    {
        List<QuestionnaireIdentifier> Identifiers{get;}
    }
}
