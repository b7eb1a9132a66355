/*
 * Shared behaviour for menu entries that start and end a timed span, such as a break. Subclasses
 * provide the texts, the two icons and the span info. UpdateStatus turns that info into one of
 * three displays. Activate starts a Windows Forms timer whose ticks repeat UpdateStatus and Update
 * until DeActivate stops and disposes it.
 */
using System;
using System.Windows.Forms;
using Evvinia.CEApp.Menu;
using Evvinia.CEApp.Processes;
using Evvinia.Resources;
using MenuItem = Evvinia.CEApp.Menu.MenuItem;

namespace Evvinia.CEApp.ConcreteMenuItems
{
    public abstract class StartEndBreakMenuItemBase : MenuItem
    {
        protected string NoBreaksToday{get;set;}
        protected string StartOfBreak { get; set; }
        protected string EndOfBreak { get; set; }
        protected string SubTitleLastStartedAt { get; set; }
        protected string SubTitleLastEndedAt { get; set; }
        protected string LogOnFirst { get; set; }

        private Timer timer;

        protected abstract ImageResourceCache StartIcon { get; }
        protected abstract ImageResourceCache EndIcon { get; }
        protected abstract StartAndEndOfInfo EventInfo { get; }
        protected virtual int MaxHoursSinceBreakToReport { get { return 12; } }


        public void UpdateStatus()
        {
            // Spans that ended more than MaxHoursSinceBreakToReport hours ago count as none.
            // EndedAt is compared with this UTC cutoff and is converted to local time only for
            // display. With the default of 12, a break that ended 13 hours ago shows the "none
            // today" text.
            var cutoff = Clock.UtcNow.AddHours(-MaxHoursSinceBreakToReport);
            var info = EventInfo;
             
            //if there is no info at all or the last one ended before the cutoff
            if (info == null || (info.EndedAt!=null && info.EndedAt< cutoff))
            {
                Icon = StartIcon;
                Title = StartOfBreak;
                SubTitle = NoBreaksToday;
                return;
            }

            if (info.EndedAt != null)
            {
                Icon = StartIcon;
                Title = StartOfBreak;
                SubTitle = string.Format(SubTitleLastEndedAt, DateFormatting.SimpleDateTimeFormatter(info.EndedAt.Value.ToLocalTime(), DateFormatting.TodayFormat.UseAt));
            }
            else
            {
                Icon = EndIcon;
                Title = EndOfBreak;
                var startedAt = DateFormatting.SimpleDateTimeFormatter(info.StartedAt.ToLocalTime(), DateFormatting.TodayFormat.UseAt);
                // Minutes are floored, so a span running for 7.8 minutes shows 7.
                SubTitle = string.Format(SubTitleLastStartedAt, startedAt, Math.Floor(info.CurrentDuration.TotalMinutes));
            }
        }

        public override void Activate()
        {
            // The timer polls every second while a span is open, so the minute count advances, and
            // every 15 seconds otherwise. The interval is chosen once and stays fixed until the
            // next activation.
            var secondsBetweenUpdates = EventInfo == null || EventInfo.EndedAt.HasValue ? 15 : 1;
            timer = new Timer { Interval = secondsBetweenUpdates * 1000, Enabled = true };
            timer.Tick += TimerOnTick;
            UpdateStatus();
        }


        /// <summary>
        /// Each Activate creates a new timer, and this method releases it, so the two calls come in
        /// pairs.
        /// </summary>
        public override void DeActivate()
        {
            timer.Enabled = false;
            timer.Tick -= TimerOnTick;
            timer.Dispose();
        }

        private void TimerOnTick(object sender, EventArgs e)
        {
            UpdateStatus();
            Update();
        }
    }
}
