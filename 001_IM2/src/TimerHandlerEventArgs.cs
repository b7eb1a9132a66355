using System;

namespace Evvinia.CEApp.AppWide
{
    /// <summary>
    /// Contains arguments that specify custom actions for timer handler ticks
    /// </summary>
    /// <remarks>
    /// <para>
    /// This allows these system functions to be intercepted by higher-level
    /// code, which can check other values and signals in the system to take
    /// choose whether or not the timer should tick
    /// </para>
    /// </remarks>
    public class TimerHandlerEventArgs : EventArgs
    {
        private bool cancel;
        private string name;
        
        /// <summary>
        /// Gets or sets whether or not the triggered action should be canceled
        /// </summary>
        public bool Cancel { get { return cancel; } set { cancel = value; } }
        /// <summary>
        /// Gets the name of this timer
        /// </summary>
        public string Name { get { return name; } private set { name = value; } }

        /// <summary>
        /// Constructs an event argument packet with the specified name
        /// </summary>
        /// <param name="name">Handler name</param>
        public TimerHandlerEventArgs(string name)
        {
            Name = name;
        }
    }
}
