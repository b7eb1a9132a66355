/*
 * Builds the navigation workflow for the EPOD menus as a table of branches. Each branch names a
 * step type and maps that step's outcomes to the step that runs next. The date branch sends
 * ContinueWithNewDate to the clock-set adapter and lists its Complete outcome as leading to
 * SetMenu, while the adapter's own branch leads back to NeedNewDate. SetMenu picks one menu screen
 * by MenuType. On ActionSelected every screen goes to SentryCheck, and on Back it goes to
 * PreviousMenu. Only an Authorised security check reaches ActivateMenu; the other security
 * outcomes, ActivateMenu and PreviousMenu all return to SetMenu, so navigation keeps looping
 * through it.
 */
using Evvinia.CEApp.Menu;
using Evvinia.CEApp.Process;
using Evvinia.CEApp.Processes;
using Evvinia.CEApp.ProcessControl;
using Evvinia.CEApp.ProcessControl.ProcessControllerBases;
using Evvinia.EPOD;
using Evvinia.EPOD.MenuScreens;
using Menu = Evvinia.CEApp.Menu;

namespace Evvinia.EPOD.Processes
{
    /// <summary>
    /// The MenuType type argument is what SetMenu, ActivateMenu and PreviousMenu switch on, so they
    /// share this class's own enum.
    /// </summary>
    public class EpodMenuControllerProcess : MenuControllerProcessBase<EpodMenuControllerProcess.MenuType>, IWorkFlow
    {
        /// <summary>
        /// Each value is routed to exactly one screen in the SetMenu branch below. A new value
        /// needs its own When/Go pair there and its own screen branch with ActionSelected and Back
        /// outcomes, or selecting it has nowhere to go.
        /// </summary>
        public enum MenuType
        {
            /// <summary>
            /// Being the first member, MainMenu is value 0, which is also the default of an unset
            /// MenuType.
            /// </summary>
            MainMenu,
            Settings,
            AdvancedSettings,
            RunActivities,
            UserActivities,
            VehicleActivities,
            OtherFunctions,
            DailyActivities,
            BluetoothMenu,
            /// <summary>
            /// Routed to Menu.DynamicMenu, the last of the ten screens the SetMenu branch covers.
            /// </summary>
            DynamicMenu
        }

