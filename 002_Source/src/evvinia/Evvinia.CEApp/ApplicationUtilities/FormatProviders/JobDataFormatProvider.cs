/*
 * Turns a UJobData job record into single display strings, chosen by short format codes, for use
 * as a custom formatter with string.Format. Format dispatches on the code. The address codes pass
 * different sets of address fields to AddElementToAddress, and "ST" hands off to JobStatus, which
 * ranks the acceptance and job states to pick one translated label. The other codes render times,
 * window ranges, sequence numbers or fixed translated text. The class holds no state.
 */
namespace Evvinia.CEApp.FormatProviders
{
    using Evvinia.CEApp.AppWide;
    using Evvinia.CEApp;
    using Evvinia.Utils;
    using BraneRio;

    using System;

    /// <summary>
    /// status label formatting here
    /// </summary>
    public class JobDataFormatProvider:IFormatProvider,ICustomFormatter
    {
        /// <summary>
        /// Returns this instance whatever type is asked for, so string.Format uses it as the
        /// ICustomFormatter for every item in the format string, not only for job records.
        /// </summary>
        public object GetFormat(Type formatType)
        {
            return this;
        }

        /// <summary>
        /// Only a UJobData argument is formatted. Any other argument, including null, yields an
        /// empty string without the code being looked at, while an unknown or null code for a job
        /// record throws ArgumentException.
        /// </summary>
        public string Format(string format, object arg, IFormatProvider formatProvider)
        {
            var argument = string.Empty;
            var jd = arg as UJobData;
            if (jd != null)
            {
                switch (format)
                {
                    // The address codes differ only in which fields they include: SA is the full
                    // address without the addressee, FA puts the addressee in front, MA drops the
                    // country, and CA stops after the street address.
                    case "SA":
                        argument = AddElementToAddress(argument, jd.Organisation, jd.FlatNo, jd.BuildingNameNo,
                                                              jd.StreetAddress, jd.District, jd.Town, jd.County,
                                                              jd.Region, jd.Country);
                        break;
                    case "FA":
                        argument = AddElementToAddress(argument, jd.Addressee, jd.Organisation, jd.FlatNo, jd.BuildingNameNo,
                                                              jd.StreetAddress, jd.District, jd.Town, jd.County,
                                                              jd.Region, jd.Country);
                        break;
                    case "MA":
                        argument = AddElementToAddress(argument, jd.Organisation, jd.FlatNo, jd.BuildingNameNo,
                                                              jd.StreetAddress, jd.District, jd.Town, jd.County,
                                                              jd.Region);
                        break;
                    case "CA":
                        argument = AddElementToAddress(argument, jd.Organisation, jd.FlatNo, jd.BuildingNameNo,
                                                              jd.StreetAddress);
                        break;                    
                    case "ST":
                        argument = JobStatus(jd);
                        break;
                    case "ETA":
                        if (jd.JobScheduledETA.HasValue)
                        {
                            // Converted to local time and printed as a zero-padded 24-hour clock,
                            // so 9:05 becomes "09:05"; with no ETA the result stays empty.
                            DateTime dt = jd.JobScheduledETA.Value.ToLocalTime();
                            argument = string.Format("{0:00}:{1:00}", dt.Hour, dt.Minute);
                        }
                        break;
                    case "RT":
                        argument = DateFormatting.DateFormatter(jd.JobWindowStart, jd.JobWindowEnd);
                        break;
                    case "RTV":
                        // RTV renders the same window as RT but asks DateFormatting for the
                        // short-date option.
                        argument = DateFormatting.DateFormatter(jd.JobWindowStart, jd.JobWindowEnd,
                                                                DateFormatting.Options.ShortDate);
                        break;
                    case "TS":
                        if (jd.StatusTimeStamp != null)
                        {
                            var dt = jd.StatusTimeStamp.Value;
                            // ToShortTimeString follows the current culture, so this layout
                            // depends on device settings, unlike the fixed ETA layout.
                            argument = dt.ToLocalTime().ToShortTimeString();
                        }
                        else
                        {
                            argument = string.Empty;
                        }
                        break;
                    case "TR":
                        // TR, TI and EU return fixed translated text and do not read the job
                        // record.
                        argument= TranslatorFactory.ForName("JobStatus").Text("TransferRequest");
                        break;
                    case "TI":
                        argument = TranslatorFactory.ForName("TaskInfo").Text("Continue");
                        break;
                    case "EU":
                        argument = TranslatorFactory.ForName("ETAUpdate").Text("ETAUpdate");
                        break;
                    case "TD":
                        if (jd.JobSequence.HasValue)
                            argument = jd.JobSequence.Value.ToString("000");
                        break;
                    default:
                        throw new ArgumentException(string.Format("Don't know how to format '{0}'", format));
                }
            }
            return argument;
        }



