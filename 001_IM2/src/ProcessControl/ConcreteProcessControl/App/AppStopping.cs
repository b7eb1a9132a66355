/*
 * A logic step that does no work; when run, it only reports AbortTask as its result.
 */
using Evvinia.CEApp.ProcessControl;
using Evvinia.CEApp.Process;

namespace Evvinia.CEApp.Processes
{
    public class AppStopping : SimpleProcessControlLogic
    {
        public override void Run()
        {
            WorkflowResult = ProcessResults.AbortTask;
        }
    }
}
