using Evvinia.CEApp.ProcessControl;

namespace Evvinia.CEApp.Processes.UserActivities
{
    /// <summary>
    /// Do things once a user has logged in.
    /// </summary>
    public class StandardNewUserLoggedOnActions : SimpleProcessControlLogic
    {
        #region IProcessControlLogic
        public override void Run()
        {      
            WorkflowResult = (WorkflowResults)ProcessResults.Next;
        }

        #endregion

    }
}
