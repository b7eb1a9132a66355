/*
 * Asks the user to confirm a software update and then applies it. The flow holds a single
 * TaskConfirmForm step. Loading fills the form's prompt before it is shown, and Update, called
 * with the same form, runs the update check and applies its result once the user chose Next.
 */
using Evvinia.CEApp.ConcreteMenuItems;
using Evvinia.CEApp.Forms;
using Evvinia.CEApp.Menu;
using Evvinia.CEApp.Process;
using Evvinia.CEApp.ProcessControl;

namespace Evvinia.CEApp.Processes
{
    public class AutomaticUpdateProcess : StandardProcessControllerBaseX
    {
        public AutomaticUpdateProcess()
        {
            // One branch with no When/Go rules, so the confirm form is the only step in this flow.
            flowControl = new WorkBranches
                {
                    WorkBranch.Inst<TaskConfirmForm>()
                };
        }

        public override void Update(IProcessControlUI f)
        {
            if ((f as TaskConfirmForm) != null)
            {
                var form = f as TaskConfirmForm;
                if (form.WorkflowResult == ProcessResults.Next)
                {
                    // The update check runs only after confirmation, and its result goes straight
                    // into the apply call.
                    AppGlobals.ApplySoftwareUpdate(
                        AppGlobals.CheckSoftwareUpdate());
                    // After the update is applied, the result changes from Next to Done, so the
                    // step reports that it finished its work.
                    form.WorkflowResult = ProcessResults.Done;
                }
            }
        }

        public override void Loading(IProcessControlUI f)
        {
            if (f is TaskConfirmForm)
            {
                var form = f as TaskConfirmForm;
                var translator = TranslatorFactory.ForName(Name);

                const string defaultText =
                    "This will close the application and automatically update the software. This may take several minutes.\n\n\nPlease confirm the request.";
                // The prompt is looked up under this process's name with the key ConfirmText, and
                // the English text above is the default.
                form.ConfirmText = translator.TextWithDefault("ConfirmText", defaultText);
            }
        }

        public override MenuItem PreferredMenuItem()
        {
            return new AutomaticUpdateMenuItem();
        }
    }
}
