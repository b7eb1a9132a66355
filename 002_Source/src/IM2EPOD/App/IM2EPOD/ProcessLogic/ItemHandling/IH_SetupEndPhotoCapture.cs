/*
 * Prepares the image capture screen for end-of-process photos, using the first end-photo entry
 * still marked DataPending. It sets the deferred result to CAPTUREPHOTOS, requires one image
 * unless the entry is optional, and flags the capture as an end capture.
 */
using Evvinia.CEApp.Forms.ImageCapture;
using Evvinia.CEApp.ProcessControl;
using Evvinia.CEApp.Processes.ItemIdentification;

namespace Evvinia.CEApp.Processes
{
    public class IH_SetupEndPhotoCapture : SimpleProcessControlLogic
    {
        override public void Run()
        {
            IItemScanningProcessObserver cr = Observer as IItemScanningProcessObserver;
            // A pending entry must be found, because the result is read below without a null
            // check.
            EndPhotoDataCapture endPhotoCapture = cr.EndPhotoList.Find(
                delegate(EndPhotoDataCapture epdc)
                {
                    return epdc.DataPending;
                }
            );

            cr.StateMachine.DeferredResult = (int)ProcessResults.CAPTUREPHOTOS;
            IImageCaptureParams icp = Observer as IImageCaptureParams;
            icp.MandatoryWarnText = string.Format(Translator.Text("MandatoryWarnText"), cr.StateMachine.StateContext.CodeBeingApplied.ShortText);
            icp.MinRequiredImages = endPhotoCapture.Optional ? 0 : 1;
            icp.Instructions = endPhotoCapture.Optional ? Translator.Text("InstructionsPhotoOptional") : Translator.Text("InstructionsPhotoMandatory");
            icp.EndInstructions = Translator.Text("EndInstructions");
            // The translated end text is a format string, filled in with the entry's StringCodes.
            icp.EndInstructions = string.Format(icp.EndInstructions, endPhotoCapture.StringCodes);
            icp.EndCapture = true;

            WorkflowResult = new WorkflowResults(ProcessResults.CONTINUE, 0);
        }
    }
}
