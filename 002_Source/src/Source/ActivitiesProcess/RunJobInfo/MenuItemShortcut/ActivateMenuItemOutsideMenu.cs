/*
 * Runs the process of the menu item selected by the observing menu controller as one workflow
 * step, outside any menu screen. It passes the child process's recorded events and outcome back to
 * the observer.
 */
using System;
using System.Collections.Generic;
using Evvinia.CEApp.ProcessControl;
using Evvinia.CEApp.Processes;
using Evvinia.CEApp.Processes.Events;
using Evvinia.CEApp.MenuScreens;
using Evvinia.CEApp.Menu;

namespace Evvinia.EPOD.Processes.MenuItemShortcut
{
    /// <summary>
    /// If a MenuItemShortcutTask is invoked from an existing menu rather than a menu created in MenuItemShortcutTaskProcess
    /// this logic should be invoked to activate the MenuItemSelected::ProcessController
    /// </summary>
    public class ActivateMenuItemOutsideMenu : SimpleProcessControlLogic
    {
        private static readonly log4net.ILog Log = log4net.LogManager.GetLogger(typeof(ActivateMenuItemOutsideMenu));

        public override void Run()
        {
            // When Observer is not an IMenuController nothing runs, and WorkflowResult is left as
            // it was.
            var menuController = Observer as IMenuController;
            if (menuController != null)
            {
                var selectedMenuItem = menuController.SelectedMenuItem;
                if (String.IsNullOrEmpty(selectedMenuItem.ProcessController))
                {
                    Log.ErrorFormat("Cannot invoke menuitem {0} outside of a menu as it does not have a process", selectedMenuItem.MenuItemName);
                    // An item without a process is logged, and the flow continues with More rather
                    // than failing.
                    WorkflowResult = new WorkflowResults(ProcessResults.More, 0);
                    return;
                }

                RunMenuItemProcess(selectedMenuItem);
            }
        }

        private void RunMenuItemProcess(MenuItemSelected selectedMenuItem)
        {
            IWorkFlow process = selectedMenuItem.CreateProcess();

            process.ProcessFlow();

            var sourceEvents = process as IEventCollector;
            // Events are appended only when both the child process and the observer collect them;
            // otherwise they are dropped.
            var collectorEvents = Observer as IEventCollector;
            if (sourceEvents != null && collectorEvents != null)
                collectorEvents.RecordedEvents.AddRange(sourceEvents.RecordedEvents);

            // Both More and SaveAndMore from the child become More; any other result becomes Done.
            WorkflowResult = (process.WorkFlowResult.First == ProcessResults.More ||
                              process.WorkFlowResult.First == ProcessResults.SaveAndMore
                    ? ProcessResults.More
                    : ProcessResults.Done);
        }
    }
}
