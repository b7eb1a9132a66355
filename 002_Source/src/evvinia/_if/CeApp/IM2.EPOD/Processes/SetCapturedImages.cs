/*
 * Saves the captured images as a new image group tied to the selected status, then continues on
 * branch 0. It gives SelectedStatus a fresh group ID, reads the ImageCapture settings for
 * immediate sending and file format, and picks the urgent or non-urgent group type to match.
 */
using System;
using BraneRio;

namespace Evvinia.CEApp.Processes
{
    public class SetCapturedImages : Evvinia.CEApp.ProcessControl.SimpleProcessControlLogic
    {
        public override void Run()
        {
            CEApp.Forms.ImageCapture.IImageCaptureParams ImageParams = Observer as
                CEApp.Forms.ImageCapture.IImageCaptureParams;

            // The Observer must implement both interfaces cast to here; StatusCodeSelectionProcess
            // implements both.
            IStatusSelectionProcessObserver observer = Observer as IStatusSelectionProcessObserver;
            observer.SelectedStatus.ImageGroupID = Guid.NewGuid();

            ConfigurationLoader temp =
                new ConfigurationLoader("ImageCapture");
            bool Urgent = temp.BoolConfigValue("SendPhotosImmediately", false);

            var imageGroupID = observer.SelectedStatus.ImageGroupID.Value;
            var fileFormat = temp["ImageFormat"] ?? "PNG";
            IImageGroup group;
            if (Urgent)
                group = new CImageGroup(imageGroupID);
            else
                group = new CImageGroupNonUrgent(imageGroupID);

            group.SaveImages(ImageParams.Images, Urgent, ImageGroupType.ScreenshotPhoto, fileFormat, "", "");

            WorkflowResult = new CEApp.ProcessControl.WorkflowResults(
                CEApp.ProcessControl.ProcessResults.DoNextStep, 0);
        }
    }
}
