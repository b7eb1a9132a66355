using System;
using System.Collections.Generic;
using System.Data.SqlServerCe;
using System.Linq;
using EntitySpaces.DynamicQuery;
using Microsoft.Synchronization;
using Microsoft.Synchronization.Data;
using Evvinia.CEApp;
using Evvinia.CEApp.Synchronisation;
using Evvinia.CEApp.Synchronisation.CeSyncProvider;
using Evvinia.WindowsCE;
using Evvinia.WindowsCE.RadioManager;
using Microsoft.WindowsCE.Forms;

namespace Evvinia.Synchronization.Client
{
    public abstract class IM2SyncAgent : SyncAgent
    {
        private readonly System.EventHandler<Microsoft.Synchronization.SessionProgressEventArgs> sessionEvent;

        //If set as true, allows for passing a reset parameter from the server at sync time. Currently there is no agreed way to inform the SyncProvider of the reset value.
        private bool _passResetAsParameter;

        public bool PassResetAsParameter
        {
            get { return _passResetAsParameter; }
            protected set { _passResetAsParameter = value; }
        }

        private SyncGroup _group;
        protected SyncGroup Group
        {
            get => _group;
            private set => _group = value;
        }

        private SyncProfiles _parentProfile;

        private static readonly log4net.ILog Log =
            log4net.LogManager.GetLogger(typeof(IM2SyncAgent));

        private SyncProfiles ParentProfile
        {
            get => _parentProfile;
            set => _parentProfile = value;
        }

        protected IM2SyncAgent(SyncProfiles profile)
        {
            ParentProfile = profile;
            sessionEvent = IM2SyncAgent_SessionProgress;
            Group = new SyncGroup(profile.Name);
        }

        new public IM2SyncProvider LocalProvider
        {
            get { return (IM2SyncProvider) base.LocalProvider; }
            set { base.LocalProvider = value; }
        }

        public void Add(IM2SyncTable syncTable)
        {
            Configuration.SyncTables.Add(syncTable);
            SyncSchema.AddMapping(syncTable.TableName, Group.GroupName);
        }

        private SyncStatistics Synchronize()
        {
            var stats = new SyncStatistics();
            var maxPageSize = Configuration.SyncTables.GetMaxPageSize();

            while (true)
            {
                GC.Collect();
                GC.WaitForPendingFinalizers();
                Log.DebugFormat("[Memory] Sync Starting\t{0:N0}", GC.GetTotalMemory(true) / 1024);

                var pageStats = base.Synchronize(); 
                
                stats.Add(pageStats);
                
                Log.DebugFormat("[Memory] Sync Complete\t{0:N0}", GC.GetTotalMemory(true) / 1024);

                if (!maxPageSize.HasValue || pageStats.TotalChangesUploaded == 0) break;
                Log.DebugFormat("Starting carry-on paged upload for {0}", Group.GroupName);
            }

            return stats;
        }

        /// <summary>
        /// Performs synchronization with the specified remote provider, uses paged approach if supported by the underlying tables
        /// </summary>
        /// <param name="remoteProvider">Any class that inherits from the SyncProvider</param>
        /// <returns>A SyncStatstic containing the summary data of all paged operations</returns>
        public SyncStatistics Synchronize(SyncProvider remoteProvider)
        {
            // This handles an exception that would be thrown if a client was post-filter change (with no records in the db), 
            // and attempted a synchronization before populating the db with new filtered info
            if (!Configuration.SyncParameters.Contains("@ProjectCode_Filter"))
                Configuration.SyncParameters.Add("@ProjectCode_Filter", Program.BaseConfig.ProjectCode);

            if (PassResetAsParameter && !Configuration.SyncParameters.Contains("@Sync_Reset"))
                Configuration.SyncParameters.Add("@Sync_Reset", 0);
            
            RemoteProvider = remoteProvider;
            SessionProgress += sessionEvent;

            RadioManager.IndicateNetworkTraffic(RadioManager.NetworkTraffic.Receiving);
            SyncStatistics stats = Synchronize();
            RadioManager.IndicateNetworkTraffic(RadioManager.NetworkTraffic.Off);

            SessionProgress -= sessionEvent;
            if (PassResetAsParameter)
                Configuration.SyncParameters["@Sync_Reset"].Value = 0;
            
            PurgeQueueTables(stats);
            
            return stats;
        }

