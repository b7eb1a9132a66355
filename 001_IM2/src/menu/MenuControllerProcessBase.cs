using System;
using System.Collections.Generic;
using Evvinia.CEApp.Menu;
using Evvinia.CEApp.MenuScreens;
using Evvinia.CEApp.ProcessControl;

namespace Evvinia.CEApp.Processes
{
    /// <summary>
    /// A base class for process controllers that wish to use Menus
    /// </summary>
    /// <typeparam name="TMenuTypeEnum">The menu type access enum</typeparam>
    public abstract class MenuControllerProcessBase<TMenuTypeEnum> : Evvinia.CEApp.ProcessControl.StandardProcessControllerBaseX, IMenuStackController<TMenuTypeEnum>, IMenuController        where TMenuTypeEnum : struct, IConvertible, IComparable, IFormattable
    {
        /// <summary>
        /// A element describing the state of a menu with which to support the 
        /// back stack
        /// </summary>
        public class MenuData
        {
            /// <summary>
            /// The menu type used.
            /// </summary>
            public TMenuTypeEnum SelectedMenuType;
            /// <summary>
            /// Index of the item that was last selected
            /// </summary>
            public int LastSelectedIndex;
 
            /// <summary>
            /// Constructor for Menu Data
            /// </summary>
            /// <param name="t">the menu type ued</param>
            /// <param name="i">The Index of the item that was last selected</param>
            public MenuData(TMenuTypeEnum t, int i) { SelectedMenuType = t; LastSelectedIndex = i; }
            /// <summary>
            /// Constructor for the Menu Data, with the last selected index defaulting
            /// </summary>
            /// <param name="t">The menu type used</param>
            public MenuData(TMenuTypeEnum t) { SelectedMenuType = t; }
        }

        private static List<MenuData> currentMenus = new List<MenuData>();
        /// <summary>
        /// The Navigation stack of menus, so that the back button retains state
        /// </summary>
        public List<MenuData> CurrentMenus { get { return currentMenus; } }


        private static MenuItemSelected selectedMenuItem;
        /// <summary>
        /// The menu item as selected off the menu by the user
        /// </summary>
        public MenuItemSelected SelectedMenuItem { get { return selectedMenuItem; } set { selectedMenuItem = value; } }
        /// <summary>
        /// A dynamic menu item may be selected to provide dynamic content
        /// </summary>
        public static MenuItemSelected SelectedDynamicMenu = null;
        /// <summary>
        /// Constructor for MenuController support
        /// </summary>
        protected MenuControllerProcessBase()
        {
            if (!typeof(TMenuTypeEnum).IsEnum)
                throw new ArgumentException("MenuControllers require an Enum of available menus");
        }
        /// <summary>
        /// Adds a menu to the stack and to the navigation stack
        /// </summary>
        /// <param name="menu">The menu to add</param>
        public void AddMenu(TMenuTypeEnum menu)
        {
            CurrentMenus.Add(new MenuData(menu));
        }

        /// <summary>
        /// Stores the selected menu item.
        /// </summary>
        /// <param name="f"></param>
        public override void Update(IProcessControlUI f)
        {
            MenuForm menu = f as MenuForm;
            if (menu != null)
            {
                this.SelectedMenuItem = menu.SelectedMenuItem;
                if (menu.SelectedMenuItem != null)
                {
                    this.CurrentMenus[this.CurrentMenus.Count - 1].LastSelectedIndex = SelectedMenuItem.MenuNumber;
                    if (!String.IsNullOrEmpty(menu.SelectedMenuItem.SubMenu) && menu.SelectedMenuItem.SubMenuDynamic)
                    {
                        SelectedDynamicMenu = menu.SelectedMenuItem;
                    }
                }
            }
        }

        /// <summary>
        /// Called by the controller when all is ready to display to the user.
        /// 
        /// Sets the last selected index as the default selected index
        /// </summary>
        /// <param name="f">Gui to do with the message</param>
        public override void Loading(IProcessControlUI f)
        {
            MenuForm mf = f as MenuForm;
            mf.DefaultSelectedRow = CurrentMenus[CurrentMenus.Count - 1].LastSelectedIndex;
        }

        public override MenuItem PreferredMenuItem()
        {
            return null;
        }

    }
}
