/*
 * Routes the logon/logoff flow. If the current user context already has a user, it returns branch
 * LogOffFlow (15); otherwise it returns LogOnFlow (10). Both are Next results, and the owning
 * flow's branch table reads these numbers.
 */
using Evvinia.CEApp.ProcessControl;

namespace Evvinia.CEApp.Processes.UserActivities
{
    /// <summary>
    /// No pre-reqs need to be done before performing the logon off process
    /// </summary>
    public class StandardLogOnStartupChecks : SimpleProcessControlLogic
    {
        public const int LogOffFlow = 15;
        public const int LogOnFlow = 10;


        #region IProcessControl

        public override void Run()
        {
            if (UserActivity.UserStrategy.CurrentUserContext.CurrentUser != null)
            {
                WorkflowResult = new WorkflowResults(ProcessResults.Next, LogOffFlow);
            }
            else
            {
                WorkflowResult = new WorkflowResults(ProcessResults.Next, LogOnFlow);
            }
        }

        #endregion


    }
}
