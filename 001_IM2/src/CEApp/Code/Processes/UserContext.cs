/*
 * Carries span times read from event recording: StartOfInfo holds a UTC start, and
 * StartAndEndOfInfo adds an optional UTC end. Times are kept in UTC and converted to local time
 * only when read. CurrentDuration measures from the start to the clock's current UTC time, even
 * for a span that has ended.
 */
using System;
using Evvinia.CEApp.Processes.Events;

namespace Evvinia.CEApp.Processes
{
    public class StartOfInfo
    {
        public readonly DateTime UtcStartedAt;

        public StartOfInfo(DateTime utcStartedAt)
        {
            UtcStartedAt = utcStartedAt;
        }

        public DateTime StartedAt
        {
            get { return UtcStartedAt.ToLocalTime(); }
        }

        public TimeSpan CurrentDuration
        {
            get { return Clock.UtcNow.Subtract(UtcStartedAt); }
        }
    }

    public class StartAndEndOfInfo : StartOfInfo
    {
        public readonly DateTime? UtcEndedAt;

        public DateTime? EndedAt
        {
            get { return UtcEndedAt == null ? (DateTime?)null : UtcEndedAt.Value.ToLocalTime(); }
        }

        public bool HasEnded
        {
            get { return UtcEndedAt != null; }
        }

        public StartAndEndOfInfo(DateTime utcStartedAt, DateTime? utcEndedAt) : base(utcStartedAt)
        {
            UtcEndedAt = utcEndedAt;
        }
    }
}
