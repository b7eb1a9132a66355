/*
 * After logoff, calls ProcessFlow on a new screen lock process. It then reports a plain Next
 * result with no branch number.
 */
using Evvinia.CEApp.ProcessControl;
using Evvinia.CEApp.Processes.UserActivities;

namespace Evvinia.CEApp.Processes.UserActivities
{
    public class StandardPostLogOffScreenLock : SimpleProcessControlLogic
    {
        #region IProcessControl
        public override void Run()
        {
            ScreenLockProcess prc = new ScreenLockProcess();
            prc.ProcessFlow();

            WorkflowResult = (WorkflowResults)ProcessResults.Next;
        }
        #endregion

    }
}
