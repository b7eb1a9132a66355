/*
 * Process step that acts on the menu item chosen on the observing menu controller. When the item
 * names a submenu and the observer keeps a menu stack, it resolves the submenu to a value of the
 * menu-type enum, pushes that value and returns Next(0). Otherwise, when the item names a process
 * controller, it creates and runs that process to completion and then returns Next(0). When
 * neither applies, WorkflowResult is left unchanged.
 */
using System;
using Evvinia.CEApp.MenuScreens;
using Evvinia.CEApp.ProcessControl;

namespace Evvinia.CEApp.Processes
{
    public class ActivateMenu<TMenuTypeEnum>: SimpleProcessControlLogic
        where TMenuTypeEnum : struct, IConvertible, IComparable, IFormattable // ugh! another generic...
    {
        public const int Complete = 0;

        public override void Run()
        {
            var menuObserver = Observer as IMenuController;

            if (menuObserver != null)
            {
                Menu.MenuItemSelected menuItemSelected = menuObserver.SelectedMenuItem;

                #region  Activate new Menu
                // If SubMenu is set but the observer is not a stack controller, control falls
                // through to the process-controller check below.
                String submenu = menuItemSelected.SubMenu;

                if( !String.IsNullOrEmpty(submenu) )
                {
                    var menuStackObserver = Observer as IMenuStackController<TMenuTypeEnum>;
                    if( menuStackObserver != null )
                    {
                        TMenuTypeEnum menuType;
                        
                        //Shorten the name so that anyone with Menu on the end will resolve to the original class
                        string subMenu2 = submenu;
                        // For example, "SettingsMenu" becomes "Settings"; a name without the
                        // suffix is left as it is.
                        if( subMenu2.EndsWith("Menu") ) { subMenu2 = subMenu2.Substring(0,subMenu2.Length - 4); }

                        //Mainly for the exact class vs special DynamicMenu class
                        if (Enum.IsDefined(typeof (TMenuTypeEnum), submenu))
                        {
                            menuType = (TMenuTypeEnum) Enum.Parse(typeof (TMenuTypeEnum), submenu, false);
                        }
                        else if (submenu != subMenu2 && Enum.IsDefined(typeof(TMenuTypeEnum), subMenu2))
                        {
                            menuType = (TMenuTypeEnum)Enum.Parse(typeof(TMenuTypeEnum), subMenu2, false);
                        }
                        else if (menuItemSelected.SubMenuDynamic)
                        {
                            menuType = (TMenuTypeEnum)Enum.Parse(typeof(TMenuTypeEnum), "DynamicMenu", false);
                        }
                        else
                        {
                            throw new ArgumentOutOfRangeException("Menu Class Not Found: " + submenu);
                        }
                        

                        menuStackObserver.AddMenu( menuType );

                        WorkflowResult = new WorkflowResults(ProcessResults.Next, 0);

                        // short-circuit process return
                        return;
                    }
                }

                // ProcessFlow runs synchronously here, so Next(0) is set only after the started
                // process returns.
                if (!String.IsNullOrEmpty(menuItemSelected.ProcessController))
                {
                    var flow = menuItemSelected.CreateProcess();
                    flow.ProcessFlow();

                    WorkflowResult = new WorkflowResults(ProcessResults.Next, 0);
                }
                #endregion // Activate new Menu
            }
        }
    }
}