        /// <summary>
        /// A new branch table is built for each instance and stored in the inherited flowControl
        /// field, which the base controller reads to move between steps.
        /// </summary>
        public EpodMenuControllerProcess()
        {
            // The screen branches all have the same shape. To add a screen, copy one and keep both
            // outcomes wired, because a screen missing Back would leave the user with no route to
            // PreviousMenu.
            flowControl = new WorkBranches
            {
                WorkBranch.Inst<NeedNewDate>()
                          .When(NeedNewDate.ContinueWithNewDate)
                          .Go<ProcessControllerAsProcessAdapter<ClockSetProcess>>()
                          .When(ProcessControllerAsProcessAdapter<ClockSetProcess>.Complete)
                          .Go<SetMenu<MenuType>>(),

                WorkBranch.Inst<ProcessControllerAsProcessAdapter<ClockSetProcess>>()
                          .Next<NeedNewDate>(),

                WorkBranch.Inst<SetMenu<MenuType>>()
                          .When(MenuType.MainMenu)
                          .Go<Menu.MainMenu>()
                          .When(MenuType.Settings)
                          .Go<Menu.SettingsMenu>()
                          .When(MenuType.AdvancedSettings)
                          .Go<Menu.AdvancedSettingsMenu>()
                          .When(MenuType.RunActivities)
                          .Go<RunActivitiesMenu>()
                          .When(MenuType.UserActivities)
                          .Go<UserActivitiesMenu>()
                          .When(MenuType.VehicleActivities)
                          .Go<VehicleActivitiesMenu>()
                          .When(MenuType.OtherFunctions)
                          .Go<OtherFunctionsMenu>()
                          .When(MenuType.DailyActivities)
                          .Go<DailyActivitiesMenu>()
                          .When(MenuType.BluetoothMenu)
                          .Go<Menu.BluetoothMenu>()
                          .When(MenuType.DynamicMenu)
                          .Go<Menu.DynamicMenu>(),

                WorkBranch.Inst<Menu.MainMenu>()
                          .When(Menu.MainMenu.ActionSelected)
                          .Go<SentryCheck>()
                          .When(Menu.MainMenu.Back)
                          .Go<PreviousMenu<MenuType>>(),

                WorkBranch.Inst<Menu.SettingsMenu>()
                          .When(Menu.SettingsMenu.ActionSelected)
                          .Go<SentryCheck>()
                          .When(Menu.SettingsMenu.Back)
                          .Go<PreviousMenu<MenuType>>(),

                WorkBranch.Inst<Menu.AdvancedSettingsMenu>()
                          .When(Menu.AdvancedSettingsMenu.ActionSelected)
                          .Go<SentryCheck>()
                          .When(Menu.AdvancedSettingsMenu.Back)
                          .Go<PreviousMenu<MenuType>>(),

                WorkBranch.Inst<RunActivitiesMenu>()
                          .When(RunActivitiesMenu.ActionSelected)
                          .Go<SentryCheck>()
                          .When(RunActivitiesMenu.Back)
                          .Go<PreviousMenu<MenuType>>(),

                WorkBranch.Inst<UserActivitiesMenu>()
                          .When(UserActivitiesMenu.ActionSelected)
                          .Go<SentryCheck>()
                          .When(UserActivitiesMenu.Back)
                          .Go<PreviousMenu<MenuType>>(),

                WorkBranch.Inst<VehicleActivitiesMenu>()
                          .When(VehicleActivitiesMenu.ActionSelected)
                          .Go<SentryCheck>()
                          .When(VehicleActivitiesMenu.Back)
                          .Go<PreviousMenu<MenuType>>(),

                WorkBranch.Inst<OtherFunctionsMenu>()
                          .When(OtherFunctionsMenu.ActionSelected)
                          .Go<SentryCheck>()
                          .When(OtherFunctionsMenu.Back)
                          .Go<PreviousMenu<MenuType>>(),

                WorkBranch.Inst<DailyActivitiesMenu>()
                          .When(DailyActivitiesMenu.ActionSelected)
                          .Go<SentryCheck>()
                          .When(DailyActivitiesMenu.Back)
                          .Go<PreviousMenu<MenuType>>(),

                WorkBranch.Inst<Menu.BluetoothMenu>()
                          .When(Menu.BluetoothMenu.ActionSelected)
                          .Go<SentryCheck>()
                          .When(Menu.BluetoothMenu.Back)
                          .Go<PreviousMenu<MenuType>>(),

                WorkBranch.Inst<Menu.DynamicMenu>()
                          .When(Menu.DynamicMenu.ActionSelected)
                          .Go<SentryCheck>()
                          .When(Menu.DynamicMenu.Back)
                          .Go<PreviousMenu<MenuType>>(),

                WorkBranch.Inst<SentryCheck>()
                          .When(SentryCheck.SecurityCheckRequired)
                          .Go<SecurityCheck>()
                          .When(SentryCheck.NoSecurityCheckRequired)
                          .Go<SetMenu<MenuType>>(),

                WorkBranch.Inst<SecurityCheck>()
                          .When(SecurityCheck.Authorised)
                          .Go<ActivateMenu<MenuType>>()
                          .When(SecurityCheck.Denied)
                          .Go<SetMenu<MenuType>>(),

                WorkBranch.Inst<ActivateMenu<MenuType>>()
                          .When(ActivateMenu<MenuType>.Complete)
                          .Go<SetMenu<MenuType>>(),

                WorkBranch.Inst<PreviousMenu<MenuType>>()
                          .When(PreviousMenu<MenuType>.Complete)
                          .Go<SetMenu<MenuType>>()
            };
        }
    }
}
