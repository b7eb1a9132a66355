/*
 * Three workflow steps for the job summary process, each ending with a UserInteraction result.
 * Only the save step does work first: it saves the job through the observing controller.
 */
using Evvinia.CEApp.ProcessControl;
using Evvinia.CEApp.Processes;

namespace Evvinia.CEApp.Forms.Job_Summary
{
    class JobProcessPostProcess : SimpleProcessControlLogic
    {
        public override void Run()
        {
            WorkflowResult =
                new WorkflowResults(ProcessResults.UserInteraction);
        }
    }

    class JobProcessPostProcessSave : SimpleProcessControlLogic
    {
        public override void Run()
        {
            // If the observer is not a JobProcessControllerBase, no save happens, but the step
            // still reports UserInteraction.
            JobProcessControllerBase jpcb =
                Observer as JobProcessControllerBase;
            if (jpcb != null)
            {
                jpcb.JobAPI.SaveJob();
            }
            WorkflowResult =
                new WorkflowResults(ProcessResults.UserInteraction);
        }
    }

    class JobProcessPauseCheck : SimpleProcessControlLogic
    {
        public override void Run()
        {
            WorkflowResult = new WorkflowResults(ProcessResults.UserInteraction);
        }
    }


}
