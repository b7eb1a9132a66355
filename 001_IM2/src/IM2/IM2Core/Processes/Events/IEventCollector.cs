using System.Collections.Generic;

using BraneRio;

namespace Evvinia.CEApp.Processes.Events
{
    /// <summary>
    /// Interface to collect recorded event data.
    /// </summary>
    public interface IEventCollector
    {
        /// <summary>
        /// Logged Events
        /// </summary>
        List<RecordedEvent> RecordedEvents { get; }
    }

}
