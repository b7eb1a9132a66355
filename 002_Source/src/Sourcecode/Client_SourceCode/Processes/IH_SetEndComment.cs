/*
 * Copies the text typed on the comment screen into the first end comment capture that is still
 * pending, then reports success to the workflow.
 */
namespace Evvinia.CEApp.Processes.ItemIdentification
{
    using Evvinia.CEApp.Forms;
    using Evvinia.CEApp.ProcessControl;

    public class IH_SetEndComment : SimpleProcessControlLogic
    {
        /// <summary>
        /// Create the comment for the item status
        /// </summary>
        public override void Run()
        {
            IItemScanningProcessObserver itemScanningProcessObserver = this.Observer as IItemScanningProcessObserver;
            IEnterCommentParams enterCommentParams = this.Observer as IEnterCommentParams;

            // Find returns the first capture with DataPending set, or null when there is none.
            EndCommentDataCapture endCommentDataCapture = itemScanningProcessObserver.EndCommentList.Find(ecdc => ecdc.DataPending);

            // Set before the comment is stored, whether or not any text was entered.
            itemScanningProcessObserver.StateMachine.DeferredResult = (int)EndCommentResults.Next;

            // Null or empty text leaves EndComment as it was, so a blank optional comment adds no
            // Comment object.
            if (!string.IsNullOrEmpty(enterCommentParams.EnteredComment.Text))
            {
                endCommentDataCapture.EndComment = new Comment() { Text = enterCommentParams.EnteredComment.Text };
            }

            this.WorkflowResult = new WorkflowResults(ProcessResults.Success, (int)SetupEndStatusCommentResults.Next);
        }
    }
}
