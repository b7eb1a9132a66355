/*
 * Keeps the job records of the current job set in memory and derives from them counts of new,
 * overdue, alert, completed, to-do, required and total jobs. Init seeds zero counts, loads once on
 * the calling thread, then subscribes to sync, logon/logoff and job-data events. Most events call
 * Reload(false), which sets dataChanged and fires the named background timer
 * "JobStatus.ProcessData" instead of loading in place. ProcessDataCheckTimer calls ProcessData to
 * reload and recount, then raises StatusChanged with the counts and checks each alert sound. The
 * CurrentStats setter compares old and new counts to set IsDirty and record sound occurrences.
 */
using System;
using System.Data.SqlServerCe;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using log4net;
using BraneRio;
using static Evvinia.CEApp.Processes.RunActivity;
using Evvinia.Synchronization.Client;
using Evvinia.CEApp.Logging;
using Evvinia.EPOD;

namespace Evvinia.CEApp.AppWide
{
    public static class JobStatusHelper
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(JobStatusHelper));

        public delegate void StatusChangedHandler(JobsStatusChangedArgs args);
        /// <summary>
        /// Raised by ProcessDataCheckTimer with a snapshot of CurrentStats, only when ProcessData
        /// returns true and at least one handler is attached.
        /// </summary>
        public static event StatusChangedHandler StatusChanged;

        /// <summary>
        /// Guards loading: LoadData takes it with TryEnter, so a second concurrent load gives up
        /// instead of waiting, while the Loaded getter blocks until a running load releases it.
        /// </summary>
        private static readonly object LockObject = new object();

        /// <summary>
        /// Each checker is told of new occurrences by the CurrentStats setter and given the current
        /// count on every timer call; all three use a 2 post-sound delay, and the alert sound also
        /// sets the backlight.
        /// </summary>
        static readonly BackgroundSoundChecker NewJobSoundCheck = new BackgroundSoundChecker(new SoundArgs("NewJob.wav").SetPostSoundDelay(2));
        static readonly BackgroundSoundChecker JobOverdueSoundCheck = new BackgroundSoundChecker(new SoundArgs("JobOverdue.wav").SetPostSoundDelay(2));
        static readonly BackgroundSoundChecker JobAlertSoundCheck = new BackgroundSoundChecker(new SoundArgs("JobAlert.wav").SetPostSoundDelay(2).SetBacklight());

        /// <summary>
        /// Set by the CurrentStats setter when any count differs, and forced true after each
        /// reload; cleared only once StatusChanged has handlers, so with no handler attached
        /// ProcessData keeps returning true.
        /// </summary>
        public static bool IsDirty;
        /// <summary>
        /// Set by Reload and consumed by the next ProcessData, which rebuilds the collection and
        /// then clears it.
        /// </summary>
        private static bool dataChanged;

        /// <summary>
        /// Internal job IDs queued by RequestStatusReload; ProcessData reloads the matching records
        /// and then empties the list.
        /// </summary>
        static private List<string> JobsToRefresh = new List<string>();

        public static void ProcessDataCheckTimer(TimerHandlerEventArgs args)
        {
            if (ProcessData()) // Reload the job data for changed jobs.
            {
                if (StatusChanged != null)
                {
                    JobsStatusChangedArgs jargs = new JobsStatusChangedArgs(CurrentStats);
                    StatusChanged(jargs);
                    IsDirty = false; // We have informed any interested parties, so we can clear this dirty flag.
                }
            }
            // Runs on every call, whether or not anything changed, feeding each checker its
            // current count.
            NewJobSoundCheck.Check(CurrentStats.NewJobs);
            JobOverdueSoundCheck.Check(CurrentStats.OverdueJobs);
            JobAlertSoundCheck.Check(CurrentStats.AlertJobs);
        }

        private const string SyncCompletedEventName = "JSTH.JobData.SyncCompleted";
        private const string UserLoggedOnEventName = "JSTH.JobData.Refresh.UserLogon";
        private const string UserLoggedOffEventName = "JSTH.JobData.Refresh.UserLogoff";
        private const string JobDataClearedEventName = "JSTH.JobData.Cleared";
        private const string JobDataChangedEventName = "JSTH.JobData.Changed";


        /// <summary>
        /// Replaced by LoadData and disposed first; null before the first load and while no job set
        /// is selected.
        /// </summary>
        private static UJobDataCollection jobDataCollection;

        private static JobStats currentStats;
        public static JobStats CurrentStats
        {
            get { return currentStats; }
            private set
            {
                // Skipped on the first assignment, so Init's zero counts set no flag. Example:
                // NewJobs going from 2 to 3 sets IsDirty and records a new-job occurrence; going
                // from 3 to 1 sets IsDirty but plays nothing.
                if (currentStats != null)
                {
                    // Only trigger these event if a difference was introduced by data changed event.
                    IsDirty = IsDirty ||
                              value.NewJobs != CurrentStats.NewJobs ||
                              value.OverdueJobs != currentStats.OverdueJobs ||
                              value.AlertJobs != currentStats.AlertJobs ||
                              value.CompletedJobs != currentStats.CompletedJobs ||
                              value.TotalJobs != currentStats.TotalJobs ||
                              value.RequiredJobs != currentStats.RequiredJobs ||
                              value.ToDoJobs != currentStats.ToDoJobs;

                    if (value.NewJobs > currentStats.NewJobs)
                        NewJobSoundCheck.NewOccurence();
                    if (value.OverdueJobs > currentStats.OverdueJobs)
                        JobOverdueSoundCheck.NewOccurence();
                    if (value.AlertJobs > currentStats.AlertJobs)
                        JobAlertSoundCheck.NewOccurence();
                }
                currentStats = value;
            }
        }

        /// <summary>
        /// Returns the live collection without taking LockObject; it can be null and is replaced
        /// whenever a reload runs.
        /// </summary>
        public static UJobDataCollection JobData
        {
            get {
                Log.Debug("Accessing JobData");
                return jobDataCollection; }

        }

        static bool loaded;
        /// <summary>
        /// False while a load is running and after a load that found no table or no job set; true
        /// only after a successful load.
        /// </summary>
        public static bool Loaded
        {
            get
            {
                lock (LockObject)
                {
                    return loaded;
                }
            }
            private set
            {
                loaded = value;
            }
        }

        public static void Init()
        {
            // Seeded before loading so the setter has a baseline and the timer handler's
            // CurrentStats reads are never null, even if the first ProcessData does no counting.
            CurrentStats = new JobStats(0, 0, 0, 0, 0, 0, 0);
            // Loads on the calling thread; only handlers added after this point see later events.
            Reload(true);

            IM2.MAIN.Events.Sync.Completed.AddHandler(OnSyncCompleted, SyncCompletedEventName);
            IM2.MAIN.Events.Span.Logon.Start.AddHandler(OnImportantSystemEvent, UserLoggedOnEventName);
            IM2.MAIN.Events.Span.Logon.End.AddHandler(OnImportantSystemEvent, UserLoggedOffEventName);
            Evvinia.EPOD.Events.Instant.JobDataCleared.AddHandler(OnImportantSystemEvent, JobDataClearedEventName);
            Evvinia.EPOD.Events.Instant.JobDataChanged.AddHandler(OnImportantSystemEvent, JobDataChangedEventName);
            Evvinia.EPOD.Events.Instant.JobSetCleared.AddHandler(OnImportantSystemEvent, JobDataClearedEventName);
            Evvinia.EPOD.Events.Instant.JobSetSelected.AddHandler(OnJobSetChanged, JobDataClearedEventName);
            LoadAudioConfiguration();
        }

        /// <summary>
        /// Only queues the ID and triggers nothing itself; the record is reloaded on the next
        /// ProcessData pass if it is in the collection, and duplicate IDs do no harm because Find
        /// only tests presence.
        /// </summary>
        public static void RequestStatusReload(string internalJobId)
        {
            JobsToRefresh.Add(internalJobId);
        }

        public static void Reload(bool guiThread) // Can be called from other threads, but LoadData needs to be done on the GUI thread otherwise ugly exceptions when collection is regenerated.
        {
            // Flags a full rebuild, as opposed to Refresh, which only recounts the data already
            // loaded.
            dataChanged = true;
            Refresh(guiThread);
        }

        /// <summary>
        /// With guiThread true ProcessData runs in place and its result is ignored, so
        /// StatusChanged is not raised here; the IsDirty it leaves is reported on the next timer
        /// call.
        /// </summary>
        public static void Refresh(bool guiThread)
        {
            if (!guiThread)
            {
                BackgroundProcess.FireTimerNow("JobStatus.ProcessData");
            }
            else
            {
                ProcessData(); // Should do what is done in the thread.
            }
        }

        /// <summary>
        /// EventText carries the sync profile name: a job-set sync reloads only when Additional1
        /// reports more than zero jobs loaded, a reference sync reloads the sound settings, and
        /// other profiles are ignored.
        /// </summary>
        private static void OnSyncCompleted(CEvents @event)
        {
            switch (@event.EventText)
            {
                case string profileName when profileName == ApplicationSyncProfiles.JobSet.Name:
                    int jobsLoaded = Int32.Parse(@event.Additional1);
                    if (jobsLoaded > 0)
                        Reload(false);
                    break;
                case string profileName when profileName == SyncProfiles.Reference.Name:
                    LoadAudioConfiguration();
                    break;
            }
        }


        /// <summary>
        /// Shared by logon, logoff, job-data cleared or changed and job-set cleared: schedules a
        /// background reload and fires the sync monitor at once.
        /// </summary>
        private static void OnImportantSystemEvent(CEvents @event)
        {
            Reload(false);
            Program.SyncMonitor.FireNow();
        }

        /// <summary>
        /// Selecting a job set only starts a sync here; the reload follows from later events such
        /// as the sync completing.
        /// </summary>
        private static void OnJobSetChanged(CEvents obj)
        {
            Program.SyncMonitor.FireNow();
        }

        /// <summary>
        /// Rebuilds the collection when flagged, then recounts when IDs are queued, a load just
        /// succeeded or data is already loaded. Every job adds to the total; its acceptance state
        /// decides new or to-do (and required when not optional), and declined, lost or cancelled
        /// jobs get no job-state count. A job needing acceptance is still checked for overdue or
        /// alert, so it can be counted twice.
        /// </summary>
        private static bool ProcessData()
        {
            bool updated = false;
            if (dataChanged)
                updated = LoadData();
            if (JobsToRefresh.Count > 0 || updated || Loaded)
            {
                int newjobs = 0, overduejobs = 0, alertjobs = 0, completedjobs = 0, todojobs = 0, requiredjobs = 0, totaljobs = 0;

                // With no collection, every count, the total included, is set to zero.
                if (jobDataCollection != null)
                {
                    jobDataCollection.PopulateVirtualFields();
                    foreach (UJobData mjd in jobDataCollection)
                    {
                        totaljobs++;
                        // Reloads this record from storage if its ID was queued, before its states
                        // are worked out.
                        var refresh = JobsToRefresh.Find(i => i.Equals(mjd.InternalJobID));
                        if (refresh != null)
                            mjd.ReLoad();

                        bool removed = false;
                        switch (mjd.CalculateAcceptanceState())
                        {
                            case UJobData.AcceptanceState.AcknowledgementRequired:
                            case UJobData.AcceptanceState.AcceptanceRequired:
                                newjobs++;
                                break;
                            case UJobData.AcceptanceState.Acknowledged:
                                todojobs++;
                                if (!mjd.Optional)
                                {
                                    requiredjobs++;
                                }
                                break;
                            case UJobData.AcceptanceState.Declined:
                            case UJobData.AcceptanceState.Lost:
                            case UJobData.AcceptanceState.Cancelled:
                                removed = true;
                                break;
                        }
                        // Completed counts only jobs whose state is HasStatus and whose
                        // JobCompleted flag is "Y".
                        if (removed == false)
                            switch (mjd.CalculateJobState())
                            {
                                case (UJobData.JobState.Overdue):
                                    overduejobs++;
                                    break;
                                case (UJobData.JobState.Alert):
                                    alertjobs++;
                                    break;
                                case (UJobData.JobState.HasStatus):
                                    if (mjd.JobCompleted == "Y")
                                        completedjobs++;
                                    break;
                            }
                    }
                }
                // Goes through the setter so changes set IsDirty and trigger sounds.
                CurrentStats = new JobStats(newjobs, overduejobs, alertjobs, completedjobs, todojobs, requiredjobs, totaljobs);
            }
            // Cleared on every call; a queued ID that matched no record is dropped.
            JobsToRefresh.Clear();
            if (dataChanged)
            {
                IsDirty = true; // Forcebly create the status changed events on the next pulse. In this way we can kick off changes introduced by write from background thread.
                dataChanged = false;
            }
            // Reports the pending dirty flag rather than whether this call changed anything, so it
            // stays true until a StatusChanged handler has been told.
            return IsDirty;
        }

        /// <summary>
        /// Loads data, returns true if data changed.
        /// </summary>
        private static bool LoadData()
        {
            bool updated = false;
            // Two attempts: a lock already held returns at once with false, and because that
            // return comes before the try, Monitor.Exit only runs for attempts that did acquire
            // the lock.
            for (int tries = 0; tries < 2; tries++)
            {
                if (!Monitor.TryEnter(LockObject))
                    return updated;
                try
                {
                    Loaded = false;
                    // Without the job table nothing is loaded, the old collection is kept and the
                    // loop ends returning false.
                    if (SyncSchema.TableExists("M_JobData"))
                    {
                        ElapsedTimer.TimeIfDebug("JobStatusHelper.LoadData", () =>
                        {
                            // With no job set the old collection is disposed and nulled; the
                            // result is true only if there was one to drop, so ProcessData then
                            // recounts to zero.
                            if (String.IsNullOrEmpty(JobSetStrategy.CurrentInternalJobSetID))
                            {
                                updated = jobDataCollection != null;
                                DisconnectOldCollection();
                                // Leaves only the lambda; the break below still ends the retry
                                // loop.
                                return;
                            }
                            Cursor.Current = Cursors.WaitCursor;
                            var query = UJobDataQuery.LoadJobData(Program.BaseConfig.ActiveSettings.OperatingSite,
                                                                  JobSetStrategy.CurrentInternalJobSetID,
                                                                  Program.BaseConfig.ActiveSettings.DefaultLanguageCode);

                            Log.Debug("Loading JobData");
                            // The old collection is disposed before the new one is created, and a
                            // full collection runs with finalizers awaited in between, so released
                            // objects are reclaimed before loading.
                            DisconnectOldCollection();
                            jobDataCollection = new UJobDataCollection();
                            GC.Collect();
                            GC.WaitForPendingFinalizers();
                            GC.Collect();
                            jobDataCollection.Load(query);
                            Log.Debug("Loaded JobData");
                            jobDataCollection.PopulateVirtualFields();
                            Cursor.Current = Cursors.Default;
                            Loaded = true;
                            updated = true;
                        });
                    }
                    // Reached after success, an empty job set or a missing table; an exception
                    // skips it and the loop retries.
                    break;
                }
                catch (SqlCeException sqlce)
                {
                    // For this one HResult the first attempt forces finalizers and a collection
                    // before retrying, and the second rethrows; any other SqlCeException is logged
                    // and retried after a one-second sleep, and after two failures false is
                    // returned.
                    if (sqlce.HResult == -2147024882)
                    {
                        if (tries == 1)
                            throw;
                        GC.WaitForPendingFinalizers();
                        GC.Collect();
                    }
                    Log.WarnFormat("SqlCeException skipped: {0}/{1:X}", sqlce.Message, sqlce.HResult);
                    System.Threading.Thread.Sleep(1000);
                }
                finally
                {
                    Monitor.Exit(LockObject);
                }
            }
            return updated;
        }

        /// <summary>
        /// Read at Init and again after each reference-data sync, so changed settings reach the
        /// three checkers without a restart.
        /// </summary>
        private static void LoadAudioConfiguration()
        {
            ConfigurationLoader loader = new ConfigurationLoader("AlertSounds");
            NewJobSoundCheck.AudibleReminder = loader.IntConfigValue("AudibleReminderForNew", -1);
            JobOverdueSoundCheck.AudibleReminder = loader.IntConfigValue("AudibleReminderForOverdue", -1);
            JobAlertSoundCheck.AudibleReminder = loader.IntConfigValue("AudibleReminderForAlert", -1);
        }

        /// <summary>
        /// Disposes any existing collection and always leaves the field null.
        /// </summary>
        private static void DisconnectOldCollection()
        {
            if (jobDataCollection != null)
                jobDataCollection.Dispose();
            jobDataCollection = null;
        }
    }
}
