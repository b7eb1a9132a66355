/*
 * Prepares a test photo capture on the shared IImageCaptureParams observer. It sets translated
 * warning and instruction texts and a minimum of zero images, so capture may finish with none,
 * then continues to the next step.
 */
using Evvinia.CEApp.Forms;
using Evvinia.CEApp.Forms.ImageCapture;
using Evvinia.CEApp.Processes;
using Evvinia.CEApp.ProcessControl;
using BraneRio;


namespace Evvinia.CEApp.Processes
{
    /// <summary>
    /// Sets up the image capture parameters for a test capture
    /// </summary>
    public class SetupTestPhotoCapture : SimpleProcessControlLogic
    {
        public override void Run()
        {
            var imageParams = Observer as IImageCaptureParams;
            imageParams.MandatoryWarnText = Translator.Text("MandatoryWarnText");
            imageParams.MinRequiredImages = 0;
            imageParams.Instructions = Translator.Text("Instructions");
            WorkflowResult = new WorkflowResults(ProcessResults.DoNextStep, 0);
        }
    }
}
