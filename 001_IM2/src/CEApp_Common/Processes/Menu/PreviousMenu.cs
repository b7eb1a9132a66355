using System;
using Evvinia.CEApp.MenuScreens;
using Evvinia.CEApp.ProcessControl;
namespace Evvinia.CEApp.Processes
{
    /// <summary>
    /// Removes the top menu from the menu list...
    /// Must always end at the bottom menu...
    /// </summary>
    public class PreviousMenu<TMenuTypeEnum>: SimpleProcessControlLogic
        where TMenuTypeEnum : struct, IConvertible, IComparable, IFormattable // ugh! another generic...
    {
        public const int Complete = 0;

        public override void Run()
        {
            this.WorkflowResult = new WorkflowResults(ProcessResults.Next, 0);

            var menuObserver = Observer as IMenuStackController<TMenuTypeEnum>;
            if (menuObserver != null)
            {
                if (menuObserver.CurrentMenus.Count > 1)
                {
                    menuObserver.CurrentMenus.RemoveAt(menuObserver.CurrentMenus.Count-1);
                }
            }
        }
    }
}
