using System;

namespace Evvinia.CEApp.Processes.UserActivities
{
    /// <summary>
    /// Interface required for end of activity screen
    /// </summary>
    public interface IEndPOASource
    {
        /// <summary>
        /// Time at which activity was actually ended
        /// </summary>
        DateTime EndedAt { get; }
    }
}
