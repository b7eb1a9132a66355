using System;
using BraneRio;

namespace Evvinia.CEApp.Processes.Events
{
    /// <summary>
    /// Observer for the start end event screen.
    /// </summary>
    public interface IStartEndEventObserver
    {
        /// <summary>
        /// Event to be updated.
        /// </summary>
        SpanEvent Event { get; }

        /// <summary>
        /// Event is starting. (not ending)
        /// </summary>
        bool IsStart { get; set; }

        /// <summary>
        /// Start or end time to be displayed.
        /// </summary>
        DateTime StartOrEndTime { get; set; }

        /// <summary>
        /// The context for the selected span event (when active).
        /// </summary>
        ISpanEventContext EventContext { get;}
    }
    
}
