/*
 * Prepares the comment entry screen for the first pending end comment capture. It takes its texts
 * from Translator and sets the required length and the instruction according to whether the
 * capture is optional.
 */
namespace Evvinia.CEApp.Processes.ItemIdentification
{
    using Evvinia.CEApp.Forms;
    using Evvinia.CEApp.ProcessControl;

    public class IH_SetupEndStatusCmt : SimpleProcessControlLogic
    {
        /// <summary>
        /// Setup comment box while capturing End Data
        /// </summary>
        public override void Run()
        {
            IEnterCommentParams enterCommentParams = this.Observer as IEnterCommentParams;
            IItemScanningProcessObserver itemScanningProcessObserver = this.Observer as IItemScanningProcessObserver;

            // Uses the same lookup as IH_SetEndComment, so both steps act on the same capture as
            // long as its DataPending flag stays set.
            EndCommentDataCapture endCommentDataCapture = itemScanningProcessObserver.EndCommentList.Find(ecdc => ecdc.DataPending);

            enterCommentParams.ScreenTitle = this.Translator.Text("ScreenTitle");
            // A mandatory comment needs at least one character, while an optional one may be left
            // empty.
            enterCommentParams.MinLength = endCommentDataCapture.Optional ? 0 : 1;
            // The chosen translated instruction serves as a format string, with the capture's
            // joined code texts (for example "A, B") placed at {0}.
            enterCommentParams.CommentInstruction = string.Format(endCommentDataCapture.Optional ? this.Translator.Text("CommentInstructionOptional") : this.Translator.Text("CommentInstructionMandatory"), endCommentDataCapture.StringCodes);
            enterCommentParams.ErrorMessage = this.Translator.Text("ErrorMessage");
            enterCommentParams.CommentTitle = this.Translator.Text("CommentTitle");
            enterCommentParams.EndCapture = true;

            this.WorkflowResult = new WorkflowResults(ProcessResults.Success, (int)SetupEndStatusCommentResults.Next);
        }
    }
}
