/*
 * Shows the current run's job counts under the job list entry and flags alerting or overdue jobs
 * on the icon. Activate builds the status and subscribes to JobStatusHelper.StatusChanged, each
 * event rebuilds the status and calls Update, and DeActivate unsubscribes. Both formats are filled
 * through the "JobStatusCount" format provider, with the displayed job set ID as argument 0 and
 * the current stats as argument 1.
 */
using System;
using Evvinia.CEApp.AppWide;
using Evvinia.CEApp.Menu;
using IM2.EPOD.Resources;
using static Evvinia.CEApp.Processes.RunActivity;
using static Evvinia.CEApp.Processes.UserActivity;
using static Evvinia.CEApp.Processes.VehicleActivity;

namespace Evvinia.CEApp.ConcreteMenuItems
{
    public class JobListMenuItem : MenuItem
    {
        public JobListMenuItem()
        {
            Title = Translator.Translate("Title", "Job List");
            formatProv = FactoryX.Create<IFormatProvider>("JobStatusCount");
			noJobsAvailable = Translator.Translate("SubTitle_NoJobsAvailable", "No Jobs Available");
            // The default texts for both formats use only argument 1, the stats, so the run ID
            // appears only if a translation includes argument 0.
            runFormat = Translator.Translate("RunFormat", "{1:STD}");
            runCompleteFormat = Translator.Translate("RunCompleteFormat", "{1:STD}");
        }

        #region Private Data

        private IFormatProvider formatProv;
        private readonly string noJobsAvailable;
        private readonly string runFormat;
        private readonly string runCompleteFormat;

        #endregion

        #region Private Methods

        /// <summary>
        /// Requires a current job set, a non-empty internal job set ID, a primary user and loaded
        /// job status; if any of these is missing, the no-jobs text and the plain icon are shown.
        /// The icon is set on every path, so the alert icon is cleared once no job is alerting or
        /// overdue.
        /// </summary>
        public void UpdateStatus()
        {
            var currentJobSet = JobSetStrategy.GetCurrentJobSet();
            if(currentJobSet != null && 
                !string.IsNullOrEmpty(JobSetStrategy.CurrentInternalJobSetID) &&
                UserAPI.PrimaryUser != null &&
                JobStatusHelper.Loaded)
            {
                var format = (JobSetStrategy.JourneyInfo != null && JobSetStrategy.JourneyInfo.EndedAt != null)
                    ? runCompleteFormat
                    : runFormat;

                SubTitle = string.Format(formatProv,
                    format,
                    currentJobSet.DisplayedJobSetID,
                    JobStatusHelper.CurrentStats);

                if (JobStatusHelper.CurrentStats.AlertJobs > 0 || JobStatusHelper.CurrentStats.OverdueJobs > 0)
                {
                    Icon = MenuIcons.JobListAlert;
                }
                else
                {
                    Icon = MenuIcons.JobList;
                }
            }
            else
            {
                SubTitle = noJobsAvailable;
                Icon = MenuIcons.JobList;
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
            Update();
        }

        public override void DeActivate()
        {
            JobStatusHelper.StatusChanged -= JobStatusHelper_StatusChanged;
        }

        private void InvokeUpdateStatus(object sender, EventArgs e)
        {
            UpdateStatus();
        }
        #endregion
    }
}
