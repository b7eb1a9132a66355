/*
 * Sets the observer's TaskToRun to its NextTaskToStart. It returns StartTask when there is such a
 * task, and NoNextItemToStart when TaskToRun is null.
 */
using Evvinia.CEApp.ProcessControl;

namespace Evvinia.CEApp.Processes.JobSummary
{
  public class AutoStartTaskOrTaskList : SimpleProcessControlLogic
  {
    public override void Run()
    {
      ITaskListProcessObserver observer = (ITaskListProcessObserver)this.Observer;

      observer.TaskToRun = observer.NextTaskToStart;
      WorkflowResult = (observer.TaskToRun == null) ? 
        new WorkflowResults(ProcessResults.Ok, WorkResult.NoNextItemToStart) : 
        new WorkflowResults(ProcessResults.Ok, WorkResult.StartTask);
    }
  }
}
