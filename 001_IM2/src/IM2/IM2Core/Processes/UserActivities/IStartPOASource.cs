using System;

namespace Evvinia.CEApp.Processes.UserActivities
{
    /// <summary>
    /// Interface required for users to start an activity.
    /// </summary>
    public interface IStartPOASource
    {
        /// <summary>
        /// Displays the time the activity was actually started
        /// </summary>
        DateTime StartedAt { get; }
    }
}
