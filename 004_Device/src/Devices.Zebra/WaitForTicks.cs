using System;

namespace Evvinia.Utils
{
    /// <summary>
    /// A deadline measured on the tick counter, which the clock being set does not move.
    /// </summary>
    public class WaitForTicks
    {
        private readonly int start;
        private readonly int milliseconds;

        public WaitForTicks(TimeSpan period)
        {
            start = Environment.TickCount;
            milliseconds = (int)period.TotalMilliseconds;
        }

        public bool TimeIsUp
        {
            get { return unchecked(Environment.TickCount - start) >= milliseconds; }
        }
    }
}
