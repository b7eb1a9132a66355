using Evvinia.CEApp.ProcessControl;

namespace Evvinia.CEApp.Processes
{
    /// <summary>
    /// Processes the selection of the message button from the job list screen.
    /// </summary>
    class MessagingSelectedProcess : SimpleProcessControlLogic
    {
        public override void Run()
        {
            var messages = new MessagingProcess();
            messages.ProcessFlow();
            WorkflowResult = new WorkflowResults(ProcessResults.OK, ProcessResults.Back);
        }
    }
}
