/*
 * Stores the captured signature data in ItemScanningObserver.SignatureImageTable under a fresh
 * GUID. It then writes that GUID onto the status of the item line chosen by
 * StateContext.UpdateLineIdx, which links the line to its signature record.
 */
using System;
using System.Collections.Generic;

using Evvinia.CEApp.Processes.Scanning;
using Evvinia.CEApp.ProcessControl;
using Evvinia.CEApp.Processes.Scanning.ItemStates;
using Evvinia.EPOD.Processes.SignatureCapture;
using Evvinia.CEApp.Forms.ImageCapture;

namespace Evvinia.CEApp.Processes.ItemIdentification
{
    public class IH_CommitSignatureCapture : ItemScanningProcessBase
    {
        public override void Run()
        {
            // The table is created on the first commit, and later commits add to the same
            // dictionary.
            if (ItemScanningObserver.SignatureImageTable == null)
                ItemScanningObserver.SignatureImageTable = new Dictionary<Guid, CapturedSignatureImage>();

            // need to generate image guid to associate images with captured data
            System.Guid sigImgGuid = System.Guid.NewGuid();

            // A record is added only when a name or an image exists. The line below still receives
            // the new GUID either way.
            if (ItemSignatureObserver.EnteredName != null || ItemSignatureObserver.SignatureImage != null)
            {
                // The image is added without a null check, so a name-only capture stores a list
                // holding one null element.
                List<CapturedImage> images_list = new List<CapturedImage>(1) { ItemSignatureObserver.SignatureImage };

                ItemScanningObserver.SignatureImageTable.Add(sigImgGuid, new CapturedSignatureImage()
                                                                            {
                                                                                Images = images_list,
                                                                                EnteredName = ItemSignatureObserver.EnteredName,
                                                                                SiteID = ItemSignatureObserver.SiteID,
                                                                                Disputed = ItemSignatureObserver.Disputed,
                                                                                DisputedStatus = ItemSignatureObserver.DisputedStatus
                                                                            });
            }

            // persist signature information in the signature info structure
            int updateLine = ItemScanningObserver.StateMachine.StateContext.UpdateLineIdx;
            // UpdateLineIdx must be a valid index into ItemStatusLines. The GUID is written even
            // when no table record was added for it.
            ItemScanningObserver.StateMachine.StateContext
                        .ItemRecord.ItemStatusLines[updateLine].Status
                        .SignatureImageGroupID = sigImgGuid;

            ItemScanningObserver.StateMachine.DeferredResult = 0;
            WorkflowResult = new WorkflowResults((int)ProcessResults.Completed, (int)SUB_PROCESS_RESULTS.DATA_CAPTURED);

        }
    }
}
