/*
 * Runs the status code selection process as a child step. It copies the parent's screen, category
 * and status titles, its help texts, and the status function, job type, task type and item type
 * used to filter statuses. The deferred result stays NEW_2ND_STATUS_RECOMMENDED unless the user
 * approves a status.
 */
using Evvinia.CEApp.ProcessControl;
using Evvinia.CEApp.Processes.ItemIdentification;

namespace Evvinia.CEApp.Processes
{
    public class IH_CallNormalStatusSelectionProcess : SimpleProcessControlLogic
    {
        override public void Run()
        {
            StatusCodeSelectionProcess scsp = new StatusCodeSelectionProcess();
            IStatusSelectionProcessObserver statusController = scsp;
            IItemScanningProcessObserver parentProcess = Observer as IItemScanningProcessObserver;

            parentProcess.StateMachine.DeferredResult = (int)ProcessResults.NEW_2ND_STATUS_RECOMMENDED;

            statusController.ScreenTitle = parentProcess.ScreenTitle;
            statusController.ApplicableStatusFunction = parentProcess.ApplicableStatusFunction;
            statusController.ApplicableJobType = parentProcess.ApplicableJobType;
            statusController.ApplicableTaskType = parentProcess.ApplicableTaskType;
            statusController.ApplicableItemType = parentProcess.ApplicableItemType;
            statusController.CategoryTitle = parentProcess.CategoryTitle;
            statusController.StatusTitle = parentProcess.StatusTitle;
            statusController.CategoryHelpText = parentProcess.CategoryHelpText;
            statusController.StatusHelpText = parentProcess.StatusHelpText;
            statusController.SelectStatusOnly = 1;

            // Blocks until the child process ends, so its result is ready below.
            scsp.ProcessFlow();


            ProcessResults psnw = (ProcessResults)scsp.WorkFlowResult;

            // Approval stores the chosen code as the newly selected status, sets the deferred
            // result to FINISHED and continues on branch 0; otherwise the flow takes branch 1.
            if (psnw == ProcessResults.APPROVE)
            {
                parentProcess.NewlySelectedStatus = statusController.SelectedStatus.StatusCode;
                parentProcess.StateMachine.DeferredResult = (int)ProcessResults.FINISHED;
                WorkflowResult = new WorkflowResults(ProcessResults.CONTINUE, 0);
            }
            else
            {
                WorkflowResult = new WorkflowResults(ProcessResults.CONTINUE, 1);
            }
        }
    }
}
