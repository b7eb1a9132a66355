/*
 * Confirms a program upgrade with one form. Loading fills the confirmation text through the
 * translator for this process's name, falling back to an English default. On a Next result, Update
 * clears the read-only attribute under the \Program Files directory, then asks the application to
 * stop with the "ProgramUpgrade" reason and finishes the process as Done.
 */
using Evvinia.CEApp.ProcessControl;
using Evvinia.CEApp.Forms;
using Evvinia.Resources;
using Evvinia.CEApp.Process;
using Evvinia.CEApp.ConcreteMenuItems;
using Evvinia.CEApp.Menu;
using System.IO;

namespace Evvinia.CEApp.Processes
{
    public class UpgradeProcess : StandardProcessControllerBaseX
    {
        public UpgradeProcess()
        {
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
                Evvinia.Utils.File.ClearFileAttribute(new DirectoryInfo(@"\Program Files"), FileAttributes.ReadOnly);
                AppGlobals.SetStopApplication("ProgramUpgrade", "UserSelected");
                
                tf.WorkflowResult = (WorkflowResults)ProcessResults.Done;
            }
        }

        public override void Loading(IProcessControlUI f)
        {
            if (f is TaskConfirmForm)
            {
                TaskConfirmForm tf = f as TaskConfirmForm;

                ITranslator trans = TranslatorFactory.ForName(this.Name);
                string defaultString = "This will update the application to the latest release.\n\n\nPlease confirm the request.";
                tf.ConfirmText = trans.Translate("ConfirmText", defaultString);
            }
        }

        public override MenuItem PreferredMenuItem()
        {
            return new UpgradeMenuItem();
        }
    }
}
