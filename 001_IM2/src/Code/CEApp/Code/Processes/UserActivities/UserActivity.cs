/*
 * Chooses and holds the app-wide user and logon strategies from configuration, and keeps users
 * synced for the chosen operating site. Initialise builds both strategies, lets the user strategy
 * recover a saved logon, then listens for operating-site selection. Reload rebuilds the logon
 * strategy every time but creates the user strategy only once, so its context survives. Selecting
 * a site starts a critical Users sync filtered to that site; a failure retries after a delay, and
 * the handlers are removed once a Users sync completes.
 */
using System;
using Evvinia.CEApp.HHT;
using Evvinia.Controls;
using Evvinia.CEApp.Processes.UserActivities;
using Evvinia.Resources;
using Evvinia.Synchronization.Client;
using Evvinia.CEApp.Synchronisation;
using System.Diagnostics;


namespace Evvinia.CEApp.Processes
{
    public class UserActivity
    {
        public static IUserStrategy UserStrategy { get; private set; }
        public static IUserAPI UserAPI { get; private set; }
        public static ILogonStrategy LogonStrategy { get; private set; }

        private static string GetUserStrategy(ConfigurationLoader constraints)
        {
            var maxDeviceUsers = constraints.IntConfigValue("MaxDeviceUsers");

            // Only -1 and 1 are accepted, and both give the single-user strategy; any other
            // MaxDeviceUsers value, such as 2, throws.
            switch (maxDeviceUsers)
            {
                case -1:
                case 1:
                    return typeof(SingleUserStrategy).Name;
                default:
                    throw new ArgumentOutOfRangeException("Constraints.MaxDeviceUsers");
            }
        }

        private static Type GetLogonStrategy(ConfigurationLoader logon)
        {
            // Password Enabled = 0 -> NoPasswordLogonStrategy
            //                  else -> Password Masked = 0 -> VisibleLogonStrategy
            //                                          else -> MaskedLogonStrategy

            var passwordEnabled = logon.IntConfigValue("PasswordEnabled");
            var passwordMasked = logon.IntConfigValue("PasswordMasked");
            var passwordHashed = logon.BoolConfigValue("PasswordHashed");
            Type logonStrategyType;

            // Both flags accept 0, 1 or -1, with 1 and -1 treated alike, and the hashed flag then
            // picks the hashed or clear variant. For example, enabled 1, masked 0 and hashed true
            // give VisibleHashedLogonStrategy. Any other value throws with the setting's name.
            switch (passwordEnabled)
            {
                case 0:
                    logonStrategyType = typeof(NoPasswordLogonStrategy);
                    break;
                case -1:
                case 1:
                    switch (passwordMasked)
                    {
                        case 0:
                            logonStrategyType = passwordHashed ? typeof (VisibleHashedLogonStrategy) : typeof (VisibleClearLogonStrategy);
                            break;
                        case -1:
                        case 1:
                            logonStrategyType = passwordHashed ? typeof (MaskedHashedLogonStrategy) : typeof (MaskedClearLogonStrategy);
                            break;
                        default:
                            throw new ArgumentOutOfRangeException("Logon.PasswordMasked");
                    }
                    break;
                default:
                    throw new ArgumentOutOfRangeException("Logon.PasswordEnabled");
            }

            return logonStrategyType;
        }



        public static void Initialise(bool ReferenceDataAvailable)
        {
            // Reload must come first because SingleUserStrategy.RecoverContext calls
            // LogonStrategy.ValidateUserDataForOperatingSite.
            Reload(ReferenceDataAvailable);
            UserStrategy.RecoverContext();

            IM2.MAIN.Events.Instant.OperatingSiteSelected.AddHandler(OnOperatingSiteSelected, "UserActivity.OnOperatingSiteSelected");
        }

        public static void Reload(bool ReferenceDataAvailable)
        {
            SetupUserStrategy();
            SetupLogonStrategy();
        }

        private static void SetupUserStrategy()
        {
            var constraints = new ConfigurationLoader("Constraints");
            var userStrategyName = GetUserStrategy(constraints);
            // The first call creates the strategy and also exposes it as UserAPI, which is null if
            // the strategy does not implement IUserAPI.
            if (UserStrategy == null)
            {
                UserStrategy = FactoryX.Create<IUserStrategy>(userStrategyName);
                UserAPI = UserStrategy as IUserAPI; 
                return;
            }
            // Later reloads only assert, in debug builds, that configuration still names the same
            // strategy type; the existing instance and its logged-on context are kept.
            var newUserStrategy = FactoryX.Create<IUserStrategy>(userStrategyName);
            Debug.Assert(UserStrategy.GetType() == newUserStrategy.GetType());
        }

        private static void SetupLogonStrategy()
        {
            var logon = new ConfigurationLoader("Logon");
            var logonStrategyType = GetLogonStrategy(logon);
            // A new logon strategy is created on every reload and given the configured salt.
            LogonStrategy = (ILogonStrategy)Activator.CreateInstance(logonStrategyType);
            LogonStrategy.Salt = logon["PasswordSalt"];
        }

        static void OnOperatingSiteSelected(BraneRio.CEvents Event)
        {
            SyncProfiles syncProfile = SyncProfiles.Users;
            int priorityClass = (int)SyncPriorityClass.Critical;
            bool transient = false;
            SyncFilter filter = new SyncFilter();
            // The filter limits the Users sync to the currently active operating site.
            filter.Add("OperatingSiteID", Program.BaseConfig.ActiveSettings.OperatingSite);

            IM2SyncManager.ActivateProfile(syncProfile, (SyncPriorityClass)priorityClass, transient, filter);

            // All four handlers use fixed keys, and OnUserSyncCompleted removes them by those
            // keys.
            IM2.MAIN.Events.Sync.Completed.AddHandler(OnUserSyncCompleted, "UserActivity.OnOOSCompleted");
            IM2.MAIN.Events.Sync.Failed.AddHandler(OnUserSyncFailed, "UserActivity.OnOOSFailed");
            IM2.MAIN.Events.Sync.NoRoute.AddHandler(OnUserSyncFailed, "UserActivity.OnOOSNoConnection");
            IM2.MAIN.Events.Sync.NoFilter.AddHandler(OnUserSyncFailed, "UserActivity.OnOOSNoFilter");
        }

        static void OnUserSyncCompleted(BraneRio.CEvents Event)
        {
            // Only a Users completion removes the handlers; completions of other profiles leave
            // them in place.
            if (Event.EventText == "Users")
            {
                IM2.MAIN.Events.Sync.Completed.RemoveHandler("UserActivity.OnOOSCompleted");
                IM2.MAIN.Events.Sync.Failed.RemoveHandler("UserActivity.OnOOSFailed");
                IM2.MAIN.Events.Sync.NoRoute.RemoveHandler("UserActivity.OnOOSNoConnection");
                IM2.MAIN.Events.Sync.NoFilter.RemoveHandler("UserActivity.OnOOSNoFilter");
            }
        }

        static void OnUserSyncFailed(BraneRio.CEvents Event)
        {
            if (Event.EventText == "Users")
            {
                // The Users profile is retried after the manager's retry period, and the handlers
                // stay registered, so each further failure schedules another retry.
                IM2SyncManager.ActivateProfileWithDelay(SyncProfiles.Users, IM2SyncManager.RetryPeriod);
            }
        }
    }
}
