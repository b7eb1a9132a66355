using Evvinia.CEApp.Menu;

namespace Evvinia.CEApp.ProcessControl
{
    /// <summary>
    /// Extension methods to an IProcessObserver - a pattern indicating support for abort on a screen.
    /// </summary>
    public interface IProcessObserverX : IProcessObserver
    {
        /// <summary>
        /// Used to set the status of titles, enable buttons etc. for a form
        /// </summary>
        void Update(IProcessControlUI f);

        /// <summary>
        /// Load method to apply appropriate tab etc.
        /// </summary>
        void Loading(IProcessControlUI f);

        /// <summary>
        /// Return the preferred menu item for the screen
        /// </summary>
        MenuItem PreferredMenuItemForForm(IProcessControlUI f);

        /// <summary>
        /// Return the preferred menu item for the observer (when no forms have been attached)
        /// </summary>
        MenuItem PreferredMenuItem();
    }
}
