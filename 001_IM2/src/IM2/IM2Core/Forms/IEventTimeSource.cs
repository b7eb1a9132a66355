using System;

namespace Evvinia.CEApp.Forms
{
    /// <summary>
    /// Interface allowing screen to display the event time.
    /// </summary>
    public interface IEventTimeSource
    {
        /// <summary>
        /// Time of the event to be displayed on the screen..
        /// </summary>
        DateTime EventTime { get; } 
        
    }
}
