namespace Evvinia.CEApp.ProcessControl
{
    /// <summary>
    /// The final step in the workflow
    /// </summary>
	public class WorkflowDone : SimpleProcessControlLogic
	{

		public override void Run()
        {
            WorkflowResult = (WorkflowResults)ProcessResults.Done;
		}
        

	}
}
