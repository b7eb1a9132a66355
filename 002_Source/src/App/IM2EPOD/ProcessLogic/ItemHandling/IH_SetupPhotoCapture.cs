/*
 * Prepares the image capture screen for the status code being applied. It sets the deferred result
 * to CAPTUREPHOTOS and fills the warning text with that code's short text. When the state context
 * marks the photo mandatory it requires one image and shows the mandatory instructions; otherwise
 * it requires zero. It then continues on branch 0.
 */
using Evvinia.CEApp.Forms.ImageCapture;
using Evvinia.CEApp.ProcessControl;
using Evvinia.CEApp.Processes.ItemIdentification;

namespace Evvinia.CEApp.Processes
{
    public class IH_SetupPhotoCapture : SimpleProcessControlLogic
    {
        override public void Run()
        {
            IItemScanningProcessObserver cr = Observer as IItemScanningProcessObserver;
            cr.StateMachine.DeferredResult = (int)ProcessResults.CAPTUREPHOTOS;
            IImageCaptureParams icp = Observer as IImageCaptureParams;
            icp.MandatoryWarnText = string.Format(Translator.Text("MandatoryWarnText"), cr.StateMachine.StateContext.CodeBeingApplied.ShortText);
            icp.MinRequiredImages = cr.StateMachine.StateContext.PhotoMandatory ? 1 : 0;
            icp.Instructions = cr.StateMachine.StateContext.PhotoMandatory ? Translator.Text("InstructionsPhotoMandatory") : Translator.Text("InstructionsPhotoOptional");
            
            WorkflowResult = new WorkflowResults(ProcessResults.CONTINUE, 0);
        }
    }
}
