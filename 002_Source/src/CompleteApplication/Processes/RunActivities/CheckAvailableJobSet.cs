/*
 * A workflow step that always returns GO, with 0 when the current strategy requires an available
 * job set and 1 otherwise.
 */
namespace Evvinia.CEApp.Processes.RunActivities
{
    public class CheckAvailableJobSet : ProcessControl.SimpleProcessControlLogic
    {
        public override void Run()
        {
            if (RunActivity.JobSetSelectionStrategy.RequiresAvailableJobSet)
                WorkflowResult = new ProcessControl.WorkflowResults(ProcessControl.ProcessResults.GO, 0);
            else
                WorkflowResult = new ProcessControl.WorkflowResults(ProcessControl.ProcessResults.GO, 1);
        }
    }
}
