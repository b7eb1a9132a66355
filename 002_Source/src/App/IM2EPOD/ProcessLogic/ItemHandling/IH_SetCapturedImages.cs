/*
 * Completes a photo step: sets the state machine's deferred result to FINISHED, copies the
 * captured images into the state context's EnteredPhotos and continues on branch 0. The observer
 * must implement both interfaces.
 */
using Evvinia.CEApp.Forms.ImageCapture;
using Evvinia.CEApp.ProcessControl;
using Evvinia.CEApp.Processes.ItemIdentification;

namespace Evvinia.CEApp.Processes
{
    public class IH_SetCapturedImages : SimpleProcessControlLogic
    {
        override public void Run()
        {
            IItemScanningProcessObserver cr = Observer as IItemScanningProcessObserver;
            cr.StateMachine.DeferredResult = (int)ProcessResults.FINISHED;
            IImageCaptureParams icp = Observer as IImageCaptureParams;
            cr.StateMachine.StateContext.EnteredPhotos = icp.Images;
            WorkflowResult = new WorkflowResults(ProcessResults.CONTINUE, 0);
        }
    }
}
