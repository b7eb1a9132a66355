/*
 * Runs a flow with a single TaskConfirmForm step. Loading fills the form's text from the
 * ConfirmClearJobData translation, with an English fallback. When Update is called for that form,
 * it deletes the current job set through the job set strategy and records a JobDataCleared event.
 */
using Evvinia.CEApp.ProcessControl;
using Evvinia.CEApp.Forms;
using Evvinia.CEApp.Process;
using Evvinia.CEApp.Menu;
using Evvinia.CEApp;
using Evvinia.Controls;
using Evvinia.CEApp.AppWide;
using Evvinia.CEApp.Language;
using Evvinia.CEApp.ConcreteMenuItems;
using Evvinia.EPOD.Events;

namespace Evvinia.CEApp.Processes
{
    public class ClearJobDataProcess : StandardProcessControllerBaseX
    {
        public override void Update(IProcessControlUI f)
        {
            if (f is TaskConfirmForm)
            {
                // Read before deletion so the event can still carry the cleared set's internal ID.
                string internalJobSetID = RunActivity.JobSetStrategy.CurrentInternalJobSetID;
                RunActivity.JobSetStrategy.NukeJobSet();
                EventRecording.Instant(Instant.JobDataCleared, new EventData(internalJobSetID), Context.Inferred);
            }
        }

        public override void Loading(IProcessControlUI f)
        {
            if (f is TaskConfirmForm)
            {
                TaskConfirmForm tcForm = f as TaskConfirmForm;
                string defaultMessage = "This will delete all current Job Set and ancillary data. \n\n\n"
                + "Please confirm the request.";
                tcForm.ConfirmText = tcForm.Translator.Translate("ConfirmClearJobData", defaultMessage);
            }
        }

        public override MenuItem PreferredMenuItem()
        {
            return new ClearJobMenuItem();
        }

        public ClearJobDataProcess()
        {
            flowControl = new WorkBranches { WorkBranch.Inst<TaskConfirmForm>() };
        }
    }
}
