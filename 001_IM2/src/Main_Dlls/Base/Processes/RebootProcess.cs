/*
 * Shows a reboot form and, when the user confirms with Next, asks the application to stop with the
 * "Reboot" reason and marks the process Done. Unlike the exit and upgrade processes, it sets no
 * form text while loading.
 */
using Evvinia.CEApp.ProcessControl;
using Evvinia.CEApp.Forms;
using Evvinia.Resources;
using Evvinia.CEApp.Process;
using Evvinia.CEApp.Menu;
using Evvinia.CEApp.ConcreteMenuItems;

namespace Evvinia.CEApp.Processes
{
    public class RebootProcess : StandardProcessControllerBaseX
    {
        public RebootProcess()
        {
            flowControl = new WorkBranches()
            {
                WorkBranch.Inst<RebootForm>(),
            };
        }

        public override void Update(IProcessControlUI f)
        {
            // Forms of any other type, and results other than Next, leave the workflow result
            // untouched.
            if (f is RebootForm)
            {
                RebootForm rbf = f as RebootForm;
                if ((ProcessResults)rbf.WorkflowResult == ProcessResults.Next)
                {
                    AppGlobals.SetStopApplication("Reboot", "UserSelected");
                    rbf.WorkflowResult = (WorkflowResults)ProcessResults.Done;
                }
            }
        }

        public override void Loading(IProcessControlUI f)
        {
        }

        public override MenuItem PreferredMenuItem()
        {
            return new RebootMenuItem();
        }
    }
}
