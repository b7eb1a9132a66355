/*
 * Runs synchronisation for one sync profile. The constructor creates the profile's sync agent from
 * the profile's agent type, attaches the local provider and recovers the stored filters. Callers
 * set or clear the next filter, which is persisted through a sync context and recovered by the
 * constructor. Synchronise then picks one of five strategies, based on whether a next filter is
 * pending, whether the current filter is complete, whether any filters are required and whether
 * the schema exists. The strategies share the synching and filterChangedDuringSync flags with
 * SetNextFilter, so a filter set during a pass causes another pass. MarkAsAbort sets a flag that
 * CheckAbort turns into an AbortSyncException at the next checkpoint.
 */
using System;
using System.Web.Services.Protocols;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Synchronization;
using Microsoft.Synchronization.Data;
using Evvinia.CEApp;
using Evvinia.Synchronization.Client;
using log4net;

using RadioManager = Evvinia.WindowsCE.RadioManager.RadioManager;
using Evvinia.Utils;

namespace Evvinia.Synchronization.Client
{
    /// <summary>
    /// Holds info for a particular sync filter context e.g Aircraft/Sector.
    /// Next Filter is what will be used after next synch
    /// Current Filter is what is being query during synch
    /// </summary>
    internal class SyncProfile : ISyncProfile, IEquatable<ISyncProfile>
    {
        /// <summary>
        /// Created once per profile. It holds the current filter and the table configuration, and
        /// it performs every Synchronize call.
        /// </summary>
        private readonly IM2SyncAgent syncAgent;
        /// <summary>
        /// Filter keys this profile needs. A filter is accepted, and a next filter counts as
        /// configured, only when it contains every one of these keys. With an empty list, any
        /// filter qualifies, even an empty one.
        /// </summary>
        private readonly List<string> requiredFilters;
        /// <summary>
        /// Pending filter for the next sync. It is readonly, so the same dictionary is changed in
        /// place. A count of zero means nothing is pending, and the strategies clear it after
        /// SwapFilter hands it to the agent.
        /// </summary>
        private readonly SyncFilter nextFilter;
        /// <summary>
        /// True after SetNextFilterAsClearOut until a valid filter is set. While true,
        /// SynchroniseWithExistingFilter empties the agent's sync parameters before syncing.
        /// </summary>
        private bool nextFilterClearOut;
        private bool abort;
        /// <summary>
        /// Set by SetNextFilter when a filter arrives while synching is true. The strategy loops
        /// test it to run another pass with the new filter.
        /// </summary>
        private bool filterChangedDuringSync;
        private bool synching;
        /// <summary>
        /// Counts failed attempts. LogSyncMetrics reports this value plus one as Attempts and then
        /// resets it to zero.
        /// </summary>
        private int retriesSinceLastSuccess;

        public SyncProfile(SyncProfiles profile, CEApp.Synchronisation.CeSyncProvider.IM2SyncProvider provider)
        {
            abort = false;
            Profile = profile;
            requiredFilters = new List<string>(profile.RequiredFilters);
            // The agent type needs a parameterless constructor and must be an IM2SyncAgent;
            // otherwise Activator or the cast throws here.
            syncAgent = (IM2SyncAgent)Activator.CreateInstance(profile.SyncAgentType);
            syncAgent.LocalProvider = provider;

            // Restores the stored filters for the required keys: the current filter inside the
            // agent, and the pending one into nextFilter together with its clear-out flag.
            syncAgent.RecoverFilter(requiredFilters);
            nextFilter = syncAgent.RecoverNextFilter(requiredFilters, out nextFilterClearOut);
        }

        private SyncProfiles profile;

        public SyncProfiles Profile
        {
            get { return profile; }
            private set
            {
                profile = value;
            }
        }

        public bool NextFilterConfigured
        {
            get
            {
                // With no required filters this is always true, even when nothing is pending.
                return requiredFilters.TrueForAll(rf => nextFilter.ContainsKey(rf));
            }
        }

