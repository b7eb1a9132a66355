/*
 * Shows the current run in the item's subtitle and tells apart three cases: no run, a run in
 * progress and a completed run. The texts are translated once in the constructor. Activate starts
 * a 15-second timer and refreshes at once, and each Tick and each Refresh call re-read the job set
 * state through UpdateStatus. DeActivate stops, unhooks and disposes the timer.
 */
using System;
using System.Windows.Forms;
using Evvinia.CEApp.AppWide;
using Evvinia.CEApp.Menu;
using IM2.EPOD.Resources;
using static Evvinia.CEApp.Processes.RunActivity;
using MenuItem = Evvinia.CEApp.Menu.MenuItem;

namespace Evvinia.CEApp.ConcreteMenuItems
{
    public class EnterRunIDMenuItem : MenuItem
    {
        public EnterRunIDMenuItem()
        {
            Icon = MenuIcons.EnterRunID;
            Title = Translator.Translate("Title", "Enter Run ID");
            currentRun = Translator.Translate("SubTitle_CurrentRun", "Current run: {0}");
            runNotEntered = Translator.Translate("SubTitle_RunNotEntered", "Run not entered");
            runCompleteFormat = Translator.Translate("SubTitle_RunCompleteFormat", "Current completed run: {0}");
        }

        #region Private Members

        /// <summary>
        /// The timer is created anew on each Activate and disposed in DeActivate, so DeActivate
        /// must follow an Activate.
        /// </summary>
        private Timer timer;
        private readonly string currentRun;
        private readonly string runNotEntered;
        private readonly string runCompleteFormat;
        #endregion

        #region Private Methods

        private void UpdateStatus()
        {
            var currentJobSet = JobSetStrategy.GetCurrentJobSet();
            if (currentJobSet == null)
            {
                SubTitle = runNotEntered;
                return;
            }

            // A run counts as completed only when both JourneyInfo and its EndedAt are set;
            // otherwise it counts as current. For example, with the default texts and
            // DisplayedJobSetID "R12", an ended journey gives "Current completed run: R12".
            if (JobSetStrategy.JourneyInfo != null)
            {
                if (JobSetStrategy.JourneyInfo.EndedAt != null)
                {
                    SubTitle = string.Format(runCompleteFormat, currentJobSet.DisplayedJobSetID);
                    return;
                }
            }

            SubTitle = string.Format(currentRun, currentJobSet.DisplayedJobSetID);
        }
        #endregion

        #region Overrides of MenuItem

        public override void Activate()
        {
            timer = new Timer();
            timer.Interval = 15000;
            timer.Enabled = true;
            timer.Tick += timer_Tick;
            // Refreshes now so the subtitle is already current before the first tick, which comes
            // 15 seconds later.
            UpdateStatus();
            base.Activate();
        }

        public override void DeActivate()
        {
            timer.Enabled = false;
            timer.Tick -= timer_Tick;
            timer.Dispose();
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            UpdateStatus();
        }

        public override void Refresh()
        {
            UpdateStatus();
        }
        #endregion
    }
}
