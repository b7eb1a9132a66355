/*
 * Runs a single confirmation screen and, when the user confirms, asks the application to stop with
 * the arguments BootProgram and Telnet. The constructor sets the flow to one TaskConfirmForm step.
 * Loading fills that form's translated text, and Update checks the form's result.
 */
using System;
using Evvinia.CEApp;
using Evvinia.CEApp.Forms;
using Evvinia.CEApp.ConcreteMenuItems;
using Evvinia.CEApp.Language;
using Evvinia.CEApp.Menu;
using Evvinia.CEApp.ProcessControl;
using Evvinia.CEApp.Process;

namespace Evvinia.CEApp.Processes
{
    public class BootProgramProcess : StandardProcessControllerBaseX
    {
        public override void Update(IProcessControlUI f)
        {
            // Forms of any other type are ignored, so only the confirm step can trigger the stop.
            if (f is TaskConfirmForm)
            {
                TaskConfirmForm confirmForm = f as TaskConfirmForm;
                if ((ProcessResults)confirmForm.WorkflowResult == ProcessResults.Next)
                {
                    AppGlobals.SetStopApplication("BootProgram", "Telnet");
                    // A Next result is replaced by Done once the stop has been requested, so the
                    // flow does not carry on as a normal Next.
                    confirmForm.WorkflowResult = (WorkflowResults)ProcessResults.Done;
                }
            }
        }

        public override void Loading(IProcessControlUI f)
        {
            if (f is TaskConfirmForm)
            {
                TaskConfirmForm confirmForm = f as TaskConfirmForm;
                String defaultStr =
                    "This will boot device into Telnet mode\n\n\n" +
                    "Please confirm the request.";
                if (confirmForm != null)
                {
                    // Looks up the text under the key ConfirmText and passes the English text
                    // above as its default.
                    confirmForm.ConfirmText = confirmForm.Translator.Translate("ConfirmText", defaultStr);
                }
            }
        }

        public override Evvinia.CEApp.Menu.MenuItem PreferredMenuItem()
        {
            return new BootProgramMenuItem();
        }

        public BootProgramProcess()
            : base()
        {            
            // The flow has only one branch, so the confirm form is the only screen this process
            // shows.
            this.flowControl = new WorkBranches() { WorkBranch.Inst<TaskConfirmForm>() };
        }
    }
}