        public bool CurrentFilterConfigured
        {
            get
            {
                return syncAgent.CurrentFilterConfigured(requiredFilters);
            }
        }

        public void MarkAsAbort()
        {
            abort = true;
        }

        public void SetNextFilter(SyncFilter filter)
        {
            // Extra keys are allowed, but only the required ones are copied. A filter missing any
            // required key gets an ArgumentException that lists the expected and given keys.
            if (requiredFilters.TrueForAll(rf => filter.ContainsKey(rf)))
            {
                using (var syncContext = new SyncSchema.SyncContext())
                {
                    // The filter is stored only when it differs from the pending filter or from
                    // the agent's current filter. Example: with nothing pending and a filter equal
                    // to the current one, both tests fail and nothing is stored, but the clear-out
                    // flag is still reset below.
                    if ((nextFilter.Count > 0 && !nextFilter.Equals(filter))
                            || !syncAgent.SameFilter(filter))
                    {
                        // A pass is running, so its loop is told to repeat with this filter once
                        // the current Synchronize returns.
                        if (synching)
                            filterChangedDuringSync = true;

                        foreach (var rf in requiredFilters)
                        {
                            nextFilter[rf] = filter[rf];
                            syncContext.Store(Profile, SyncSchema.SyncContext.FilterType.Next, rf, nextFilter[rf]);
                        }
                    }
                    // The flag is reset and persisted for every valid filter, even an unchanged
                    // one.
                    nextFilterClearOut = false;
                    syncContext.Store(Profile, SyncSchema.SyncContext.FilterType.Next, "NextFilterClearOut", nextFilterClearOut.ToString());
                }
            }
            else
            {
                var required = string.Join(", ", requiredFilters.ToArray());
                var given = new List<string>();
                foreach (var given_filter in filter.Keys)
                    given.Add(given_filter);
                var given_str = string.Join(", ", given.ToArray());
                throw new ArgumentException(string.Format("Next Filter expected '{0}', got '{1}'", required, given_str));
            }
        }

        public void SetNextFilterAsClearOut()
        {
            // Empties the pending filter and deletes its stored rows, keeping only the persisted
            // clear-out flag. The existing-filter path, when it is reached, then clears the
            // agent's sync parameters.
            nextFilter.Clear();
            nextFilterClearOut = true;
            using (var syncContext = new SyncSchema.SyncContext())
            {
                syncContext.DeleteProfile(Profile, SyncSchema.SyncContext.FilterType.Next);
                syncContext.Store(Profile, SyncSchema.SyncContext.FilterType.Next, "NextFilterClearOut", nextFilterClearOut.ToString());
            }
        }

        public bool SchemaExists()
        {
            // True when every configured table exists locally, and also true when no tables are
            // configured.
            return GetTableNames().All(SyncSchema.TableExists);
        }

        public IEnumerable<string> GetTableNames()
        {
            return SyncTables.Select(table => table.TableName);
        }

        public IEnumerable<SyncTable> SyncTables
        {
            get
            {
                return syncAgent.Configuration.SyncTables;
            }
        }

        public void ResetTables()
        {
            syncAgent.ResetTables();
        }

        private static readonly ILog Log = LogManager.GetLogger(typeof (SyncProfile));

