/*
 * Runs a task whose task type names a single menu item. It loads that item from the type's
 * MenuItem XML attribute and acts as the menu controller for it. Its flow passes a sentry check
 * and a security check before ActivateMenuItemOutsideMenu runs the item's process, which adds its
 * recorded events here. When the flow ends with SaveAndMore, the events are stored on the captured
 * task record and the task is marked done and saved in one transaction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using IM2.MAIN;
using Evvinia.Utils;
using Evvinia.CEApp.Menu;
using Evvinia.CEApp.MenuScreens;
using Evvinia.CEApp.Process;
using Evvinia.CEApp.ProcessControl;
using Evvinia.CEApp.Processes;
using Evvinia.CEApp.Processes.Events;
using EntitySpaces.Interfaces;

namespace Evvinia.EPOD.Processes.MenuItemShortcut
{
    public class MenuItemShortcutTaskProcess : TaskProcessControllerBase, IMenuController, IEventCollector
    {
        private MenuItem menuItem;

        private MenuItemSelected selectedMenuItem;
        MenuItemSelected IMenuController.SelectedMenuItem
        {
            get { return selectedMenuItem;  }
        }

        public List<RecordedEvent> RecordedEvents { get { return recordedEvents;  } }
        private readonly List<RecordedEvent> recordedEvents = new List<RecordedEvent>();

        public MenuItemShortcutTaskProcess()
        {
            this.flowControl = new WorkBranches
            {
                WorkBranch.Inst<SentryCheck>().When(SentryCheck.SecurityCheckRequired).Go<SecurityCheck>(),
                WorkBranch.Inst<SecurityCheck>().When(SecurityCheck.Authorised).Go<ActivateMenuItemOutsideMenu>(),
                WorkBranch.Inst<ActivateMenuItemOutsideMenu>().When(ProcessResults.Done).Go<WorkflowDone>(),
                WorkBranch.Inst<WorkflowDone>()
            };
        }

        /// <summary>
        /// Initialise runs before the base flow so that the selected menu item exists by the time
        /// ActivateMenuItemOutsideMenu reads it.
        /// </summary>
        public override void ProcessFlow()
        {
            Initialise();
            base.ProcessFlow();
        }

        private void Initialise()
        {
            var taskType = SelectedTask.TaskTypeEntity;
            // Only the first MenuItem element is used; a task type without one throws
            // ApplicationException before any step runs.
            var element = taskType.Attributes.CustomElements("MenuItem").FirstOrDefault();
            if (element == null)
            {
                throw new ApplicationException(string.Format("MenuItemShortcut TaskType {0} must provide a MenuItem attribute", taskType.TaskTypeID));
            }

            using (var reader = new XmlNodeReader(element))
            {
                // Read moves the reader onto the element itself before the loader parses it.
                reader.Read();
                var loader = new XmlMenuLoader();
                menuItem = loader.LoadOneMenuItem(reader);

                selectedMenuItem = new MenuItemSelected(menuItem);
            }
        }

        public override void Loading(IProcessControlUI form)
        {
        }

        public override MenuItem PreferredMenuItem()
        {
            return menuItem;
        }

        public override void Update(IProcessControlUI f)
        {
        }

        protected override void PostProcess()
        {
            // Any other result skips the events, the done status, the end stamp and the save.
            // Inside the scope, if any step throws, Complete is never reached, so the transaction
            // is not committed.
            if (this.WorkFlowResult == ProcessResults.SaveAndMore)
            {
                using (EntitySpaces.Interfaces.esTransactionScope scope = new EntitySpaces.Interfaces.esTransactionScope())
                {
                    AddCollectedEventsToCapturedTaskData();

                    SetDefaultDoneStatus();

                    base.PostProcess();

                    scope.Complete();
                }
            }
        }


        /// <summary>
        /// Each collected event becomes a RecordedEvent task attribute that carries its event type
        /// and a CapturedEventId pair.
        /// </summary>
        private void AddCollectedEventsToCapturedTaskData()
        {
            foreach (var recordedEvent in RecordedEvents)
            {
                CapturedTaskRecord.AddToTaskAttributes("RecordedEvent", recordedEvent.EventType,
                    new Pair<string, string>("CapturedEventId", recordedEvent.CapturedEventId.ToString()));
            }
        }
    }
}
