/*
 * Runs queued profile synchronisations on one background thread of below-normal priority. EnQueue
 * adds a profile to a prioritised unique queue, merging priorities through MergePriorities, and
 * signals an auto-reset event. On each signal the worker drains the queue until no usable profile
 * is returned, shutdown is set, the comms profile is Flight, or a job is running while pausing
 * during jobs is configured. Each sync runs while holding queuePauseLock, which Pause and TryPause
 * take so callers can hold off syncing. Sync failures are logged and recorded as failed events
 * instead of ending the thread.
 */
using System.Threading;
using log4net;
using Evvinia.WindowsCE.RadioManager;
using IM2.MAIN.Events;
using Evvinia.Utils;

namespace Evvinia.CEApp.Synchronisation
{
    internal class SyncQueue
    {
        /// <summary>
        /// Auto-reset, so several Sets before the worker waits collapse into one wake-up. That is
        /// enough, because each wake-up drains the queue.
        /// </summary>
        private readonly AutoResetEvent queueEvent;
        /// <summary>
        /// Read by the worker without a lock, hence volatile.
        /// </summary>
        private volatile bool shutdown;

        private readonly PrioritisedUniqueQueue<SyncQueuePriority, Synchronization.Client.ISyncProfile> internalQueue;
        private static readonly ILog Log = LogManager.GetLogger(typeof(SyncQueue));
        /// <summary>
        /// Held for the whole of each profile sync, so Pause waits for a running sync to finish.
        /// </summary>
        private readonly object queuePauseLock = new object();

        private readonly Thread thread;

        /// <summary>
        /// Passed to CurrentlyUsable when dequeuing. A positive value also lets a found blocking
        /// entry reset the inactivity timer.
        /// </summary>
        private int idleSyncTime;

        public int IdleSyncTime
        {
            get { return idleSyncTime; }
            set { idleSyncTime = value; }
        }

        public SyncQueue()
        {
            internalQueue = new PrioritisedUniqueQueue<SyncQueuePriority, Synchronization.Client.ISyncProfile>(MergePriorities);
            queueEvent = new AutoResetEvent(false);
            shutdown = false;

            // A background thread does not keep the process alive. It starts in the constructor,
            // so the worker waits for signals as soon as the queue exists.
            thread = new Thread(SynchroniseQueue) { Name = "SyncQueue", IsBackground = true, Priority = ThreadPriority.BelowNormal };
            thread.Start();
        }

        /// <summary>
        /// The lower class value is kept, and on a tie the higher relative priority wins. Example:
        /// (1, 5) merged with (1, 8) gives (1, 8), while (2, 9) merged with (1, 0) gives (1, 0).
        /// </summary>
        private SyncQueuePriority MergePriorities(SyncQueuePriority currentPriority, SyncQueuePriority newPriority)
        {
            if (currentPriority.PriorityClass < newPriority.PriorityClass)
                return currentPriority;
            if (currentPriority.PriorityClass > newPriority.PriorityClass)
                return newPriority;

            return new SyncQueuePriority(currentPriority.PriorityClass, System.Math.Max(currentPriority.RelativePriority, newPriority.RelativePriority));
        }

        /// <summary>
        /// Restarts draining of entries that were left behind when the worker stopped early. An
        /// empty queue sends no signal.
        /// </summary>
        public void CheckSyncQueue()
        {
            lock (internalQueue)
            {
                if (!internalQueue.IsEmpty)
                    queueEvent.Set();
            }
        }

        public void EnQueue(Synchronization.Client.ISyncProfile syncProfile, SyncPriorityClass priorityClass, int relativePriority, bool prefer)
        {
            lock (internalQueue)
            {
                internalQueue.EnQueue(new SyncQueuePriority(priorityClass, relativePriority), syncProfile, prefer);
            }
            // Signalled after the lock is released. The worker takes the same lock to dequeue, so
            // it sees the new entry.
            queueEvent.Set();
        }

        public void ClearQueue()
        {
            // Drops only waiting entries; a profile already being synchronised is unaffected.
            lock (internalQueue) { internalQueue.Clear(); }
        }

        private void SynchroniseQueue()
        {
            // WaitOne has no timeout, so shutdown is checked only after a wake-up.
            while (!shutdown && queueEvent.WaitOne())
            {
                SynchroniseProfilesOnQueue();
            }
        }

        private void SynchroniseProfilesOnQueue()
        {
            // Leaving early keeps the remaining entries queued until the next signal or
            // CheckSyncQueue.
            while (!shutdown
                    && CommsProfile.CurrentProfile != "Flight"
                    && !(AppGlobals.PauseSyncDuringJob && AppGlobals.JobInProgress))
            {
                SyncPriorityClass priorityClass;
                var profileToSync = DeQueue(out priorityClass);
                // Null means no entry is usable now, so draining stops until the next signal.
                if (profileToSync == null)
                    return;

                SynchroniseQueuedProfile(profileToSync, priorityClass);
            }
        }

