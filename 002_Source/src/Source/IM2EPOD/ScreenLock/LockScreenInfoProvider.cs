/*
 * Supplies the banner text, status text and colours for the lock screen. UpdateStatus works out
 * the job set state and the sync bucket status, asks the configuration for colours and format
 * strings, and stores everything as one StateData snapshot. The constructor calls it once with the
 * latest sync state, and the base class calls it through the override. GetLockScreenInfo fills the
 * snapshot's formats with the current time, device, user and site.
 */
using System;
using static Evvinia.CEApp.ConfigurationLoader;

namespace Evvinia.CEApp.Processes.ScreenLock
{
    public class LockScreenInfoProvider : LockScreenInfoProviderBase<Evvinia.EPOD.Processes.ScreenLock.LockScreenInfoConfiguration>, ILockScreenInfoProvider
    {

        /// <summary>
        /// All fields are readonly, so a snapshot never changes after construction; each update
        /// builds a new one.
        /// </summary>
        public class StateData
        {
            public readonly Evvinia.EPOD.Processes.ScreenLock.InfoColours Colours;
            public readonly string BannerFormat;
            public readonly string CustomerJobSetID;
            public readonly string DisplayedJobSetID;
            public readonly DateTime? JobSetDate;
            public readonly string StatusFormat;
            public readonly string SyncStatusText;
            public readonly string JobSetStatus;

            public StateData(Evvinia.EPOD.Processes.ScreenLock.InfoColours colours, string bannerFormat, string customerJobSetID, string displayedJobSetID, DateTime? jobSetDate, string statusFormat, string syncStatusText, string jobSetStatus)
            {
                Colours = colours;
                BannerFormat = bannerFormat;
                CustomerJobSetID = customerJobSetID;
                DisplayedJobSetID = displayedJobSetID;
                JobSetDate = jobSetDate;
                StatusFormat = statusFormat;
                SyncStatusText = syncStatusText;
                JobSetStatus = jobSetStatus;
            }
        }

        private readonly string noJobSet;
        private readonly string waitingForJobSet;

        /// <summary>
        /// Replaced as a whole by each UpdateStatus call. Volatile, so readers on other threads see
        /// the newest reference written.
        /// </summary>
        private volatile StateData stateData;

        public LockScreenInfoProvider()
        {
            // Both labels must be translated before the UpdateStatus call below, which uses them
            // for the no-run and waiting cases.
            noJobSet = Translator.Translate("NoJobSet", "No Run");
            waitingForJobSet = Translator.Translate("WaitingForJobSet", "Waiting for Run");

            UpdateStatus(Program.SyncMonitor.LatestSyncState);
        }

        protected override void UpdateStatus(Evvinia.CEApp.Synchronisation.SyncMonitor.SyncState syncState)
        {
            string jobSetID = RunActivity.JobSetStrategy.CurrentInternalJobSetID;

            BraneRio.MJobSetData jobSet = RunActivity.JobSetStrategy.GetCurrentJobSet();

            string jobSetStatusCode;
            string customerJobSetID;
            string displayedJobSetID;
            DateTime? jobSetDate;
            string jobSetStatusText;

            // Three cases. With no current job set ID, both IDs show the no-run label and the
            // status code is "NoJobSet". With an ID whose record is not yet available, the waiting
            // label is shown and the code is "WaitingForJobSet". Otherwise the values come from
            // the record. These codes feed the configuration lookups below just like real status
            // codes do.
            if (String.IsNullOrEmpty(jobSetID))
            {
                customerJobSetID = displayedJobSetID = noJobSet;
                jobSetDate = null;
                jobSetStatusCode = "NoJobSet";
                jobSetStatusText = String.Empty;
            }
            else if (jobSet == null)
            {
                customerJobSetID = displayedJobSetID = waitingForJobSet;
                jobSetDate = null;
                jobSetStatusCode = "WaitingForJobSet";
                jobSetStatusText = String.Empty;
            }
            else
            {
                customerJobSetID = jobSet.CustomerJobSetID;
                displayedJobSetID = jobSet.DisplayedJobSetID;
                jobSetDate = jobSet.JobSetDate;
                jobSetStatusCode = RunActivity.JobSetStrategy.CurrentJobSetStatus;
                jobSetStatusText = String.Empty;

                // The status text becomes the long text of the matching job set status code. It
                // stays empty when there is no status or the code is unknown.
                if (!String.IsNullOrEmpty(jobSetStatusCode))
                {
                    Code code = CodesLoader.Code(jobSetStatusCode, ApplicableFunctions.JSetStatus);
                    if (code != null)
                    {
                        jobSetStatusText = code.LongText;
                    }
                }
            }

            // Colours, status format and banner format are all chosen by the same pair: the job
            // set status code and the sync bucket status.
            Evvinia.EPOD.Processes.ScreenLock.SynchronisationBucketStatus syncStatus = GetBucketStatus(syncState);

            Evvinia.EPOD.Processes.ScreenLock.InfoColours infoColours = Configuration.GetColours(jobSetStatusCode, syncStatus);

            string statusFormat = Configuration.GetStatusFormat(jobSetStatusCode, syncStatus);

            string syncStatusText = SynchStatusText[syncStatus];

            string bannerFormat = Configuration.GetBannerFormat(jobSetStatusCode, syncStatus);

            stateData = new StateData(infoColours, bannerFormat, customerJobSetID, displayedJobSetID, jobSetDate, statusFormat, syncStatusText, jobSetStatusText);
        }

        public LockScreenInfo GetLockScreenInfo()
        {
            DateTime now = DateTime.Now;

            // Banner and status share one argument list: {0} now, {1} device ID, {2} user, {3}
            // site, {4} customer job set ID, {5} displayed ID, {6} date, {7} upper-cased status
            // text, {8} sync text. For example, the format "{5} {7}" with "R12" and "Started"
            // gives "R12 STARTED".
            string banner = string.Format(stateData.BannerFormat, now, Program.BaseConfig.DeviceID, UserName, OperatingSiteName,
                stateData.CustomerJobSetID, stateData.DisplayedJobSetID, stateData.JobSetDate,
                stateData.JobSetStatus.ToUpper(), stateData.SyncStatusText);

            string status = string.Format(stateData.StatusFormat, now, Program.BaseConfig.DeviceID, UserName, OperatingSiteName,
                stateData.CustomerJobSetID, stateData.DisplayedJobSetID, stateData.JobSetDate,
                stateData.JobSetStatus.ToUpper(), stateData.SyncStatusText);

            return new LockScreenInfo(banner, status, stateData.Colours.BackgroundColor, stateData.Colours.ForegroundColor);
        }
    }
}
