
/*
 * Reports which part of the signature capture still needs input by checking the shared
 * ItemSignatureObserver state in a fixed order. The first unmet condition sets the sub-result,
 * always under a Completed process result. The checks run as: signature image unless skipped,
 * dispute choice when disputed, entered name unless skipped, then the end-capture flag.
 */
using Evvinia.CEApp.Processes.Scanning;
using Evvinia.CEApp.ProcessControl;
using Evvinia.CEApp.Processes.Scanning.ItemStates;
using Evvinia.EPOD.Processes.SignatureCapture; 

namespace Evvinia.CEApp.Processes.ItemIdentification
{
    public class IH_AllSignatureDataCollected : ItemScanningProcessBase
    {
        public override void Run()
        {
            if ((ItemSignatureObserver.SignatureImage == null) &&
                (!ItemSignatureObserver.SignatureSkipped))
            {
                WorkflowResult = new WorkflowResults((int)ProcessResults.Completed, (int)SUB_PROCESS_RESULTS.SIGNATURE_REQUIRED);
            }
            else if ((ItemSignatureObserver.Disputed) && 
                     (ItemSignatureObserver.DisputedStatus == null))
            {
                WorkflowResult = new WorkflowResults((int)ProcessResults.Completed, (int)SUB_PROCESS_RESULTS.CHOICE_REQUIRED);
            }
            else if (string.IsNullOrEmpty(ItemSignatureObserver.EnteredName) && !ItemSignatureObserver.NameEntrySkipped)
            {
                WorkflowResult = new WorkflowResults((int)ProcessResults.Completed, (int)SUB_PROCESS_RESULTS.NAME_REQUIRED);
            }
            else if (ItemSignatureObserver.EndCapture)
            {
                // This is reached only when signature, dispute choice and name are all settled.
                // For example, a skipped signature with a name entered and EndCapture set gives
                // END_CAPTURE.
                WorkflowResult = new WorkflowResults((int)ProcessResults.Completed, (int)SUB_PROCESS_RESULTS.END_CAPTURE);
            }
            else
            {
                WorkflowResult = new WorkflowResults((int)ProcessResults.Completed, (int)SUB_PROCESS_RESULTS.COMPLETE);
            }
        }
    }
}
