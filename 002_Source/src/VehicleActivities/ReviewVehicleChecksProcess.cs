/*
 * Process for reviewing the latest vehicle check. Its first step loads the newest vehicle-check
 * questionnaire. Branch 0 then embeds the standard questionnaire review and branch 1 shows a
 * message box. The process implements IMessageProcessObserver, so the load step can set
 * UserErrorMessage on it.
 */
using Evvinia.CEApp.Language;
using Evvinia.CEApp.Process;
using Evvinia.CEApp.ProcessControl;
using Evvinia.CEApp.ProcessControl.ProcessControllerBases;
using Evvinia.EPOD.Events;

namespace Evvinia.CEApp.Processes.VehicleActivities
{
    public class ReviewVehicleChecksProcess : QuestionnaireReviewerProcessBase, IMessageProcessObserver
    {
        /// <summary>
        /// Binds the generic loading step to the vehicle check event name.
        /// </summary>
        private class LoadLatestVehicleCheckQuestionnaire : LoadLatestVehicleEventQuestionnaire
        {
            protected override string EventName
            {
                get
                {
                    return Instant.VehicleCheck.Name;
                }
            }
        }

        public ReviewVehicleChecksProcess()
        {
            // Load step result 0 leads to the review, and 1 (no questionnaire) leads to the
            // message box. The other two branches are the targets.
            this.flowControl = new WorkBranches
            {
                WorkBranch.Inst<LoadLatestVehicleCheckQuestionnaire>().When(0).Go<EmbedStandardQuestionnaireReviewProcess>().When(1).Go<ProcessControl.DisplayMessageBoxEx>(),
                WorkBranch.Inst<EmbedStandardQuestionnaireReviewProcess>(),
                WorkBranch.Inst<ProcessControl.DisplayMessageBoxEx>()
            };
        }

        public override void Loading(ProcessControl.IProcessControlUI f)
        {
            // Do Nothing.
        }

        private UserErrorMessages userErrorMessage;
        public UserErrorMessages UserErrorMessage
        {
            get { return userErrorMessage; }
            set { userErrorMessage = value; }
        }
    }
}
