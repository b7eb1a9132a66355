/*
 * Copies the name, signature image and dispute details gathered in ItemSignatureObserver onto the
 * first pending entry of ItemScanningObserver.EndSignatureList, then reports DATA_CAPTURED.
 */
using System.Collections.Generic;
using Evvinia.EPOD.Processes.SignatureCapture;
using Evvinia.CEApp.Processes.Scanning;
using Evvinia.CEApp.ProcessControl;
using Evvinia.CEApp.Processes.Scanning.ItemStates;
using Evvinia.CEApp.Forms.ImageCapture;

namespace Evvinia.CEApp.Processes.ItemIdentification
{
    public class IH_CommitEndSignatureCapture : ItemScanningProcessBase
    {
        public override void Run()
        {
            // Find returns the first entry with DataPending set, so at least one entry must be
            // pending when this runs.
            EndSignatureDataCapture pendingData = ItemScanningObserver.EndSignatureList.Find(esdc => esdc.DataPending);
            pendingData.EnteredName = ItemSignatureObserver.EnteredName;
            // Images is replaced only when an image exists, so a skipped signature keeps the
            // entry's previous Images.
            if (ItemSignatureObserver.SignatureImage != null)
            {
                pendingData.Images = new List<CapturedImage>(1) { ItemSignatureObserver.SignatureImage };
            }
            pendingData.Disputed = ItemSignatureObserver.Disputed;
            pendingData.DisputedStatus = ItemSignatureObserver.DisputedStatus;

            ItemScanningObserver.StateMachine.DeferredResult = 0;
            WorkflowResult = new WorkflowResults((int)ProcessResults.Completed, (int)SUB_PROCESS_RESULTS.DATA_CAPTURED);
        }
    }
}
