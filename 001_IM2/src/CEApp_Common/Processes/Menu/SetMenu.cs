/*
 * Process step that ensures the menu stack is not empty and then branches on the type of the top
 * menu. The result index is that menu type's numeric enum value.
 */
using System;
using Evvinia.CEApp.MenuScreens;
using Evvinia.CEApp.ProcessControl;
using Evvinia.CEApp.AppWide;
namespace Evvinia.CEApp.Processes
{
    /// <summary>
    /// Ensures the root menu exists and advances with the type of the current (top) menu...
    /// </summary>
    public class SetMenu<TMenuTypeEnum> : SimpleProcessControlLogic
        where TMenuTypeEnum : struct, IConvertible, IComparable, IFormattable // ugh! another generic...
    {
        public override void Run()
        {
            // The usage sub-group is cleared each time control comes back to menu selection.
            UsageMetricsHandler.UsageSubGroup = string.Empty;

            var menuObserver = Observer as IMenuStackController<TMenuTypeEnum>;
            if (menuObserver != null)
            {
                if (menuObserver.CurrentMenus.Count == 0)
                {
                    // An empty stack gets the enum member whose value is 0 as its root.
                    var menuType = (TMenuTypeEnum)Enum.ToObject(typeof(TMenuTypeEnum), 0);
                    menuObserver.AddMenu( menuType );
                }

                // For example, a top menu whose type has underlying value 3 yields Next(3).
                WorkflowResult = new WorkflowResults(ProcessResults.Next, Convert.ToInt32(menuObserver.CurrentMenus[menuObserver.CurrentMenus.Count-1].SelectedMenuType));
            }
        }
    }
}
