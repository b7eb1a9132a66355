using System.Collections.Generic;
using Evvinia.CEApp.Processes;
using System;

namespace Evvinia.CEApp.MenuScreens
{
    /// <summary>
    /// Interface used for those menu controllers implementing a back stack.
    /// </summary>
    /// <typeparam name="TMenuType">The item id of the menu.</typeparam>
    public interface IMenuStackController<TMenuType> where TMenuType : struct, IConvertible, IComparable, IFormattable
    {
        /// <summary>
        /// The previous menus.  
        /// </summary>
        List<MenuControllerProcessBase<TMenuType>.MenuData> CurrentMenus { get; }

        /// <summary>
        /// Add a new menu into the current stack
        /// </summary>
        /// <param name="menu">The menu item.</param>
        void AddMenu(TMenuType menu);
    }
}
