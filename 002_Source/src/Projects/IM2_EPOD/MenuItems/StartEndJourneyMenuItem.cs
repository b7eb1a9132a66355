/*
 * Turns one menu item into either a start-journey entry or an end-journey entry, depending on
 * whether a journey is running. Activate starts a 15-second timer and updates at once, each tick
 * re-evaluates the journey state, and DeActivate stops and disposes the timer.
 */
using System;
using System.Windows.Forms;
using Evvinia.CEApp.Menu;
using IM2.EPOD.Resources;
using static Evvinia.CEApp.Processes.RunActivity;
using MenuItem = Evvinia.CEApp.Menu.MenuItem;

namespace Evvinia.CEApp.ConcreteMenuItems
{
    public class StartEndJourneyMenuItem : MenuItem
    {
        public StartEndJourneyMenuItem()
        {
            Title = Translator.Translate("Title_StartJourney", "Start Journey");
            // Captures the translated start title before UpdateStatus starts changing Title, so
            // the title can be restored after a journey ends.
            StartOfJourney = Title;
            EndOfJourney = Translator.Translate("Title_EndOfJourney", "End Journey");
            SubTitleLastStartedAt = Translator.Translate("SubTitle_SubTitleLastStartedAt", "Journey started {0}");
        }
         
        private Timer timer;

        public readonly string StartOfJourney;
        public readonly string EndOfJourney;
        public readonly string SubTitleLastStartedAt;

        #region Private Methods

        public void UpdateStatus()
        {
            // While on a journey, JourneyInfo must be set, because its StartedAt is read without a
            // null check. The start time is shown in local time and formatted relative to today in
            // the Ago style.
            if (JobSetStrategy.OnJourney)
            {
                Icon = MenuIcons.JourneyEnd;
                Title = EndOfJourney;
                SubTitle = string.Format(SubTitleLastStartedAt,
                                            Evvinia.CEApp.DateFormatting.SimpleDateTimeFormatter(
                                                 JobSetStrategy.JourneyInfo.StartedAt.ToLocalTime(),
                                                 Evvinia.CEApp.DateFormatting.TodayFormat.Ago));
            }
            else
            {
                Icon = MenuIcons.JourneyStart;
                Title = StartOfJourney;
                // Clears the subtitle so no earlier start time stays visible.
                SubTitle = "";
            }
        }

        #endregion    

        #region Overrides of MenuItem

        public override void Activate()
        {
            timer = new Timer();
            timer.Interval = 15000;
            timer.Enabled = true;
            timer.Tick += timer_Tick;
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

        #endregion
    }
}
