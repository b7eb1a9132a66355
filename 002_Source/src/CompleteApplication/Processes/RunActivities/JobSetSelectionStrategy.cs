using System;
using System.Collections.Generic;
using System.Globalization;

using EntitySpaces.DynamicQuery;

using log4net;

using Evvinia.CEApp.Communications;
using Evvinia.CEApp.Processes;
using static Evvinia.CEApp.Program;
using Evvinia.Synchronization.Client;
using Evvinia.Utils;

using BraneRio;



namespace Evvinia.CEApp.Processes.RunActivities
{

    /// <summary>
    ///  determines the internal jobset id from the job sets available on the device,
    ///  using the configured lookup method.
    /// </summary>
    public class AvailableJobSetSelectionStrategy : ConfigurableJobSetSelectionStrategy
    {
        private delegate string LookupDelegate(VAvailableJobSetCollection coll);

        private readonly Dictionary<string, LookupDelegate> LookupMethods;

        public AvailableJobSetSelectionStrategy()
        {
            LookupMethods = new Dictionary<string, LookupDelegate>
            {
                { "FixedDate", LookupInternalJobSetIDByFixedDate },
                { "EnteredDate", LookupInternalJobSetIDByEnteredDate },
                { "ExactDate", LookupInternalJobSetIDByExactDate },
                { "EarliestDate", LookupInternalJobSetIDByEarliestDate },
                { "TodaysDate", LookupInternalJobSetIDByTodaysDate }
            };
        }

        protected override string ConfigurationName { get { return "AvailableStrategy"; } }

        public override bool RequiresAvailableJobSet { get { return true; } }

        public override AvailableJobSetLogonAction ActionOnAvailableJobSetLogon
        {
            get 
            {
                string ActionText = Config.Get(ConfigurationName, "ActionOnLogon");                
                AvailableJobSetLogonAction EffectiveAction;
                
                return Enum<AvailableJobSetLogonAction>.TryParse(ActionText, out EffectiveAction) ? EffectiveAction : AvailableJobSetLogonAction.AlwaysResync;
            }
        }

        public override AvailableJobSetSyncAction ActionOnAvailableJobSetSync { get { return AvailableJobSetSyncAction.UpdateInternalJobSetID; } }

        public override string GetNewInternalJobSetID(out bool canRetryError)
        {
            string internalJobSetID = LookupHost(LookupMethods[ConfiguredLookupMethod]);

            canRetryError = false;

            return internalJobSetID;
        }

        public override SyncFilter GetSyncFilter()
        {
            SyncFilter syncFilter = new SyncFilter(true)
            {
                { "ScheduledUserID", ScheduledUserId },
                { "DisplayedJobSetID", EnteredRunId },
                { "OperatingSiteID", BaseConfig.ActiveSettings.OperatingSite }
            };

            return syncFilter;
        }

        private string LookupHost(LookupDelegate LookupFunction)
        {
            // Get all available job sets and re-order by soonest
            VAvailableJobSetQuery availableJobSetQuery = new VAvailableJobSetQuery();
            availableJobSetQuery.SelectAll();
            availableJobSetQuery.OrderBy(availableJobSetQuery.JobSetDate.Ascending);

            using (VAvailableJobSetCollection availableJobSetCollection = new VAvailableJobSetCollection())
            {
                availableJobSetCollection.Load(availableJobSetQuery);

                return LookupFunction(availableJobSetCollection);
            }
        }

        private string LookupInternalJobSetIDByFixedDate(VAvailableJobSetCollection coll)
        {
            DateTime startingDate;

            try
            {
                string configStartingDate = Config.Get(ConfigurationName, "FixedDate");

                startingDate = DateTime.ParseExact(configStartingDate, "yyyy/MM/dd", CultureInfo.InvariantCulture);
            }
            catch
            {
                startingDate = Clock.UtcNow.Date;
            }

            return ActualDateLookup(coll, startingDate);
        }

        private string LookupInternalJobSetIDByEnteredDate(VAvailableJobSetCollection coll)
        {
            if (RequiresEnteredRunDate)
                if (EnteredDate.HasValue)
                    return ActualDurationLookup(coll, EnteredDate.Value);

            return ActualDurationLookup(coll, Clock.UtcNow.Date);
        }

