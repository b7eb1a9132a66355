using BraneRio;

namespace Evvinia.CEApp.Processes
{
    /// <summary>
    /// Observer for Change Operating Site screen.
    /// </summary>
    public interface IChangeOperatingSiteObserver
    {
        /// <summary>
        /// Return the operating sites.
        /// </summary>
        /// <returns>The operating sites.</returns>
        VSitesCollection GetOperatingSites();
    }

}