        /// <summary>
        /// Show Mobile status if provided, otherwise show Back Office status.
        /// (If there is no job status see if there is an internal status)
        /// </summary>
        /// <param name="jobData">Job info to format</param>
        /// <returns>text to display in job list</returns>
        private string JobStatus(UJobData jobData)
        {
            UJobData.AcceptanceState acceptanceState = jobData.CalculateAcceptanceState();
            UJobData.JobState jobState = jobData.CalculateJobState();

            // Starts empty, so any path that picks no label returns an empty status.
            string status = string.Empty;

            // Status shown has priority:
            // 1. Terminal state (Cancelled, Lost, Declined)
            // 2. Any job status (Mobile or Back Office)
            // 3. Job state (Alert, Overdue)

            if ((acceptanceState == UJobData.AcceptanceState.HasStatus ||
                 acceptanceState == UJobData.AcceptanceState.Paused) &&
                jobState == UJobData.JobState.HasStatus)
            {
                // 2. Any job status
                status = jobData.CapturedJobStatusDisplay;
            }
            else
            {
                // Reached when the job status cannot be shown, either because the acceptance state
                // is not HasStatus or Paused, or because the job state is not HasStatus. New,
                // pending and terminal acceptance states map to a label whatever the job state is.
                switch (acceptanceState)
                {
                    // These job states ignore job status
                    case UJobData.AcceptanceState.AcknowledgementRequired:
                    case UJobData.AcceptanceState.AcceptanceRequired:

                        status = TranslatorFactory.ForName("JobDataFormatProvider").Text("JobListFilterNewJobs");
                        break;
                    case UJobData.AcceptanceState.Pending:
                        status = TranslatorFactory.ForName("JobDataFormatProvider").Text("JobListFilterPendingJobs");
                        break;
                    case UJobData.AcceptanceState.Cancelled:
                         status  = TranslatorFactory.ForName("JobDataFormatProvider").Text("JobListFilterCancelledJobs");
                        break;
                    case UJobData.AcceptanceState.Lost:
                        status = TranslatorFactory.ForName("JobDataFormatProvider").Text("JobListFilterLostJobs");
                        break;
                    case UJobData.AcceptanceState.Declined:
                        status = TranslatorFactory.ForName("JobDataFormatProvider").Text("JobListFilterDeclinedJobs");
                        break;
                    default:
                        // The remaining acceptance states fall back to the job state, including
                        // HasStatus and Paused when the job state is not HasStatus. Any job state
                        // not listed here leaves the status empty.
                        switch (jobState)
                        {
                            case UJobData.JobState.Alert:
                                // An alert job whose window DateFormatting.IsAnyTime reports as
                                // any time shows no label.
                                if (!DateFormatting.IsAnyTime(jobData.JobWindowStart, jobData.JobWindowEnd))
                                {
                                    status = TranslatorFactory.ForName("JobDataFormatProvider").Text("JobListFilterAlertJobs");
                                }
                                break;
                            case UJobData.JobState.Overdue:
                                status = TranslatorFactory.ForName("JobDataFormatProvider").Text("JobListFilterOverdueJobs");
                                break;

                            case UJobData.JobState.HasStatus:
                            case UJobData.JobState.NoStatus:
                                // Use any previous status
                                break;  
                        }
                        break;
                }
            }

            return status;
        }

        /// <summary>
        /// Add an element to an address, inserting a comma if appropriate.
        /// </summary>
        /// <param name="target">current address</param>
        /// <param name="elements">address elements</param>
        /// <returns>address with additional elements</returns>
        private static string AddElementToAddress(string target, params string[] elements)
        {
            // Every caller in this class passes string.Empty, so the first non-empty element
            // always takes the else branch below.
            var ret = target.Trim();

  
            foreach (var element in elements)
            {
                // Null and empty elements are skipped, so missing fields add no separators.
                if (!string.IsNullOrEmpty(element))
                {
                    if (ret.Length > 0)
                    {
                        // After the first element the text always ends in ", ", so each later
                        // element is appended as " element, ". Trace for "Flat 2" then "High St":
                        // ret becomes "Flat 2, ", then "Flat 2,  High St, ", with two spaces after
                        // the comma.
                        if (HelperUtils.Right(ret, 2) != ", ") // Don't want ", , " else add trailing comma where regquired
                        { 
                            ret += ", ";
                        } 
                        ret += string.Format(" {0}, ", element);
                    }
                    else
                    {
                        ret = string.Format("{0}, ", element);
                    }
                }
            }

            // Trim drops the trailing space, leaving a final comma that the next step removes; the
            // trace above ends as "Flat 2,  High St", and with no non-empty elements the result is
            // an empty string.
            ret = ret.Trim();
            if (HelperUtils.Right(ret, 1) == ",")
            {
                ret = HelperUtils.Left(ret, ret.Length - 1); // Remove trailing comma;
            }
            return ret;
        }
    }
}
