/*
 * Runs the status code selection process as a child step to prompt for a second status. The screen
 * title shows the entered and expected quantities, and the parent's status function, job type,
 * task type and item type are passed on. The deferred result is set to NEW_2ND_STATUS_RECOMMENDED
 * first and stays that way unless the user approves.
 */
using Evvinia.CEApp.ProcessControl;
using Evvinia.CEApp.Processes.ItemIdentification;

namespace Evvinia.CEApp.Processes
{
    public class IH_CallAutoSecondStatusProcess : SimpleProcessControlLogic
    {
        override public void Run()
        {
            StatusCodeSelectionProcess scsp = new StatusCodeSelectionProcess();
            IStatusSelectionProcessObserver statusController = scsp;
            IItemScanningProcessObserver parentProcess = Observer as IItemScanningProcessObserver;

            parentProcess.StateMachine.DeferredResult = (int)ProcessResults.NEW_2ND_STATUS_RECOMMENDED;

            IItemScanningContext ctx = parentProcess.StateMachine.StateContext;

            statusController.ScreenTitle = string.Format(Translator.Text("ScreenTitle"), ctx.QtyEntered, ctx.ItemRecord.ExpectedQty);
            statusController.CategoryTitle = Translator.Text("CategoryTitle");
            statusController.StatusTitle =  Translator.Text("StatusTitle");
            statusController.CategoryHelpText = Translator.Text("CategoryHelpText");
            statusController.StatusHelpText = Translator.Text("StatusHelpText");

            statusController.ApplicableStatusFunction = parentProcess.ApplicableStatusFunction;
            statusController.ApplicableJobType = parentProcess.ApplicableJobType;
            statusController.ApplicableTaskType = parentProcess.ApplicableTaskType;
            statusController.ApplicableItemType = parentProcess.ApplicableItemType;

            statusController.SelectStatusOnly = 1;

            // Runs synchronously, so its WorkFlowResult can be read straight after.
            scsp.ProcessFlow();


            ProcessResults psnw = (ProcessResults)scsp.WorkFlowResult;

            // On approval the chosen code becomes the latest auto-prompted second status, the
            // deferred result becomes FINISHED and the flow continues on branch 0. Any other
            // result continues on branch 1.
            if (psnw == ProcessResults.APPROVE)
            {
                parentProcess.LatestAutoPrompted2ndStatus = statusController.SelectedStatus.StatusCode;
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
