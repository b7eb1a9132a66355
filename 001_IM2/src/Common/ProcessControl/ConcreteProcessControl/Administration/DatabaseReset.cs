/*
 * Confirms and then carries out a factory reset of the local database. Loading sets the prompt on
 * the single TaskConfirmForm. When the user chooses Next, Update stops synchronisation, resets the
 * database through the program's database strategy and then asks the application to stop with
 * reboot arguments. PreferredMenuItem returns the menu item built by SetParameters, so it is null
 * until SetParameters gets a non-null dictionary.
 */
using System.Collections.Generic;
using Evvinia.CEApp.ConcreteMenuItems;
using Evvinia.CEApp.Forms;
using Evvinia.CEApp.Menu;
using Evvinia.CEApp.Process;
using Evvinia.CEApp.ProcessControl;
using Evvinia.Synchronization.Client;

namespace Evvinia.CEApp.Processes
{
    public class DatabaseResetProcess : StandardProcessControllerBaseX, IParameterisedProcess
    {
        /// <summary>
        /// Backing field for CallingMenu. It is set only through SetParameters or the public
        /// setter.
        /// </summary>
        private MenuItem _callingMenu;

        public DatabaseResetProcess()
        {
            flowControl = new WorkBranches
                {
                    WorkBranch.Inst<TaskConfirmForm>()
                };
        }

        public MenuItem CallingMenu
        {
            get { return _callingMenu; }
            set { _callingMenu = value; }
        }

        public override void Update(IProcessControlUI f)
        {
            if ((f as TaskConfirmForm) != null)
            {
                var form = f as TaskConfirmForm;
                if (form.WorkflowResult == ProcessResults.Next)
                {
                    // Synchronisation is aborted before the reset, so the reset does not run while
                    // a synchronisation is still active.
                    IM2SyncManager.AbortSynchronisation();
                    Program.DatabaseStrategy.FactoryReset();
                    // The stop request comes after the reset and takes the two arguments "Reboot"
                    // and "DatabaseReset". The restart is what the prompt's promise of a full
                    // synchronization refers to.
                    AppGlobals.SetStopApplication(@"Reboot", @"DatabaseReset");
                    form.WorkflowResult = ProcessResults.Done;
                }
            }
        }

        public override void Loading(IProcessControlUI f)
        {
            if (f is TaskConfirmForm)
            {
                var form = f as TaskConfirmForm;
                var translator = TranslatorFactory.ForName(Name);

                const string defaultText =
                    "This will clear the database on this device. A full synchronization will occur automatically after re-starting.\n\n\nPlease confirm the request.";
                // This uses Translate with the same key-and-default pattern that the update
                // process uses with TextWithDefault.
                form.ConfirmText = translator.Translate("ConfirmText", defaultText);
            }
        }

        public void SetParameters(Dictionary<string, string> menuParams)
        {
            // A null dictionary leaves CallingMenu as it was, which may still be null.
            if (menuParams != null)
                CallingMenu = new ConfiguredMenuItem(menuParams);
        }

        public override MenuItem PreferredMenuItem()
        {
            return CallingMenu;
        }
    }
}
