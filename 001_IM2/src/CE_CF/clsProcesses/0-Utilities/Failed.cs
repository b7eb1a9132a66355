/*
 * Ends the current task at once by setting its workflow result to abort.
 */
namespace Evvinia.CEApp.Processes
{
    using Evvinia.CEApp.Process;
    using Evvinia.CEApp.ProcessControl;

    public class Failed : SimpleProcessControlLogic
    {
        public override void Run()
        {
			// just exit task
			WorkflowResult = ProcessResults.AbortTask;
        }
    }

}