        /// <summary>
        /// Resets all tables that use a filter group
        /// </summary>
        public void ResetFilteredTables()
        {
            Log.DebugFormat("Resetting Filtered Profile {0}", ParentProfile.Name);

            foreach (IM2SyncTable tble in Configuration.SyncTables.OfType<IM2SyncTable>().Where(tble => tble.ResetOnFilterChange))
                ResetTable(tble.TableName);
        }

        /// <summary>
        /// resets all tables that have been added to this group. 
        /// </summary>
        public void ResetTables()
        {
            Log.DebugFormat("Resetting Profile {0}", ParentProfile.Name);
            foreach (IM2SyncTable tble in Configuration.SyncTables.OfType<IM2SyncTable>())
                ResetTable(tble.TableName);
        }

        /// <summary>
        /// Resets an invidual table, truncates the table and removes its anchor. Note that this is not truly a schema level table creation,
        /// schema for these sync tables is all created during installation or during SyncSchema.cs install routine
        /// </summary>
        /// <param name="tableName">The table name of the table to reset</param>
        private void ResetTable(string tableName)
        {
            try
            {
                Log.DebugFormat("Resetting table {0}", tableName);
                LocalProvider.SetTableReceivedAnchor(tableName, new SyncAnchor(null));
                SyncSchema.TruncateTable(tableName);
            }
            catch (MetadataException e)
            {
                if (e.InnerException == null || !(e.InnerException is ArgumentException))
                    throw;
            }
            catch (Im2SyncTableDoesNotExistException)
            {
                Log.DebugFormat("Table {0} does not exist yet", tableName);
            }
        }

        /// <summary>
        /// Recovers the current filter for use
        /// </summary>
        /// <param name="requiredFilters">Indicates the required filters, which should be the group names.</param>
        public void RecoverFilter(List<string> requiredFilters)
        {
            using (var filterIndex = new SyncSchema.SyncContext())
            {
                foreach (var groupName in requiredFilters)
                {
                    var paramName = String.Format("@{0}_Filter", groupName);
                    var value = filterIndex.Recover(ParentProfile, SyncSchema.SyncContext.FilterType.Current, groupName);
                    if (value != null)
                    {
                        if (Configuration.SyncParameters.Contains(paramName))
                            Configuration.SyncParameters[paramName].Value = value;
                        else
                            Configuration.SyncParameters.Add(paramName, value);
                    }

                }
            }
        }

        /// <summary>
        /// Recovers the saved next filter
        /// </summary>
        /// <param name="requiredFilters">Indicates the required filters that we are looking to complete</param>
        /// <param name="nextFilterClearOut">Indicates if we should clear out some data that we have stored before receiving the new filter. We may have stored stock detail information for example.</param>
        /// <returns>A populated SyncFilter class which contains all of the required filters inside</returns>
        public SyncFilter RecoverNextFilter(List<string> requiredFilters, out bool nextFilterClearOut)
        {
            var nextFilter = new SyncFilter();
            using (var filterIndex = new SyncSchema.SyncContext())
            {
                foreach (var groupName in requiredFilters)
                {
                    var value = filterIndex.Recover(ParentProfile, SyncSchema.SyncContext.FilterType.Next, groupName);
                    if (value != null) nextFilter.Add(groupName, value);
                }

                var nextClearOut = filterIndex.Recover(ParentProfile, SyncSchema.SyncContext.FilterType.Next, "NextFilterClearOut");
                nextFilterClearOut = nextClearOut != null && bool.Parse(nextClearOut);

            }
            return nextFilter;
        }

