/*
 * Runs one confirmation screen and, when the user confirms, stops synchronisation and asks the
 * application to stop for a normal exit chosen by the user. The framework calls Loading to fill
 * the confirmation text from the translator for this process's name, with an English default. It
 * then calls Update once the form returns. Only a Next result triggers the shutdown, and that
 * result is rewritten to Done so the flow finishes.
 */
using Evvinia.CEApp.ProcessControl;
using Evvinia.CEApp.Forms;
using Evvinia.Resources;
using Evvinia.CEApp.Process;
using Evvinia.Synchronization.Client;
using Evvinia.CEApp.Menu;
using Evvinia.CEApp.ConcreteMenuItems;

namespace Evvinia.CEApp.Processes
{
    public class ExitProcess : StandardProcessControllerBaseX
    {
        public ExitProcess()
        {
            // The flow has a single branch, so the confirmation form is the only step.
            flowControl = new WorkBranches()
            {
                WorkBranch.Inst<TaskConfirmForm>(),
            };
        }

        public override void Update(IProcessControlUI f)
        {
            TaskConfirmForm tf = f as TaskConfirmForm;
            if (tf != null && ((ProcessResults)tf.WorkflowResult == ProcessResults.Next))
            {
                // signal the application stop
                IM2SyncManager.AbortSynchronisation();
                AppGlobals.SetStopApplication("NormalExit", "UserSelected");              
                // Replacing Next with Done marks the process finished once the stop has been
                // requested.
                tf.WorkflowResult = (WorkflowResults)ProcessResults.Done;
            }
        }

        public override void Loading(IProcessControlUI f)
        {
            if (f is TaskConfirmForm)
            {
                TaskConfirmForm tf = f as TaskConfirmForm;

                ITranslator trans = TranslatorFactory.ForName(this.Name);
                string defaultString = "This will close the application and return to the device operating system.\n\n\nPlease confirm the request.";
                tf.ConfirmText = trans.Translate("ConfirmText", defaultString);
            }
        }

        public override MenuItem PreferredMenuItem()
        {
            return new ExitMenuItem();
        }
    }
}
