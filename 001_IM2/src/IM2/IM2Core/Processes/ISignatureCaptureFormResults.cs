using Evvinia.CEApp.Forms.ImageCapture;

namespace Evvinia.CEApp.Processes {
    
    /// <summary>
    /// The signature screen communicates back its state through this interface
    /// </summary>
    public interface ISignatureCaptureFormResults {
        /// <summary>
        /// Indicates if the signature was skipped and the workflow should proceed without capturing a signature image.
        /// </summary>
        bool SignatureSkipped { get; set; }

        /// <summary>
        /// If the signature was captured - provides the image so that the process can store the signature.
        /// </summary>
        CapturedImage SignatureImage { get; set; }

        /// <summary>
        /// If the capture was a disputed delivery and this result indicates so - the user is on the disputed capture option.
        /// </summary>
        bool Disputed { get; set; }    
    }
}
