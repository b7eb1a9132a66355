/*
 * Tracks sync status for one configured profile and publishes it as immutable SyncState snapshots
 * through SyncStateHandler. Sync started, completed and failed events update the activity part.
 * Timer ticks queue RefreshSyncBucket, which turns the minutes since the last successful sync and
 * the pending row count into small bucket numbers. Each change swaps in a whole new snapshot under
 * latestSyncStateLock. Config is loaded at construction and reloaded whenever the reference
 * profile finishes syncing.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlServerCe;
using System.Data.SqlTypes;
using Evvinia.CEApp.AppWide;
using Evvinia.Synchronization.Client;
using Evvinia;

namespace Evvinia.CEApp.Synchronisation
{
    /// <summary>
    /// Monitors the Syncing state and notifies of state changes.
    /// </summary>
    public class SyncMonitor : TimerHandler
    {
        private readonly IThreadItem bucketStateRefresher;

        private string monitoredProfileName;
        /// <summary>
        /// In milliseconds; LoadConfig overwrites it with the configured seconds times 1000.
        /// </summary>
        private int refreshInterval = 600000; //600s

        /// <summary>
        /// Divisors for bucketing: minutes per SyncTime step and rows per volume step.
        /// </summary>
        private int minutesIncrement;
        private int rowsIncrement;

        /// <summary>
        /// volatile so threads reading LatestSyncState see the newest snapshot reference; the
        /// initial state is volume 1, Alert, nothing syncing.
        /// </summary>
        private volatile SyncState latestSyncState = new SyncState(1, SyncTime.Alert, SyncActivity.NoProfileSyncing, string.Empty);
        private readonly object latestSyncStateLock = new object();
        /// <summary>
        /// Set when the monitored profile completes; it forces the next refresh to notify even if
        /// the buckets are unchanged.
        /// </summary>
        private bool needToRefreshBucket;

        public SyncMonitor()
            : base("Sync Status Updater", 0, true)
        {
            this.bucketStateRefresher = new ThreadItem(RefreshSyncBucket, GetType().Name, ThreadType.Processing);
            Tick += OnTick;

            IM2.MAIN.Events.Sync.Started.AddHandler(OnSyncStarted, GetType().Name);
            IM2.MAIN.Events.Sync.Completed.AddHandler(OnSyncCompleted, GetType().Name);
            IM2.MAIN.Events.Sync.Failed.AddHandler(this.OnSyncFailed, GetType().Name);

            // Config is loaded before FireNow so the profile name and increments are set when the
            // first refresh runs.
            LoadConfig();

            FireNow();
        }


        public TimerHandler TimerHandler
        {
            get
            {
                return this;
            }
        }

        public SyncState LatestSyncState
        {
            get
            {
                return latestSyncState;
            }
        }

        private void LoadConfig()
        {
            var config = new ConfigurationLoader("SyncStatus");
            monitoredProfileName = config.Get("Profile", string.Empty);
            // RefreshInterval is in seconds: the default 600 becomes 600000 ms.
            refreshInterval = config.IntConfigValue("RefreshInterval", 600) * 1000;
            minutesIncrement = config.IntConfigValue("TimeIncrement_Minutes", 1);
            rowsIncrement = config.IntConfigValue("VolumeIncrement_Rows", 1);
        }

        private void OnSyncStarted(BraneRio.CEvents evt)
        {
            string syncProfileName = evt.EventText;
            SyncActivity activity = syncProfileName == monitoredProfileName ? SyncActivity.MonitoredProfileSyncing : SyncActivity.OtherProfileSyncing;
            // Listeners are notified only when the activity or the syncing profile differs; volume
            // and time are carried over.
            if (activity != latestSyncState.Activity || syncProfileName != latestSyncState.LastSyncProfile)
            {
                lock(latestSyncStateLock)
                {
                    latestSyncState = new SyncState(latestSyncState.Volume, latestSyncState.Time, activity, syncProfileName);    
                }

                if (SyncStateHandler != null)
                {
                    SyncStateHandler(latestSyncState);
                }
            }
        }

        private void OnSyncFailed(BraneRio.CEvents evt)
        {
            lock (latestSyncStateLock)
            {
                // Failure reports the highest buckets, volume 5 and Late, and stores the event
                // text as the profile.
                latestSyncState = new SyncState(5, SyncTime.Late, SyncActivity.NoProfileSyncing, evt.EventText);
            }
            
            // Shortens the timer to 1500 ms so a refresh follows soon; OnTick restores
            // refreshInterval.
            Interval = 1500;
            if (SyncStateHandler != null)
            {
                SyncStateHandler(latestSyncState);
            }
        }

        private void OnSyncCompleted(BraneRio.CEvents evt)
        {
            string syncProfileName = evt.EventText;
            // Completion of the reference profile reloads config, so a changed monitored profile
            // or increment takes effect.
            if (syncProfileName == SyncProfiles.Reference.Name)
            {
                LoadConfig();
            }

            lock (latestSyncStateLock)
            {
                latestSyncState = new SyncState(latestSyncState.Volume, latestSyncState.Time, SyncActivity.NoProfileSyncing, latestSyncState.LastSyncProfile);    
            }    
            
            //refresh on my completion
            if (syncProfileName == monitoredProfileName)
            {
                // For the monitored profile no notification is sent here; the forced refresh sends
                // it with updated buckets.
                needToRefreshBucket = true;
                FireNow();
                return;
            }

            //if idle then just notify
            if (SyncStateHandler != null)
            {
                SyncStateHandler(latestSyncState);
            }

            //is there a pending refresh?
            if (needToRefreshBucket)
            {
                FireNow();
            }
        }

        private void OnTick(TimerHandlerEventArgs args)
        {
            //back to normalish
            Interval = refreshInterval;
            //queue update
            ThreadQueue.Queue(bucketStateRefresher);
        }

        private void RefreshSyncBucket()
        {
            SyncTime refreshedTime = SyncTime.Timely;
            int refreshedBucket = 0;

            //Only log a recent error :(
            DateTime lastError = AppRecording.LoadDateTime("SyncStatus", "LastError", new DateTime(2012, 1, 1));

            // With no monitored profile, nothing is computed or published.
            if (string.IsNullOrEmpty(monitoredProfileName))
            {
                return;
            }

            SyncProfiles profile;
            // If the name is unknown, Timely and bucket 0 are kept and compared against the
            // current state.
            if (SyncProfiles.TryLookup(monitoredProfileName, out profile))
            {
                try
                {
                    //update bucket
                    int pendingRows = IM2SyncManager.GetPendingRows(profile);
                    DateTime? lastSync = profile.LastSuccessfulSyncTime;
                    if (lastSync != null)
                    {
                        double minsSinceLastSync = (DateTime.UtcNow - lastSync.Value).TotalMinutes;
                        // The cast truncates and the value is capped at 2. With an increment of 1:
                        // 0.7 minutes gives Timely, 1.5 gives Alert, and 30 gives Late.
                        refreshedTime = (SyncTime)Math.Min(2, minsSinceLastSync / minutesIncrement);
                    }
                    else
                    {
                        refreshedTime = SyncTime.Late;
                    }
                    // Rounded up and capped at 5: 7 rows with an increment of 3 give 3, 100 rows
                    // give 5, and 0 rows give 0.
                    refreshedBucket = (int)Math.Ceiling(pendingRows / (double)rowsIncrement);
                    refreshedBucket = Math.Min(5, refreshedBucket);
                }
                catch (SqlCeException)
                {
                    // The exception is rethrown at most once per two hours, after the time is
                    // recorded; otherwise it is swallowed and the state is left unchanged.
                    if ((Clock.UtcNow - lastError).TotalHours > 2) //No frequency than 2 hours
                    {
                        AppRecording.Save("SyncStatus", "LastError", Clock.UtcNow);
                        throw;
                    }
                    return;
                }
            }

            //Have we changed toe refresh the listeners state only when it actually changes.
            //or if forced refresh because sync happened
            if (needToRefreshBucket || latestSyncState.Time != refreshedTime || latestSyncState.Volume != refreshedBucket)
            {
                needToRefreshBucket = false;

                lock (latestSyncStateLock)
                {
                    latestSyncState = new SyncState(refreshedBucket, refreshedTime, latestSyncState.Activity, latestSyncState.LastSyncProfile);    
                }

                if (SyncStateHandler != null)
                {
                    SyncStateHandler(latestSyncState);
                }
            }
        }


        /// <summary>
        /// Immutable snapshot: state changes build a new instance rather than editing fields, so a
        /// reader never sees a mix of old and new values.
        /// </summary>
        public class SyncState
        {
            public readonly int Volume;
            public readonly SyncTime Time;
            public readonly SyncActivity Activity;
            public readonly string LastSyncProfile;

            public SyncState(int volume, SyncTime time, SyncActivity activity, string lastSyncProfile)
            {
                Volume = volume;
                Time = time;
                Activity = activity;
                LastSyncProfile = lastSyncProfile;
            }
        }

        public enum SyncActivity
        {
            NoProfileSyncing,
            MonitoredProfileSyncing,
            OtherProfileSyncing,
            /// <summary>
            /// Idle is an alias with the same value as NoProfileSyncing.
            /// </summary>
            Idle = NoProfileSyncing
        }

        /// <summary>
        /// The order matters: RefreshSyncBucket casts the numbers 0 to 2 straight to these values.
        /// </summary>
        public enum SyncTime
        {
            Timely,
            Alert,
            Late
        }

        /// <summary>
        /// Invoked synchronously on whichever thread made the change, either a sync event handler
        /// or the queued refresh.
        /// </summary>
        public event Action<SyncState> SyncStateHandler;
    }
}
