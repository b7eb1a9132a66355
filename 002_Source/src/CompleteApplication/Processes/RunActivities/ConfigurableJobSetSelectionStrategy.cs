/*
 * Base for strategies whose requirement flags and lookup method come from the configuration
 * section named by ConfigurationName. By default, run ID and run date are not required and the
 * scheduled user is. It also reads back the run ID and date that the base class saved.
 */
using System;
using System.Globalization;

using log4net;

using Evvinia.CEApp;
using Evvinia.Synchronization.Client;
using Evvinia.Utils;



namespace Evvinia.CEApp.Processes.RunActivities
{
    public abstract class ConfigurableJobSetSelectionStrategy : JobSetSelectionStrategyBase
    {
        public override bool RequiresEnteredRunID
        {
            get { return Config.BoolConfigValue(ConfigurationName, "RequiresEnteredRunID", false); }
        }

        public override bool RequiresEnteredRunDate
        {
            get { return Config.BoolConfigValue(ConfigurationName, "RequiresEnteredRunDate", false); }
        }

        public override bool RequiresScheduledUserID
        {
            get { return Config.BoolConfigValue(ConfigurationName, "RequiresScheduledUserID", true); }
        }

        protected string EnteredRunId
        {
            // Empty when the run ID is not required or nothing was saved, so callers never get
            // null.
            get { return RequiresEnteredRunID ? AppRecording.Load(SystemName, "RunID") ?? String.Empty : String.Empty; }
        }

        protected string ScheduledUserId 
        { 
            // Reads the scheduled user only when required; otherwise it returns empty.
            get { return RequiresScheduledUserID ? UserActivity.UserAPI.ScheduledUser.UserID : String.Empty; }
        }

        protected string ConfiguredLookupMethod
        {
            get { return Config.Get(ConfigurationName, "LookupMethod") ?? "FixedDate"; }
        }

        /// <summary>
        /// Null when no run date is saved or the saved text does not parse as yyyy/MM/dd under the
        /// invariant culture.
        /// </summary>
        protected DateTime? EnteredDate
        {
            get
            {
                string savedRunDate;

                if(AppRecording.TryLoad(SystemName, "RunDate", out savedRunDate))
                {
                    try
                    {
                        return DateTime.ParseExact(savedRunDate, "yyyy/MM/dd", CultureInfo.InvariantCulture);
                    }
                    catch(FormatException) { }
                }
                return null;
            }
        }
    }
}
