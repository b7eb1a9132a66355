using Evvinia.CEApp.ProcessControl;

namespace Evvinia.CEApp.Processes
{
    /// <summary>
    /// A workflow logic class to store if a given job set's run notes have been shown and to not do so again.
    /// </summary>
    public class RecordRunNotesAsShown : SimpleProcessControlLogic
    {
        public override void Run()
        {
            RunActivity.JobSetStrategy.CurrentJobSetNotesRead = true;
            WorkflowResult = ProcessResults.OK;
        }
    }
}