        private string LookupInternalJobSetIDByExactDate(VAvailableJobSetCollection coll)
        {
            if (RequiresEnteredRunDate)
                if (EnteredDate.HasValue)
                    return ExactDurationLookup(coll, EnteredDate.Value);

            return String.Empty;
        }

        private string LookupInternalJobSetIDByEarliestDate(VAvailableJobSetCollection coll)
        {
            if (coll.Count > 0)
            {
                return coll[0].InternalJobSetID;
            }

            return String.Empty;
        }

        private string LookupInternalJobSetIDByTodaysDate(VAvailableJobSetCollection coll)
        {
            return ActualDateLookup(coll, Clock.UtcNow.Date);
        }

        /// <summary>
        /// look up job set whose job set period covers the specified date.
        /// </summary>
        /// <param name="coll">A collection of VAvailableJobSet objects.</param>
        /// <param name="preferredDate">The date the Job Period should cover.</param>
        private string ExactDurationLookup(VAvailableJobSetCollection coll, DateTime preferredDate)
        {
            if (coll.Count > 0)
            {
                foreach (VAvailableJobSet availableJobSet in coll)
                {
                    if (availableJobSet.JobSetDate.Value.Date <= preferredDate)
                    {
                        if ( preferredDate < availableJobSet.JobSetDate.Value.Date.AddDays((double)availableJobSet.JobSetDuration.Value) )
                            return availableJobSet.InternalJobSetID;
                    }
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// look up the first job set whose job set period covers the specified date,
        /// otherwise fall back to the job set closest to that date.
        /// </summary>
        /// <param name="coll">dataset of available job sets</param>
        /// <param name="preferredDate">the date upon which the selection is to be based.</param>
        private string ActualDurationLookup(VAvailableJobSetCollection coll, DateTime preferredDate)
        {
            if (coll.Count > 0)
            {
                foreach (VAvailableJobSet availableJobSet in coll)
                {
                    if (availableJobSet.JobSetDate.Value.Date <= preferredDate)
                    {
                        if ( preferredDate < availableJobSet.JobSetDate.Value.Date.AddDays((double)availableJobSet.JobSetDuration.Value) )
                            return availableJobSet.InternalJobSetID;
                    }
                }
            }

            return ActualDateLookup(coll, preferredDate);
        }

        /// <summary>
        /// this function is called to determine the internal job set ID of the job set off the dataset
        /// whose date is closest to the preferred date. If two job sets are equally close
        /// the earlier of the two is returned.
        /// </summary>
        /// <param name="coll">the database result set</param>
        /// <param name="preferredDate">the date upon which the selection is to be based.</param>
        /// <returns>string</returns>
        private string ActualDateLookup(VAvailableJobSetCollection coll, DateTime preferredDate)
        {
            if (coll.Count > 0)
            {
                VAvailableJobSet selectedAvailableJobSet = null;
                TimeSpan interval = new TimeSpan(0);

                foreach (VAvailableJobSet availableJobSet in coll)
                {
                    if (selectedAvailableJobSet == null)
                    {
                        selectedAvailableJobSet = availableJobSet;
                        interval = availableJobSet.JobSetDate.Value.Subtract(preferredDate).Duration();
                    }
                    else
                    {
                        TimeSpan availableJobSetInterval = availableJobSet.JobSetDate.Value.Subtract(preferredDate).Duration();

                        if (availableJobSetInterval < interval)
                        {
                            selectedAvailableJobSet = availableJobSet;
                            interval = availableJobSetInterval;
                        }
                        else
                        {
                            // No change to selectedAvailableJobset unless it's earlier
                            // (in the event of day averaging, e.g., exactly a week apart)
                            if (availableJobSetInterval == interval && availableJobSet.JobSetDate.Value < selectedAvailableJobSet.JobSetDate.Value)
                            {
                                selectedAvailableJobSet = availableJobSet;
                                interval = availableJobSetInterval;
                            }
                        }
                    }
                }

                if (selectedAvailableJobSet != null)
                    return selectedAvailableJobSet.InternalJobSetID;
            }

            return String.Empty; // Something wrong, so return an empty string
        }
    }
}
