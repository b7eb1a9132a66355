/*
 * A process step whose run always ends with result Done on branch 0.
 */
namespace Evvinia.CEApp.ProcessControl
{
	public class ProcessDoneProcess : SimpleProcessControlLogic
	{
		public override void Run()
        {
            WorkflowResult = new WorkflowResults(ProcessResults.Done,0);
		}
	}
}
