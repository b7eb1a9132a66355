/*
 * Process step that runs the selected menu item's sentry process when the item names one. The
 * result stays at Next(0) when there is no sentry, when the observer is not a menu controller, or
 * when the sentry passes. It becomes Next(1) only when the sentry fails.
 */
using System;
using Evvinia.CEApp.MenuScreens;
using Evvinia.CEApp.ProcessControl;
using Evvinia.CEApp.Process;
namespace Evvinia.CEApp.Processes
{
    public class SentryCheck : SimpleProcessControlLogic
    {
        public const int SecurityCheckRequired = 0;
        public const int NoSecurityCheckRequired = 1;

        public override void Run()
        {
            //set default
            this.WorkflowResult = new WorkflowResults(ProcessResults.Next, 0);
            IMenuController menuObserver = this.Observer as IMenuController;
            if (menuObserver != null)
            {
                //get the selected item and sentry
                string sentry = menuObserver.SelectedMenuItem.Sentry;
                if (!String.IsNullOrEmpty(sentry))
                {
                    //go to process
                    ISentryProcessController processControl = menuObserver.SelectedMenuItem.CreateSentryProcess();
                    processControl.ProcessFlow();
                    // A false SentryResult selects index 1.
                    if(!processControl.SentryResult)
                    {
                        //set result to not continue
                        this.WorkflowResult = new WorkflowResults(ProcessResults.Next, 1);
                    }
                }
            }
        }
    }
}
