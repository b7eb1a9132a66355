/*
 * Summarises the current run and its job counts in a subtitle and marks alerts on the icon.
 * Activate builds the status and subscribes to JobStatusHelper.StatusChanged, each event rebuilds
 * the status, and DeActivate unsubscribes. Formatting goes through an IFormatProvider that
 * FactoryX creates under the name "JobStatusCount". The caption formats receive the displayed job
 * set ID as argument 0 and the current stats as argument 1.
 */
using System;
using Evvinia.CEApp.AppWide;
using Evvinia.CEApp.Menu;
using IM2.EPOD.Resources;
using static Evvinia.CEApp.Processes.RunActivity;
using static Evvinia.CEApp.Processes.UserActivity;

namespace Evvinia.CEApp.ConcreteMenuItems
{
    public class RunActivitiesMenuItem : MenuItem
    {
        public RunActivitiesMenuItem()
        {
            Title = Translator.Translate("Title", "Run Activities");
            formatProv = FactoryX.Create<IFormatProvider>("JobStatusCount");
			noJobsAvailable = Translator.Translate("SubTitle_NoJobsAvailable", "No Jobs Available");
            runFormat = Translator.Translate("SubTitle_Run", "Run {0}");
            runCompleteFormat = Translator.Translate("SubTitle_RunComplete", "Run Completed {0}");
            runInfoFormat = Translator.Translate("RunInfoFormat", "{0:STD}");
        }

        #region Private Data

        private IFormatProvider formatProv;
        private readonly string noJobsAvailable;
        private readonly string runInfoFormat;
        private readonly string runFormat;
        private readonly string runCompleteFormat;

        #endregion

        #region Private Methods

        /// <summary>
        /// Resets the icon first, so the alert icon is cleared once no job is alerting or overdue.
        /// The run is shown only when a current internal job set ID, a primary user and loaded job
        /// status all exist; otherwise the no-jobs text is shown.
        /// </summary>
        public void UpdateStatus()
        {
            Icon = MenuIcons.RunActivities;

            var currentJobSet = JobSetStrategy.GetCurrentJobSet();
            if (!string.IsNullOrEmpty(JobSetStrategy.CurrentInternalJobSetID) &&
                UserAPI.PrimaryUser != null &&
                JobStatusHelper.Loaded)
            {
                // An ended journey selects the completed-run text, and a missing JourneyInfo
                // counts as not ended.
                var format = (JobSetStrategy.JourneyInfo != null && JobSetStrategy.JourneyInfo.EndedAt != null)
                    ? runCompleteFormat
                    : runFormat;

                var jobSetCaption = string.Format(formatProv,
                    format,
                    currentJobSet.DisplayedJobSetID,
                    JobStatusHelper.CurrentStats);

                // The run-info format is applied to the stats alone, and an empty result leaves
                // only the caption. For example, a default caption of "Run R12" and a run-info
                // result of "X" give "Run R12: X".
                var secondLine = string.Format(formatProv, runInfoFormat, JobStatusHelper.CurrentStats);
                if(!string.IsNullOrEmpty(secondLine))
                    SubTitle = String.Format("{0}: {1}", jobSetCaption, secondLine);
                else
                    SubTitle = jobSetCaption;

                if (JobStatusHelper.CurrentStats.AlertJobs > 0 || JobStatusHelper.CurrentStats.OverdueJobs > 0)
                {
                    Icon = MenuIcons.RunActivitiesAlert;
                }
            }
            else
            {
                SubTitle = noJobsAvailable;
            }
        }

        #endregion

        #region Overrides of MenuItem

        public override void Activate()
        {
            UpdateStatus();
            JobStatusHelper.StatusChanged += JobStatusHelper_StatusChanged;
        }

        private void JobStatusHelper_StatusChanged(JobsStatusChangedArgs args)
        {
            UpdateStatus();
        }

        public override void DeActivate()
        {
            JobStatusHelper.StatusChanged -= JobStatusHelper_StatusChanged;
        }

        #endregion
    }
}
