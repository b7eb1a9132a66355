/*
 * Stores the photos from the image capture screen on the first end-photo entry still marked
 * DataPending, then sets the deferred result to FINISHED and continues on branch 0.
 */
using Evvinia.CEApp.Forms.ImageCapture;
using Evvinia.CEApp.ProcessControl;
using Evvinia.CEApp.Processes.ItemIdentification;
using System.Collections.Generic;

namespace Evvinia.CEApp.Processes
{
    public class IH_SetEndCapturedImages: SimpleProcessControlLogic
    {
        override public void Run()
        {
            IItemScanningProcessObserver cr = Observer as IItemScanningProcessObserver;
            cr.StateMachine.DeferredResult = (int)ProcessResults.FINISHED;
            IImageCaptureParams icp = Observer as IImageCaptureParams;
            // A pending entry must exist whenever images were captured, because the result is used
            // without a null check.
            EndPhotoDataCapture endPhotoCapture = cr.EndPhotoList.Find(
                delegate(EndPhotoDataCapture epdc)
                {
                    return epdc.DataPending;
                }
            );

            // Null images leave the entry's existing list as it is; otherwise that list is
            // replaced by a fresh copy.
            if (icp.Images != null)
            {
                endPhotoCapture.Images = new List<CapturedImage>();
                foreach (CapturedImage ci in icp.Images)
                {
                    endPhotoCapture.Images.Add(ci);
                }
            }

            WorkflowResult = new WorkflowResults(ProcessResults.CONTINUE, 0);
        }
    }
}
