using Evvinia.CEApp.ProcessControl;

namespace Evvinia.CEApp.Processes.Events
{
    /// <summary>
    /// Considers the observer as an IStartEndEventObserver and returns a next result depending on whether
    /// its IsStart property is true.
    /// </summary>
    public class IsStartOfEvent : SimpleProcessControlLogic
    {
        public override void Run()
        {
            var obs = (IStartEndEventObserver)Observer;
            WorkflowResult = obs.IsStart ? new WorkflowResults(ProcessResults.Next, 0) : new WorkflowResults(ProcessResults.Next, 1);
        }
    }
}
