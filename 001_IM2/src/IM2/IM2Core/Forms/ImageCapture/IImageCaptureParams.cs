using System.Collections.Generic;

namespace Evvinia.CEApp.Forms.ImageCapture
{
    /// <summary>
    /// Interface used by ImageCaptureForm to interact directly with processes.
    /// </summary>
    public interface IImageCaptureParams
    {
        /// <summary>
        /// The captured image
        /// </summary>
        List<CapturedImage> Images { get; set; }

        /// <summary>
        /// The minimum number of images this form must have (0 = no minimum)
        /// </summary>
        int MinRequiredImages { get; set; }

        /// <summary>
        /// The text shown if form is exited without the capture being completed
        /// </summary>
        string MandatoryWarnText { get; set; }

        /// <summary>
        /// Instructions to user on taking the image
        /// </summary>
        string Instructions { get; set; }

        /// <summary>
        /// Instructions to user at completion
        /// </summary>
        string EndInstructions { get; set; }

        /// <summary>
        /// Force the capture to end at the end of the next capture, or take the next capture if not already taken.
        /// </summary>
        bool EndCapture { get; set; }
    }
}