        public void Synchronise()
        {
            var syncStartTime = DateTime.UtcNow;
            var networkRoute = RadioManager.GetNetworkRoute();
            
            // Without a route the attempt counts as failed and no remote provider is requested.
            if (networkRoute == RadioManager.NetworkRoute.None)
            {
                EventRecording.Sync(IM2.MAIN.Events.Sync.NoRoute, new EventData(Profile.Name, string.Empty, string.Empty, null));
                RecordFailedSync();
                return;
            }

            // This can be null; the check below then records CompletedNoAction instead of syncing.
            var remoteProvider = IM2SyncManager.GetValidRemoteProvider(Profile, networkRoute);
            var behaviour = IM2SyncManager.GetBehaviour(Profile);

            // An abort marked before any work throws here, before the Started event.
            CheckAbort();

            SyncResult syncResult = null;

            if (behaviour.AllowedToSynchronise(Profile, networkRoute)
                && remoteProvider != null)
            {
                // A pending filter takes the changed-filter path when the agent already has a
                // complete current filter, and the new-filter path otherwise. With nothing
                // pending, a complete current filter is used as is, or no filter when none are
                // required. A missing schema triggers a schema-only download, and otherwise only
                // NoFilter is recorded.
                if (nextFilter.Count > 0)
                {
                    bool currentFilterConfigured = CurrentFilterConfigured;
                    if (currentFilterConfigured)
                    {
                        syncResult = PerformSync(remoteProvider, SynchroniseWithChangedFilter);
                    }
                    else
                    {
                        syncResult = PerformSync(remoteProvider, SynchroniseWithNewFilter);
                    }
                }
                else
                {
                    if (CurrentFilterConfigured)
                    {
                        if (requiredFilters.Count > 0)
                            syncResult = PerformSync(remoteProvider, SynchroniseWithExistingFilter);
                        else
                            syncResult = PerformSync(remoteProvider, SynchroniseWithoutFilter);
                    }
                    else if (!SchemaExists())
                    {
                        syncResult = PerformSync(remoteProvider, SynchroniseSchemaOnly);
                    }
                    else
                    {
                        EventRecording.Sync(IM2.MAIN.Events.Sync.NoFilter, new EventData(Profile.Name, string.Empty, string.Empty, null));
                    }
                }
            }
            else
            {
                EventRecording.Sync(IM2.MAIN.Events.Sync.CompletedNoAction, new EventData(Profile.Name, string.Empty, string.Empty, null));
            }

            // Only a strategy that ran to completion updates the metrics and the last success
            // time. NoFilter and CompletedNoAction leave both alone and keep the retry count.
            if (syncResult != null)
            {
                LogSyncMetrics(Profile.Name, DateTime.UtcNow - syncStartTime, syncResult.Downloaded, syncResult.Uploaded, networkRoute);
                Profile.LastSuccessfulSyncTime = DateTime.UtcNow;
            }
        }

        private SyncResult PerformSync(SyncProvider syncProxy, Func<SyncProvider, SyncResult> synchFunction)
        {
            EventRecording.Sync(IM2.MAIN.Events.Sync.Started, new EventData(Profile.Name, string.Empty, string.Empty, null));
            CheckAbort();
            
            // An exception or abort from the strategy propagates, so index creation and the
            // Completed event are skipped.
            var results = synchFunction(syncProxy);

            SyncIndexes.AttemptIndexCreation(Profile.Name);

            EventRecording.Sync(IM2.MAIN.Events.Sync.Completed, new EventData(Profile.Name, results.Downloaded.ToString(), results.Uploaded.ToString(), null));

            return results;
        }

        private SyncResult SynchroniseWithChangedFilter(SyncProvider remoteProvider)
        {
            //First sync is download only on all tables, to avoid conflicts on upload

            var originalDirections = SetDirectionForAllTable(SyncDirection.DownloadOnly);

            try
            {
                // This first pass still uses the agent's old filter, because SwapFilter runs only
                // inside the loop below.
                SyncStatistics syncStats = syncAgent.Synchronize(remoteProvider);
                CheckAbort();

                var downloaded = syncStats.TotalChangesDownloaded;
                var uploaded = syncStats.TotalChangesUploaded;

                // Each pass resets the filtered tables, installs the pending filter and empties
                // it. A filter set during the bidirectional Synchronize repeats the loop. The
                // counts from every pass, including the download-only one, are summed.
                do
                {

                    filterChangedDuringSync = false;
                    syncAgent.ResetFilteredTables();
                    syncAgent.SwapFilter(nextFilter);
                    nextFilter.Clear();
                    CheckAbort();

                    // Overrides the download-only setting. The map saved before the first pass is
                    // kept, so the finally block restores the directions from before the sync.
                    SetDirectionForAllTable(SyncDirection.Bidirectional);

                    //Bidirectional sync for subsequent syncs
                    synching = true;
                    syncStats = syncAgent.Synchronize(remoteProvider);
                    synching = false;

                    CheckAbort();

                    downloaded += syncStats.TotalChangesDownloaded;
                    uploaded += syncStats.TotalChangesUploaded;

                } while (filterChangedDuringSync);

                return new SyncResult(downloaded, uploaded);
            }
            finally
            {
                // Runs after an abort or failure as well, so overridden table directions are put
                // back.
                RestoreDirection(originalDirections);
            }
        }

