/*
 * Controller for the logon and logoff workflow. The constructor wires a table of steps and the
 * branches between them. Startup checks lead either to disclaimer, logon, post-logon updates and
 * EPOD checks, which branch to a sync path or to the new-user actions, or to confirm logoff and
 * the screen lock. Update and Loading first delegate to StandardLogOnOffProcess. After a logoff
 * confirmation, Update clears the configured data and may prompt for and apply a software update.
 * Loading hands synchronisation forms to a sync handler set earlier through SetSyncControlUI.
 */
using Evvinia.CEApp.Forms;
using Evvinia.CEApp.Forms.Sync;
using Evvinia.CEApp.Forms.UserActivities;
using Evvinia.CEApp.Menu;
using Evvinia.CEApp.ConcreteMenuItems;
using static Evvinia.CEApp.Processes.UserActivity;
using Evvinia.CEApp.ProcessControl;
using Evvinia.CEApp.Processes.UserActivities;
using Evvinia.EPOD.Events;
using Evvinia.CEApp.Process;
using Evvinia.CEApp.ProcessControl.ProcessControllerBases;
using Evvinia.Controls;
using Evvinia.CEApp.Processes.RunActivities;
using System.Windows.Forms;
using static Evvinia.CEApp.Processes.RunActivity;
using static Evvinia.CEApp.Processes.VehicleActivity;


namespace Evvinia.CEApp.Processes.UserActivities
{
    public class LogOnOffProcess : StandardProcessControllerBaseX, ISyncControlObserver
    {
        /// <summary>
        /// Set through SetSyncControlUI. While it is null, Loading does not set up synchronisation
        /// forms.
        /// </summary>
        private ISyncControlUI SyncControlHandler;

        public LogOnOffProcess()
        {
            // Startup checks branch 10 leads to logon and branch 15 to logoff confirmation.
            // Disclaimer checks branch 1 shows the disclaimer first, and branch 2 goes straight to
            // logon. Entries with no Next or When have no outgoing step in this table.
            flowControl = new WorkBranches
            {
                WorkBranch.Inst<StandardLogOnStartupChecks>()
                    .When(10).Go<StandardLogOnDisclaimerChecks>()
                    .When(15).Go<ConfirmLogOffForm>(),

                WorkBranch.Inst<StandardLogOnDisclaimerChecks>()
                    .When(1).Go<DisclaimerTaskForm>()
                    .When(2).Go<LogOnForm>(),

                WorkBranch.Inst<DisclaimerTaskForm>()
                    .Next<LogOnForm>(),
        
                WorkBranch.Inst<LogOnForm>()
                    .Next<StandardPostLogonUpdateHhtTable>(),

                WorkBranch.Inst<StandardPostLogonUpdateHhtTable>()
                    .Next<EPODPostLogonChecks>(),

                WorkBranch.Inst<EPODPostLogonChecks>()
                    .When(EPODPostLogonChecks.SyncAvailableJobSetFlow).Go<SetupSyncAvailableJobSet>()
                    .When(EPODPostLogonChecks.ClearExistingJobSetFlow).Go<StandardNewUserLoggedOnActions>(),

                WorkBranch.Inst<SetupSyncAvailableJobSet>()
                    .Next<SynchronisationForm>(),

                WorkBranch.Inst<SynchronisationForm>()
                    .Next<ShowRunNotesIfRequired>(),

                WorkBranch.Inst<ShowRunNotesIfRequired>(),

                WorkBranch.Inst<StandardNewUserLoggedOnActions>()
                    .Next<EPODNewUserLoggedOnActions>(),

                WorkBranch.Inst<EPODNewUserLoggedOnActions>(),

                WorkBranch.Inst<ConfirmLogOffForm>()
                    .Next<StandardPostLogOffScreenLock>(),

                WorkBranch.Inst<StandardPostLogOffScreenLock>(),
            };
        }

        public override void Update(IProcessControlUI f)
        {
            StandardLogOnOffProcess.Update(f);  
            
            // Only forms that implement ILogoffSource trigger the logoff cleanup and the update
            // check.
            if (f is ILogoffSource)  //only if coming from confirm logoff form
            {
                var cL = new Evvinia.CEApp.ConfigurationLoader ("Config");
                if (cL.BoolConfigValue("ClearVehicleDataonLogOff"))
                {
                    VehicleStrategy.ClearCurrentVehicleData();
                }
                if (cL.BoolConfigValue("ClearJobSetOnLogOff"))
                {
                    JobSetStrategy.ClearCurrentRun();
                }
                
                // A null or empty URL means no update is applied.
                string updateUrl = AppGlobals.CheckSoftwareUpdate();
                if (!string.IsNullOrEmpty(updateUrl))
                {
                    var cLoader = new ConfigurationLoader(ConfigurationLoader.GroupName.HhtDeviceValues);
                    // The timeout is converted from seconds to milliseconds. For example, 300
                    // becomes 300000, and any negative value becomes -1.
                    int promptTimeout = cLoader.IntConfigValue("UpdatePromptTimeout", 300); //seconds

                    if (promptTimeout < 0)
                    {
                        promptTimeout = -1;
                    }
                    else
                    {
                        promptTimeout *= 1000; //milliseconds
                    }

                    DialogResult upgradePromptResponse = DialogResult.Yes;

                    // A timeout of 0 skips the prompt, and the update is applied because the
                    // response keeps its Yes default.
                    if (promptTimeout != 0)
                    {
                        ITranslator t = TranslatorFactory.ForName(Name);
                        upgradePromptResponse = MessagePanel.Show(MessagePanel.MessagePanelVariant.Modal, MessageBoxIcon.Question, t.Text("UpgradeAvailableHeader"), t.Text("UpgradeAvailableMessage"), MessageBoxOverlay.MessageFont.Large,
                            DialogResult.Yes, false, promptTimeout, MessagePanel.YesButton(), MessagePanel.NoButton());
                    }
                    // Cancel is treated the same as Yes, so only No prevents the update.
                    if (upgradePromptResponse == DialogResult.Yes || upgradePromptResponse == DialogResult.Cancel)
                    {
                        AppGlobals.ApplySoftwareUpdate(updateUrl);
                    }
                }
            }
        }

        public override void Loading(IProcessControlUI f)
        {
            StandardLogOnOffProcess.Loading(f);

            // Runs only for forms that implement ISynchronisationUI, and only when a handler has
            // been set.
            var sf = f as ISynchronisationUI;
            if (sf != null && SyncControlHandler != null)
            {
                SyncControlHandler.SetupSyncControl(sf);
            }
        }

        public override Evvinia.CEApp.Menu.MenuItem PreferredMenuItem()
        {
            return new LogOnOffMenuItem();
        }

        /// <summary>
        /// Must be called before a synchronisation form loads, or Loading skips that form's sync
        /// setup.
        /// </summary>
        public void SetSyncControlUI(ISyncControlUI handler)
        {
            SyncControlHandler = handler;
        }

    }
}
