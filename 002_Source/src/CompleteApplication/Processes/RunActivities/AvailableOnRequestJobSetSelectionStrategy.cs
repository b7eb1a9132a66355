/*
 * Gets an internal job set ID from the data service. The request date and match type depend on the
 * lookup method set in the "AvailableStrategy" configuration. The scheduled user and entered run
 * ID are sent only when configuration says they are required. A DataServiceException turns into an
 * empty ID flagged as retryable.
 */
using System;
using System.Globalization;

using log4net;

using Evvinia.CEApp.Communications;
using static Evvinia.CEApp.Program;
using Evvinia.Synchronization.Client;
using Evvinia.Utils;

namespace Evvinia.CEApp.Processes.RunActivities
{
    public class AvailableOnRequestJobSetSelectionStrategy : ConfigurableJobSetSelectionStrategy
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(AvailableJobSetSelectionStrategy));

        protected override string ConfigurationName
        {
            get { return "AvailableStrategy"; }
        }

        /// <summary>
        /// The ID can also come back empty with canRetryError false when the server finds no match.
        /// Exceptions other than DataServiceException propagate.
        /// </summary>
        public override string GetNewInternalJobSetID(out bool canRetryError)
        {
            try
            {
                string internalJobSetID = GetIdFromServer();

                canRetryError = false;

                return internalJobSetID;
            }
            catch (DataServiceException ex)
			{
				Log.Warn("Failed to request new jobset id", ex);

				canRetryError = true;
				
                return string.Empty;
            }
        }

        string GetIdFromServer()
        {
            DateTime? requestDate;
            JobSetDateMatchType matchType;
            JobSetDateMatchType? subsidiaryMatchType = null;

            // The method name defaults to "FixedDate" when it is not configured. FixedDate falls
            // back to today's UTC date if the configured value is missing or not in yyyy/MM/dd
            // form. EnteredDate tries WithinCurrentDuration first and queues OnDate as a fallback.
            // EarliestDate and any unknown name send DateTime.MinValue with NotSet.
            switch (ConfiguredLookupMethod)
            {
                case "FixedDate":
                    DateTime fixedDate;
                    requestDate = DateTime.TryParseExact(Config.Get(ConfigurationName, "FixedDate"), "yyyy/MM/dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out fixedDate) ? fixedDate : DateTime.UtcNow.Date;
                    matchType = JobSetDateMatchType.OnDate;
                    break;

                case "EnteredDate":
                    requestDate = EnteredDate;
                    matchType = JobSetDateMatchType.WithinCurrentDuration;
                    subsidiaryMatchType = JobSetDateMatchType.OnDate;
                    break;

                case "ExactDate":
                    requestDate = EnteredDate;
                    matchType = JobSetDateMatchType.WithinSpecifiedDuration;
                    break;

                case "EarliestDate":
                    requestDate = DateTime.MinValue;
                    matchType = JobSetDateMatchType.NotSet;
                    break;

                case "TodaysDate":
                    requestDate = DateTime.UtcNow.Date;
                    matchType = JobSetDateMatchType.OnDate;
                    break;

                default:
                    requestDate = DateTime.MinValue;
                    matchType = JobSetDateMatchType.NotSet;
                    break;
            }

            string internalJobSetID = String.Empty;

            // requestDate can be null only for EnteredDate or ExactDate when no valid run date is
            // saved. In that case the server is not called and the result is empty.
            if (requestDate != null)
            {
                string scheduledUserId = ScheduledUserId;
                string enteredRunId = EnteredRunId;
                String operatingSiteId = BaseConfig.ActiveSettings.OperatingSite;

                internalJobSetID = Program.DataService.GetInternalJobSetID(
                    operatingSiteId,
                    scheduledUserId,
                    enteredRunId,
                    requestDate,
                    matchType
                    );

                // The second query runs only for EnteredDate, and only when the first query
                // returned null or empty.
                if (String.IsNullOrEmpty(internalJobSetID) && subsidiaryMatchType != null)
                {
                    internalJobSetID = Program.DataService.GetInternalJobSetID(
                        operatingSiteId,
                        scheduledUserId,
                        enteredRunId,
                        requestDate,
                        subsidiaryMatchType.Value
                        );
                }
            }

            // A null from the service is normalised so callers get an empty string.
            return internalJobSetID ?? String.Empty;
        }
    }
}
