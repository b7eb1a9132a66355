using Evvinia.Controls;

namespace Evvinia.CEApp.Forms
{
    /// <summary>
    /// Interface used for those controls implementing a comms status display.
    /// </summary>
    public interface ICommsStatusListItem
    {
        /// <summary>
        /// Display title.
        /// </summary>
        string StatusLine { get; set; }
        /// <summary>
        /// display IP Address.
        /// </summary>
        string IPLine { get; set; }
        /// <summary>
        /// Display signel strength
        /// </summary>
        string SigLine { get; set; }
    }
}
