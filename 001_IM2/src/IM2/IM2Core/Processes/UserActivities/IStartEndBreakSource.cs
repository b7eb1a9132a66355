using System;
using BraneRio;
using Evvinia.CEApp.Processes.Events;

namespace Evvinia.CEApp.Processes.UserActivities
{
    public interface IStartEndBreakSource : IStartEndEventObserver
    {
        /// <summary>
        /// The type of break that is being displayed.
        /// </summary>
        SpanEvent BreakType { get; }

        string StartFormName { get; }
        string EndFormName { get; }
        string InvalidMessage { get; set; }
        string EnterTimeMessage { get; set; }
        string TimeSpanFormat { get; set; }

        /// <summary>
        /// Indicates whether the break should be enabled (by default it is).
        /// In instances where break should timeout of user has timed-out this should allow sync to happen.
        /// </summary>
        bool CanCancel { get; set; }

        /// <summary>
        /// Indicates the time can be edited, provided there is an open break.
        /// </summary>
        bool CanEditTime { get; set; }

        /// <summary>
        /// The start time in local time.
        /// </summary>
        DateTime LocalStartTime { get; set; }
    }
}
