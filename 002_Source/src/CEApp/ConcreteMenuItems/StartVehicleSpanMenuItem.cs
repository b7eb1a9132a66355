/*
 * Shared behaviour for menu entries that start or end a vehicle span, such as an accident or
 * breakdown. Subclass constructors fill the protected titles, subtitles and icons. Activate and
 * UpdateStatus then read the current vehicle context's record for this span kind and pick which
 * set to show. An open span, one with no end time, shows the end title and icon; a closed or
 * absent span shows the start set.
 */
using static Evvinia.CEApp.Processes.VehicleActivity;
using Evvinia.EPOD.Events;
using Evvinia.Resources;

namespace Evvinia.CEApp.ConcreteMenuItems
{
    public abstract class StartVehicleSpanMenuItem : Menu.MenuItem
    {
        private readonly SpanEvent spanType;
        private string startTitle;
        private string endTitle;
        private string lastEventSubTitle;
        private string noLastEventSubTitle;
        private ImageResourceCache startIcon;
        private ImageResourceCache endIcon;

        protected string StartTitle { get { return startTitle; } set { startTitle = value; } }
        protected string EndTitle { get { return endTitle; } set { endTitle = value; } }
        protected string LastEventSubTitle { get { return lastEventSubTitle; } set { lastEventSubTitle = value; } }
        protected string NoLastEventSubTitle { get { return noLastEventSubTitle; } set { noLastEventSubTitle = value; } }
        protected ImageResourceCache StartIcon { get { return startIcon; } set { startIcon = value; } }
        protected ImageResourceCache EndIcon { get { return endIcon; } set { endIcon = value; } }

        protected StartVehicleSpanMenuItem(SpanEvent spanType)
        {
            this.spanType = spanType;
        }

        public override void Activate()
        {
            // Pretend to be a start
            Icon = StartIcon;
            Title = StartTitle;
            UpdateStatus();
        }

        /// <summary>
        /// Sets Title, Icon and SubTitle from the latest span of this kind. With no record, the
        /// entry offers a start and shows the no-history subtitle.
        /// </summary>
        public void UpdateStatus()
        {
            var lastSpan = VehicleStrategy.CurrentVehicleContext.GetSpanInfo(spanType);
            if (lastSpan != null)
            {
                if (!lastSpan.EndedAt.HasValue)
                {
                    Title = EndTitle;
                    Icon = EndIcon;

                    var startedAt = lastSpan.StartedAt;

                    // The subtitle format always gets two arguments. On an earlier day it gets the
                    // date and the time of day; on today's date it gets null and the full start
                    // timestamp, so the format string decides what is printed. Example: a span
                    // started yesterday at 14:30 passes yesterday's date and 14:30:00.
                    if (startedAt.Date != Clock.Now.Date)
                        SubTitle = string.Format(LastEventSubTitle, lastSpan.StartedAt.Date, lastSpan.StartedAt.TimeOfDay);
                    else
                        SubTitle = string.Format(LastEventSubTitle, null, lastSpan.StartedAt);
                }
                else
                {
                    Title = StartTitle;
                    Icon = StartIcon;
                    
                    // A closed span still reports when it started, not when it ended.
                    var startedAt = lastSpan.StartedAt;

                    if (startedAt.Date != Clock.Now.Date)
                        SubTitle = string.Format(LastEventSubTitle, lastSpan.StartedAt.Date, lastSpan.StartedAt.TimeOfDay);
                    else
                        SubTitle = string.Format(LastEventSubTitle, null, lastSpan.StartedAt);
                }
            }
            else
            {
                Icon = StartIcon;
                Title = StartTitle;
                SubTitle = NoLastEventSubTitle;
            }
        }
    }
}