        /// <summary>
        /// Swaps the current stored filter for another, also resets based on the switch of the SwitchProfile bool.
        /// </summary>
        /// <param name="nextFilter">The filter to replace the old one with.</param>
        public void SwapFilter(SyncFilter nextFilter)
        {
            using (var filterIndex = new SyncSchema.SyncContext())
            {
                foreach (var filter in nextFilter)
                {
                    var paramName = String.Format("@{0}_Filter", filter.Key);
                    filterIndex.Store(ParentProfile, SyncSchema.SyncContext.FilterType.Current, filter.Key, filter.Value);
                    if (Configuration.SyncParameters.Contains(paramName))
                        Configuration.SyncParameters[paramName].Value = filter.Value;
                    else
                        Configuration.SyncParameters.Add(paramName, filter.Value);
                }

                if (PassResetAsParameter)
                {
                    if (Configuration.SyncParameters.Contains("@Sync_Reset"))
                        Configuration.SyncParameters["@Sync_Reset"].Value = 1;
                    else
                        Configuration.SyncParameters.Add("@Sync_Reset", 1);
                }

                filterIndex.DeleteProfile(ParentProfile, SyncSchema.SyncContext.FilterType.Next);
            }
        }

        /// <summary>
        /// Checks to see if the required filters are configured in the Sync Configuration
        /// </summary>
        /// <param name="requiredFilters">A collection of all required filters</param>
        /// <returns>true if all are configured, false is any are missing</returns>
        public bool CurrentFilterConfigured(List<string> requiredFilters)
        {
            foreach (var groupName in requiredFilters)
            {
                var configValue = String.Format("@{0}_Filter", groupName);
                if (!Configuration.SyncParameters.Contains(configValue)) return false;
            }

            return true;
        }

        /// <summary>
        /// Returns if the filter is the same as the currently configured filter.
        /// </summary>
        /// <param name="nextFilter">The filter that is to be swapped for</param>
        /// <returns>True if the filter is the same</returns>
        public bool SameFilter(SyncFilter nextFilter)
        {
            // Can occur from an error, or switching profile
            if (nextFilter.ForceFilter) return false;
            
            //Checking to see if the filter is the same, if this checks true we don't resync
            var same = true;
            foreach (var filter in nextFilter)
            {
                var configValue = String.Format("@{0}_Filter", filter.Key);
                if (!Configuration.SyncParameters.Contains(configValue))
                {
                    same = false;
                    break;
                }
            
                // If not the same
                if ((string) Configuration.SyncParameters[configValue].Value != filter.Value)
                {
                    same = false;
                    break;
                }

            }
            return same;
        }

        /// <summary>
        /// Updates all the queue tables that will empty sent rows. This should not remove queued rows intended for other profiles, it should only remove them in the
        /// situation that the synchronisation uploaded some queue data.
        /// </summary>
        private void PurgeQueueTables(SyncStatistics stats)
        {
            if (stats.UploadChangesApplied > 0)
            {
                IEnumerable<IM2SyncQueueTable> queues = Configuration.SyncTables.GetQueues();
                LocalProvider.PurgeSentRows(queues.Select(st => st.TableName));
            }
        }

        private void IM2SyncAgent_SessionProgress(object sender, SessionProgressEventArgs e)
        {
            EventRecording.Sync(IM2.MAIN.Events.Sync.Feedback, new EventData(ParentProfile.Name, e.SyncStage.ToString(),e.PercentCompleted.ToString()));
        }
    }

    internal class SyncProviderBehaviour
    {
        private readonly bool externalSchemaOnly = false;

        public SyncProviderBehaviour(string behaviourOptions)
        {
            foreach (string behaviourOption in behaviourOptions.Split(','))
            {
                switch (behaviourOption)
                {
                    case "external-schema-only":
                        externalSchemaOnly = true;
                        break;

                }
            }

        }

        public bool AllowedToSynchronise(SyncProfiles profile, RadioManager.NetworkRoute route)
        {
            if (externalSchemaOnly && route == RadioManager.NetworkRoute.ExternalConnection)
            {
                if (SyncSchema.SchemaExists(profile)) return false;
            }
            return true;
        }
    }    
}
