using System.Drawing;

namespace Evvinia.CEApp.Forms {

    /// <summary>
    /// Interface to specialise the disclaimer form based on how the form is used.
    /// </summary>
    public interface IDisclaimerForm 
    {
        /// <summary>
        /// Indicates to the form what image to display
        /// </summary>
        /// <param name="bm">A bitmap containing the image</param>
        void ShowImage(Bitmap bm);

        /// <summary>
        /// Indicates to the form what the disclaimer text is
        /// </summary>
        /// <param name="Element">The text of the disclaimer</param>
        void DisclaimerText(string Element);
    }
}
