using Evvinia.CEApp.Menu;

namespace Evvinia.CEApp.MenuScreens
{
    /// <summary>
    /// Interface to allow a menu item to be selected.
    /// </summary>
    public interface IMenuController
    {
        /// <summary>
        /// The selected menu option.
        /// </summary>
        MenuItemSelected SelectedMenuItem { get; }
    }
}
