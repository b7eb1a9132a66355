/*
 * Tracks when the last load check was recorded for the current job set and reports it as status
 * changes. InterpretSystemEvent receives the load checked, job set selected and job set cleared
 * events, storing a pending check time under a lock or clearing it when the job set differs.
 * UpdateStatus publishes the pending time only when it differs from the last published one, and
 * otherwise returns null. On its first call without a prior event it seeds the time from the
 * newest inventory record in the database.
 */
using System;
using static Evvinia.CEApp.Processes.RunActivity;
using Evvinia.Synchronization.Client;
using BraneRio;
using Evvinia.EPOD;

namespace Evvinia.CEApp.AppWide.LoadCheck
{
    public class LoadCheckMonitor : StatusMonitorBase<LoadCheckStatusChangedEventArgs>
    {
        /// <summary>
        /// False until the first load-check event or the first UpdateStatus; while false,
        /// UpdateStatus seeds the time from the database.
        /// </summary>
        private bool initialised = false;

        /// <summary>
        /// Job set current at the last load check or status update; a later event seeing a
        /// different job set clears the pending time.
        /// </summary>
        private string recordedJobSetId;
        private readonly object lockNewLoadCheck = new object();
        /// <summary>
        /// Pending time written by events; latestLoadCheckTime is the value last published.
        /// </summary>
        private DateTime? newLoadCheckTime;
        private DateTime? latestLoadCheckTime;

        /// <summary>
        /// Watches load checks being recorded and the run changing.
        /// </summary>
        public LoadCheckMonitor()
            : base(new SyncEvent[0],
                   new SpanEvent[0],
                   new[] { Evvinia.EPOD.Events.Instant.LoadChecked, Evvinia.EPOD.Events.Instant.JobSetSelected, Evvinia.EPOD.Events.Instant.JobSetCleared })
        {
        }

        public DateTime? LatestLoadCheckTime
        {
            get { return latestLoadCheckTime; }
            private set { latestLoadCheckTime = value; }
        }

        /// <summary>
        /// A load check stores its event time and the current job set; any other event clears the
        /// pending time only if the job set has changed since it was recorded.
        /// </summary>
        protected override void InterpretSystemEvent(CEvents systemEvent)
        {
            lock (lockNewLoadCheck)
            {
                // Lock to read and write differences against last seen lock.
                if (systemEvent.EventType == Evvinia.EPOD.Events.Instant.LoadChecked.Name)
                {
                    initialised = true;
                    recordedJobSetId = JobSetStrategy.CurrentInternalJobSetID;
                    newLoadCheckTime = systemEvent.EventTime;
                }
                else if (recordedJobSetId != JobSetStrategy.CurrentInternalJobSetID)
                    newLoadCheckTime = null;
            }
        }


        protected override LoadCheckStatusChangedEventArgs UpdateStatus()
        {
            string currentJobSetId = JobSetStrategy.CurrentInternalJobSetID;
            // An empty job set ID is treated as none, so no database lookup is made and the ID is
            // recorded as null.
            if (currentJobSetId == String.Empty)
                currentJobSetId = null;

            bool isNewLoadCheck = false;
            lock (lockNewLoadCheck)
            {
                if (!initialised)
                {
                    newLoadCheckTime = currentJobSetId != null ? GetLatestCheckDate(currentJobSetId) : null;
                    initialised = true;
                }
                // Compares both presence and value: pending 10:05 against published null publishes
                // 10:05, and the next call with no new event returns null.
                if (LatestLoadCheckTime != newLoadCheckTime)
                {
                    LatestLoadCheckTime = newLoadCheckTime;
                    isNewLoadCheck = true;
                }
                // Recorded on every call, so events compare against the job set seen at the latest
                // status update.
                recordedJobSetId = currentJobSetId;
            }
            if (isNewLoadCheck)
                return new LoadCheckStatusChangedEventArgs(currentJobSetId, LatestLoadCheckTime);
            return null;
        }

        /// <summary>
        /// Selects the largest RecordCreateTime among inventory rows of the job set; null when the
        /// table is missing or no value comes back.
        /// </summary>
        private DateTime? GetLatestCheckDate(string currentJobSetId)
        {
            if (!SyncSchema.TableExists("C_InventoryData"))
                return null;
            using (CInventoryDataCollection cicol = new CInventoryDataCollection())
            {
                cicol.Query.Select(cicol.Query.RecordCreateTime.Max())
                    .Where(cicol.Query.InternalJobSetID == currentJobSetId);
                cicol.LoadAll();
                return cicol.HasData ? cicol[0].RecordCreateTime : null;
            }
        }
    }

    /// <summary>
    /// Immutable result of UpdateStatus; built only inside this assembly.
    /// </summary>
    public class LoadCheckStatusChangedEventArgs : EventArgs
    {
        private readonly string currentJobSetId;
        private readonly DateTime? latestLoadCheck;

        public string CurrentJobSetId
        {
            get { return currentJobSetId; }
        }

        public DateTime? LatestLoadCheck
        {
            get { return latestLoadCheck; }
        }

        internal LoadCheckStatusChangedEventArgs(string currentJobSetId, DateTime? latestLoadCheck)
        {
            this.currentJobSetId = currentJobSetId;
            this.latestLoadCheck = latestLoadCheck;
        }

        public override string ToString()
        {
            // The translated "Checked" text is used as the format, with the load check time as
            // argument {0}.
            return string.Format(TranslatorFactory.ForName("LoadCheckStatusChangedEventArgs").Text("Checked"), LatestLoadCheck);
        }
    }
}
