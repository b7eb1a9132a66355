/*
 * Base for lock-screen info providers. Construction gathers translated sync-status texts, the
 * operating site name and the primary user's name, loads a fresh configuration, and subscribes the
 * subclass's UpdateStatus to sync-state changes. Dispose removes that subscription; until then the
 * sync monitor keeps the provider referenced and keeps calling it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using static Evvinia.CEApp.Synchronisation.SyncMonitor;
using Evvinia.CEApp.Processes.UserActivities;
using Evvinia.EPOD.Processes.ScreenLock;
using Evvinia.Synchronization.Client;
using log4net;
using BraneRio;

namespace Evvinia.CEApp.Processes.ScreenLock
{
    public abstract class LockScreenInfoProviderBase<TConfig> : IDisposable where TConfig : LockScreenInfoConfigurationBase, new()
    {

        /// <summary>
        /// Each provider owns its own configuration instance, loaded in the constructor.
        /// </summary>
        protected readonly TConfig Configuration = new TConfig();
        protected readonly Dictionary<SynchronisationBucketStatus, String> SynchStatusText;
        protected readonly String NoOperatingSite;
        protected readonly String OperatingSiteName;
        protected readonly ITranslator Translator;
        protected readonly String UserName;
        

        protected LockScreenInfoProviderBase()
        {
            Translator = TranslatorFactory.ForName("ScreenLock");
            SynchStatusText = GetStatusTranslations(Translator);
            NoOperatingSite = Translator.Translate("NoOperatingSite", "No Depot");
            // Must follow the NoOperatingSite assignment, because the site lookup falls back to
            // that text.
            OperatingSiteName = GetOperaingSiteName();
            User user = UserActivity.UserAPI.PrimaryUser;
            UserName = user == null ? null : user.UserName;
            Configuration.LoadConfig();
            // Attached last, so UpdateStatus is only wired up after every field above is set.
            Program.SyncMonitor.SyncStateHandler += UpdateStatus;
        }

        protected abstract void UpdateStatus(SyncState syncState);

        public void Dispose()
        {
            Program.SyncMonitor.SyncStateHandler -= UpdateStatus;
        }

        private Dictionary<SynchronisationBucketStatus, string> GetStatusTranslations(ITranslator translator)
        {
            // WaitingForDownload and Late both default to "SYNC NEEDED" but have their own
            // translation keys; Late uses "SynchronisationStale".
            var php = new Dictionary<SynchronisationBucketStatus, string>();
            php.Add(SynchronisationBucketStatus.NA, translator.Translate("SynchronisationNA", String.Empty));
            php.Add(SynchronisationBucketStatus.SynchronisationWaitingForDownload, translator.Translate("SynchronisationWaitingForDownload", "SYNC NEEDED"));
            php.Add(SynchronisationBucketStatus.SynchronisationNeeded, translator.Translate("SynchronisationNeeded", "SYNC NEEDED"));
            php.Add(SynchronisationBucketStatus.SynchronisationNotNeeded, translator.Translate("SynchronisationNotNeeded", "NO SYNC NEEDED"));
            php.Add(SynchronisationBucketStatus.SynchronisationLate, translator.Translate("SynchronisationStale", "SYNC NEEDED"));
            return php;
        }

        private string GetOperaingSiteName()
        {
            var vvsite = new VSites();
            // The table check runs first, so LoadByPrimaryKey is not tried when V_Sites is absent;
            // a missing table or site row yields NoOperatingSite.
            return SyncSchema.TableExists("V_Sites") && vvsite.LoadByPrimaryKey(Program.BaseConfig.ActiveSettings.OperatingSite) ? vvsite.SiteName : NoOperatingSite;
        }

        /// <summary>
        /// Zero volume wins over lateness: Volume 0 with Late gives NotNeeded, Volume 5 with Late
        /// gives Late; NA and WaitingForDownload are never returned here.
        /// </summary>
        protected SynchronisationBucketStatus GetBucketStatus(SyncState syncState)
        {
            if (syncState.Volume == 0)
                return SynchronisationBucketStatus.SynchronisationNotNeeded;
            if (syncState.Time == SyncTime.Late)
                return SynchronisationBucketStatus.SynchronisationLate;
            return SynchronisationBucketStatus.SynchronisationNeeded;
        }
    }
}