        /// <summary>
        /// Returns true only when Synchronise finished without throwing. Every failure path records
        /// a failed attempt except an abort, which is only logged.
        /// </summary>
        private bool SynchroniseQueuedProfile(Synchronization.Client.ISyncProfile profileToSync, SyncPriorityClass priorityClass)
        {
            var RESULT = false;
            try
            {
                lock (queuePauseLock)
                {
                    Log.DebugFormat("Start Synchronise [{0}]", profileToSync.Profile);
                    profileToSync.Synchronise();
                    RESULT = true;
                    Log.DebugFormat("End Synchronise [{0}]", profileToSync.Profile);
                }
            }
            catch (System.Net.WebException we)
            {
                EventRecording.Sync(Sync.Failed, new EventData(profileToSync.Profile.Name, we.Message, we.Status.ToString(), null));
                // ConnectFailure is logged at debug level only; every other status gets a warning
                // with stack traces.
                if (we.Status == System.Net.WebExceptionStatus.ConnectFailure)
                {
                    Log.DebugFormat("WebException: {0}: {1}/{2}\r\n", we.Status, we.Response, we.Message);
                    //do not increase Prio, connection is unstable, we try again when reconnected
                }
                else
                {
                    Log.WarnFormat("WebException: {0}: {1}\r\n{2}", we.Status, we.Response, we.AllStackTraces());
                }
                profileToSync.RecordFailedSync();
            }
            catch (Synchronization.Client.IM2SyncManager.AbortSyncException)
            {
                Log.DebugFormat("Aborting {0}", profileToSync.Profile);
            }
            catch (System.ComponentModel.Win32Exception win32Ex)
            {
                var win32ErrCode = string.Format("Win32 ErrorCode 0x{0:x}", win32Ex.ErrorCode);
                Log.WarnFormat("Error during synch, {0}", win32ErrCode);
                Log.Warn(win32Ex.AllStackTraces());

                EventRecording.Sync(Sync.Failed, new EventData(profileToSync.Profile.Name, win32Ex.Message, win32ErrCode, null));
                profileToSync.RecordFailedSync();
            }
            catch (System.Exception ex)
            {
                Log.WarnFormat("Error during synch\r\n{0}", ex.AllStackTraces());

                EventRecording.Sync(Sync.Failed, new EventData(profileToSync.Profile.Name, ex.Message, ex.GetType().Name, null));
                profileToSync.RecordFailedSync();

                // A SQL CE exception with this native error also queues a sync storage error
                // report.
                if (ex is System.Data.SqlServerCe.SqlCeException && ((System.Data.SqlServerCe.SqlCeException)ex).NativeError == 25049)
                    CEApp.Communications.DataQueue.AddData(new CEApp.Communications.HHTError(CEApp.Communications.HHTError.ErrorTypes.SyncStorageError, string.Empty));

                // Only this exact completed-transaction message, combined with a passing
                // inactivity check, queues a transaction error and requests an application stop
                // with a reboot.
                if (ex is System.InvalidOperationException && ex.Message == "This SqlCeTransaction has completed; it is no longer usable."
                    && Program.Inactivity.ExternalInactivityCheck(300))
                {
                    CEApp.Communications.DataQueue.AddData(new CEApp.Communications.HHTError(CEApp.Communications.HHTError.ErrorTypes.SyncTransactionError, string.Empty));
                    AppGlobals.SetStopApplication("Reboot", "Exception");
                }
            }
            return RESULT;
        }

        /// <summary>
        /// Blocks until any running sync ends and holds the lock until the result is disposed.
        /// Dispose it on the same thread, because Monitor.Exit must be called by the owning thread.
        /// </summary>
        public System.IDisposable Pause()
        {
            Log.Debug("Pausing Sync Queue");
            Monitor.Enter(queuePauseLock);

            return new Evvinia.Utils.ActionOnDispose(() =>
            {
                Monitor.Exit(queuePauseLock);
                Log.Debug("Resuming Sync Queue");
            });
        }

        public System.IDisposable TryPause(out bool paused)
        {
            Log.Debug("Pausing Sync Queue");
            // Returns at once. When a sync holds the lock, paused is false and disposing the
            // result does nothing, so callers can dispose it either way.
            paused = Monitor.TryEnter(queuePauseLock);
            bool enetredMonitor = paused;

            return new Evvinia.Utils.ActionOnDispose(() =>
            {
                if (!enetredMonitor)
                    return;

                Monitor.Exit(queuePauseLock);
                Log.Debug("Resuming Sync Queue");
            });
        }

        private Synchronization.Client.ISyncProfile DeQueue(out SyncPriorityClass priorityClass)
        {
            SyncQueuePriority dequeuedPriority;
            bool blockingProfileFound = false;
            Synchronization.Client.ISyncProfile syncProfile;
            lock (internalQueue)
            {
                // blockingProfileFound is passed by reference, so ContinueChecking can set it
                // during the scan. CurrentlyUsable filters entries by IdleSyncTime.
                syncProfile = internalQueue.DeQueue(priority => priority.ContinueChecking(ref blockingProfileFound),
                                                    priority => priority.CurrentlyUsable(IdleSyncTime),
                                                    out dequeuedPriority);
                //Set priorityClass to Blocking if null. We do this after the above call because priority is out
                priorityClass = (dequeuedPriority != null ? dequeuedPriority.PriorityClass : SyncPriorityClass.Blocking);
            }

            // Done outside the queue lock, and only when idle syncing is configured.
            if (blockingProfileFound && IdleSyncTime > 0)
                Program.Inactivity.ResetInactivityTimer();

            return syncProfile;
        }
    }
}
