/*
 * Start/end of day menu entry. A non-null StartOfDayInfo in the current user context means the day
 * is under way, so the entry offers End of Day together with the start time; otherwise it offers
 * Start of Day. Activate creates a Windows Forms timer that re-runs UpdateStatus and Update every
 * 15 seconds, refreshes once, and then calls the base Activate. DeActivate stops, unhooks and
 * disposes that timer.
 */
using System;
using System.Windows.Forms;
using Evvinia.CEApp.Menu;
using static Evvinia.CEApp.Processes.UserActivity;
using Evvinia.Resources;
using MenuItem = Evvinia.CEApp.Menu.MenuItem;

namespace Evvinia.CEApp.ConcreteMenuItems
{
    public class StartEndDayMenuItem : MenuItem
    {
        private Timer timer;
        private readonly string StartOfDay;
        private readonly string EndOfDay;
        private readonly string WorkingDayNotStarted;
        private readonly string SubTitleLastStartedAt;

        public StartEndDayMenuItem()
        {
            StartOfDay = Translator.Translate("StartOfDay", "Start of Day");
            EndOfDay = Translator.Translate("EndOfDay", "End of Day");
            WorkingDayNotStarted = Translator.Translate("WorkingDayNotStarted", "Working day not yet started");
            SubTitleLastStartedAt = Translator.Translate("SubTitleLastStartedAt", "Day started {0}");

        }

        public void UpdateStatus()
        {
            var info= UserStrategy.CurrentUserContext.StartOfDayInfo;
            //if we are on shift
            if (info!=null)
            {
                Icon = MenuIcons.DayEnd;
                Title = EndOfDay;
                // The start time is converted to local time before it is formatted for the
                // subtitle.
                SubTitle = string.Format(SubTitleLastStartedAt, DateFormatting.SimpleDateTimeFormatter(info.StartedAt.ToLocalTime(), DateFormatting.TodayFormat.UseAt));
            }
            else
            {
                Icon = MenuIcons.DayStart;
                Title = StartOfDay;
                SubTitle = WorkingDayNotStarted;
            }
        }


        public override void Activate()
        {
            timer = new Timer();
            timer.Interval = 15000; //timer will be refreshed every 15 seconds
            timer.Enabled = true;
            timer.Tick += timer_Tick;
            UpdateStatus();
            base.Activate();
        }

        /// <summary>
        /// Each Activate creates a fresh timer, so each Activate must be paired with exactly one
        /// DeActivate.
        /// </summary>
        public override void DeActivate()
        {
            timer.Enabled = false;
            timer.Tick -= timer_Tick;
            timer.Dispose();
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            UpdateStatus();
            Update();
        }
    }
}