        private SyncResult SynchroniseWithNewFilter(SyncProvider remoteProvider)
        {
            // Unlike the changed-filter path, there is no download-only pass: the pending filter
            // is installed at once and every pass is bidirectional.
            var originalDirections = SetDirectionForAllTable(SyncDirection.Bidirectional);

            try
            {
                var downloaded = 0;
                var uploaded = 0;

                do
                {
                    filterChangedDuringSync = false;
                    syncAgent.ResetFilteredTables();
                    syncAgent.SwapFilter(nextFilter);
                    nextFilter.Clear();
                    CheckAbort();

                    synching = true;
                    SyncStatistics syncStats = syncAgent.Synchronize(remoteProvider);
                    synching = false;

                    CheckAbort();

                    downloaded += syncStats.TotalChangesDownloaded;
                    uploaded += syncStats.TotalChangesUploaded;

                } while (filterChangedDuringSync);

                return new SyncResult(downloaded, uploaded);
            }
            finally
            {
                RestoreDirection(originalDirections);
            }
        }

        private SyncResult SynchroniseWithExistingFilter(SyncProvider remoteProvider)
        {
            var downloaded = 0;
            var uploaded = 0;
            // A clear-out request empties the agent's sync parameters before the first pass.
            if (nextFilterClearOut)
                syncAgent.Configuration.SyncParameters.Clear();

            do
            {
                // The first pass keeps the current filter. A swap happens only when SetNextFilter
                // changed the filter during the previous pass.
                if (filterChangedDuringSync)
                {
                    filterChangedDuringSync = false;
                    syncAgent.ResetFilteredTables();
                    syncAgent.SwapFilter(nextFilter);
                    nextFilter.Clear();
                    CheckAbort();
                }
                
                synching = true;
                SyncStatistics syncStats = syncAgent.Synchronize(remoteProvider);
                synching = false;

                CheckAbort();

                downloaded += syncStats.TotalChangesDownloaded;
                uploaded += syncStats.TotalChangesUploaded;
            } while (filterChangedDuringSync);

            return new SyncResult(downloaded, uploaded);
        }

        private SyncResult SynchroniseWithoutFilter(SyncProvider remoteProvider)
        {
            //Sync all
            var downloaded = 0;
            var uploaded = 0;
            do
            {
                // Same loop as the existing-filter path but with no parameter clearing; a filter
                // set during a pass is still swapped in before the loop repeats.
                if (filterChangedDuringSync)
                {
                    filterChangedDuringSync = false;
                    syncAgent.ResetFilteredTables();
                    syncAgent.SwapFilter(nextFilter);
                    nextFilter.Clear();
                    CheckAbort();
                }

                synching = true;
                SyncStatistics syncStats = syncAgent.Synchronize(remoteProvider);
                synching = false;

                CheckAbort();

                downloaded += syncStats.TotalChangesDownloaded;
                uploaded += syncStats.TotalChangesUploaded;
            } while (filterChangedDuringSync);

            return new SyncResult(downloaded, uploaded);
        }

        /// <summary>
        /// Change counts summed over all passes of one strategy.
        /// </summary>
        private class SyncResult
        {
            public readonly int Downloaded;
            public readonly int Uploaded;
            public SyncResult(int downloaded, int uploaded)
            {
                Downloaded = downloaded;
                Uploaded = uploaded;
            }
        }

