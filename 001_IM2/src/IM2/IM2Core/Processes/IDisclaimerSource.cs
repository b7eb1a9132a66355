using System.Drawing;

namespace Evvinia.CEApp.Processes {

    /// <summary>
    /// Interface to supply disclaimer information to a disclaimer screen
    /// </summary>
    public interface IDisclaimerSource {
        /// <summary>
        /// Indicates whether the disclaimer should be displayed at this time
        /// </summary>
        bool IsDisclaimerRequired { get; }
        /// <summary>
        /// The text to include in the disclaimer
        /// </summary>
        string DisclaimerText { get; }
        /// <summary>
        /// The icon to display with the disclaimer
        /// </summary>
        Bitmap DisclaimerIcon { get; }

    }
}
