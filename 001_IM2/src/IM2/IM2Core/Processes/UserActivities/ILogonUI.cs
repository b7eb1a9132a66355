using System.Windows.Forms;

namespace Evvinia.CEApp.Processes.UserActivities
{
    public interface ILogonUI
    {
        /// <summary>
        /// Sets the display state of the operating site required dialog.
        /// </summary>
        /// <param name="OperatingSiteID">The operating site id.</param>
        void SetOperatingSiteID(string OperatingSiteID);
    }
}