        private SyncResult SynchroniseSchemaOnly(SyncProvider remoteProvider)
        {
            //Download only, all tables
            var originalDirections = SetDirectionForAllTable(SyncDirection.DownloadOnly);
            try
            {
                synching = true;
                var syncStats = syncAgent.Synchronize(remoteProvider);
                synching = false;

                var downloaded = syncStats.TotalChangesDownloaded;
                var uploaded = syncStats.TotalChangesUploaded;

                // Transferred rows only produce a warning; the counts are still returned and
                // treated as a successful sync.
                if (uploaded > 0 || downloaded > 0)
                    Log.WarnFormat("Should create schema only, but transfered data: up: {0}, down: {1} ({2})", uploaded, downloaded, Profile.Name);

                CheckAbort();

                return new SyncResult(downloaded, uploaded);
            }
            finally
            {
                RestoreDirection(originalDirections);
            }
        }

        /// <summary>
        /// Returns each table's previous direction keyed by table name. When several tables share a
        /// name, the last one seen wins.
        /// </summary>
        private Dictionary<string, SyncDirection> SetDirectionForAllTable(SyncDirection direction)
        {
            var originalDirections = new Dictionary<string, SyncDirection>();
            foreach (var table in syncAgent.Configuration.SyncTables)
            {
                originalDirections[table.TableName] = table.SyncDirection;
                table.SyncDirection = direction;
            }
            return originalDirections;
        }

        /// <summary>
        /// Looks tables up by name, so a table not present in the saved map throws
        /// KeyNotFoundException.
        /// </summary>
        private void RestoreDirection(Dictionary<string, SyncDirection> directions)
        {
            foreach (var table in syncAgent.Configuration.SyncTables)
            {
                table.SyncDirection = directions[table.TableName];
            }
        }

        /// <summary>
        /// The abort flag is set only by MarkAsAbort and never cleared after construction, so every
        /// later checkpoint throws.
        /// </summary>
        private void CheckAbort()
        {
            if (abort)
                throw new IM2SyncManager.AbortSyncException();
        }

        public void RecordFailedSync()
        {
            retriesSinceLastSuccess++;
        }

        private void LogSyncMetrics(string profileName, TimeSpan syncDuration, int rowsDownloaded, int rowsUploaded, RadioManager.NetworkRoute route)
        {
            var cfg_load = new ConfigurationLoader("SyncMetrics");
            var enabled = cfg_load.BoolConfigValue("Enabled", true);
            // Enabled defaults to true when no setting is given.
            if (enabled)
            {
                // A sync that moved no rows saves no metrics, but the counter below is still
                // reset. Example: two failed attempts and then a success downloading 5 rows saves
                // Attempts 3. A duration of 2.9 seconds is truncated to 2.
                if (rowsDownloaded > 0 || rowsUploaded > 0)
                {
                    var metrics = new Dictionary<string, int>
                    {
                        { "Duration", (int) syncDuration.TotalSeconds },
                        { "Route", (int)route },
                        { "Downloaded", rowsDownloaded },
                        { "Uploaded", rowsUploaded },
                        { "Attempts", retriesSinceLastSuccess + 1 }
                    };

                    BraneRio.ZHHTMetrics.SaveBatch(
                        BraneRio.ZHHTMetrics.MetricGroups.Sync,
                        profileName,
                        metrics);
                }
            }
            retriesSinceLastSuccess = 0;
        }

        public bool Equals(ISyncProfile other)
        {
            // Identity is the profile name, the same value GetHashCode hashes.
            return other != null
                && Profile.Name == other.Profile.Name;
        }

        public override bool Equals(object obj)
        {
            var other = obj as ISyncProfile;
            return ReferenceEquals(this, obj) || Equals(other);
        }

        public override int GetHashCode()
        {
            return Profile == null ? 0 : Profile.Name.GetHashCode();
        }

        public override string ToString()
        {
            return Profile.Name;
        }
    }

}
