/*
 * Workflow step that loads the newest questionnaire recorded for the vehicle event named by a
 * subclass and hands it to the observer for review. Branch 0 means a questionnaire was found.
 * Branch 1 covers every other case, and sets a no-results error when the observer accepts
 * messages.
 */
using System;
using Evvinia.CEApp.Language;
using Evvinia.CEApp.ProcessControl;
using Evvinia.EPOD.Events;
using BraneRio;

namespace Evvinia.CEApp.Processes.VehicleActivities
{
    public abstract class LoadLatestVehicleEventQuestionnaire : SimpleProcessControlLogic
    {
        protected abstract string EventName { get; }

        public override void Run()
        {
            // Starts on branch 1, so a missing reviewer observer or a missing questionnaire both
            // end there without further assignment.
            WorkflowResult = new WorkflowResults(ProcessResults.CompletedSuccessfully, 1);

            var reviewer = base.Observer as IQuestionnaireReviewer;
            if (reviewer != null)
            {
                reviewer.SavedQuestionnaire = GetLatestVehicleEventQuestionnaire(EventName);

                if (reviewer.SavedQuestionnaire != null)
                {
                    WorkflowResult = new WorkflowResults(ProcessResults.CompletedSuccessfully, 0);
                }
                else
                {
                    var messageObserver = base.Observer as IMessageProcessObserver;
                    if (messageObserver != null)
                    {
                        messageObserver.UserErrorMessage = UserErrorMessages.VehicleCheckNoResults;
                    }
                }
            }
        }

        private CQuestionnaire GetLatestVehicleEventQuestionnaire(string eventName)
        {
            // Returns null both when no questionnaire ID exists for the event and when the ID does
            // not load a record.
            Guid? questionnaireId = VehicleActivity.VehicleAPI.LatestEventQuestionnaireId(eventName);
            if (questionnaireId != null)
            {
                CQuestionnaire cqResult = new CQuestionnaire();
                if (cqResult.LoadByPrimaryKey(questionnaireId.Value))
                {
                    return cqResult;
                }
            }

            return null;
        }
    }
}
