/*
 * Shared base for job set selection strategies. It stores the entered run ID and run date per
 * strategy under SystemName, gives default requirement flags and builds the list of selectable run
 * dates. Configure must be called before anything reads Config, such as GetRunDates or the
 * configurable subclass properties.
 */
using System;

using log4net;

using Evvinia.CEApp;
using Evvinia.Synchronization.Client;
using Evvinia.Utils;

namespace Evvinia.CEApp.Processes.RunActivities
{
    public abstract class JobSetSelectionStrategyBase
    {
        /// <summary>
        /// For example, the basic strategy gives "JobSet.BasicStrategy", which keeps each
        /// strategy's saved values separate.
        /// </summary>
        public string SystemName { get { return String.Format("JobSet.{0}", ConfigurationName); } }

        public virtual bool RequiresAvailableJobSet
        {
            get { return false; }
        }

        public virtual AvailableJobSetLogonAction ActionOnAvailableJobSetLogon
        {
            get { return AvailableJobSetLogonAction.DoNothing; }
        }

        public virtual AvailableJobSetSyncAction ActionOnAvailableJobSetSync
        {
            get { return AvailableJobSetSyncAction.DoNothing; }
        }

        public virtual bool RequiresEnteredRunID
        {
            get { return true; }
        }

        public virtual bool RequiresEnteredRunDate
        {
            get { return false; }
        }

        public virtual bool RequiresScheduledUserID
        {
            get { return false; }
        }

        protected Evvinia.CEApp.ConfigurationLoader Config { get; private set; }

        protected abstract string ConfigurationName { get; }

        public abstract string GetNewInternalJobSetID(out bool canRetryError);

        public void Configure(ConfigurationLoader jobSetSelection)
        {
            Config = jobSetSelection;
        }

        public void SetEnteredRunID(string runID)
        {
            AppRecording.Save(SystemName, "RunID", runID);
        }


        /// <summary>
        /// A null date deletes the saved value, so a later EnteredDate read returns null instead of
        /// a stale date.
        /// </summary>
        public void SetEnteredRunDate(DateTime? runDate)
        {
            if (runDate.HasValue)
                AppRecording.Save(SystemName, "RunDate", String.Format("{0:yyyy/MM/dd}", runDate));
            else
                AppRecording.Delete(SystemName, "RunDate");
        }

        /// <summary>
        /// Builds ascending dates around today. With the defaults DaysBack=3 and DaysForward=3, it
        /// yields today-3, today-2, Yesterday, Today, Tomorrow, today+2 and today+3, which is seven
        /// items. The three named items are always present, whatever the day counts.
        /// InitialSelection is matched case-insensitively, and any other value selects Today.
        /// </summary>
        public DateItemBoundList GetRunDates(ITranslator translator)
        {
            int daysBack = Config.IntConfigValue("RunDates", "DaysBack", 3);
            int daysForward = Config.IntConfigValue("RunDates", "DaysForward", 3);

            // construct the complete run date dataset
            DateItemBoundList runDates = new DateItemBoundList();
            DateTime now = Clock.Now.Date;
            DateTime yesterday = now.AddDays(-1);
            DateTime tomorrow = now.AddDays(1);

            // The loop stops above 1 because day -1 is added as the named Yesterday item, so a
            // DaysBack of 1 or less adds no earlier dates.
            for (int count = daysBack; count > 1; count--)
                runDates.Add(new StandardDateItem(now.AddDays(-count)));

            NamedDateItem yesterdayDateItem = new NamedDateItem(yesterday, translator.Text("Yesterday"));
            runDates.Add(yesterdayDateItem);

            NamedDateItem todayDateItem = new NamedDateItem(now, translator.Text("Today"));
            runDates.Add(todayDateItem);

            NamedDateItem tomorrowDateItem = new NamedDateItem(tomorrow, translator.Text("Tomorrow"));
            runDates.Add(tomorrowDateItem);

            switch ((Config.Get("RunDates", "InitialSelection") ?? "Today").ToUpper())
            {
                case "YESTERDAY": runDates.InitialSelection = yesterdayDateItem; break;
                case "TOMORROW": runDates.InitialSelection = tomorrowDateItem; break;
                default: runDates.InitialSelection = todayDateItem; break;
            }

            // The loop starts at 2 because day +1 is the named Tomorrow item.
            for (int count = 2; count <= daysForward; count++)
                runDates.Add(new StandardDateItem(now.AddDays(count)));
            
            return runDates;
        }

        /// <summary>
        /// Returns null unless a subclass overrides it.
        /// </summary>
        public virtual SyncFilter GetSyncFilter()
        {
            return null;
        }
    }
}
