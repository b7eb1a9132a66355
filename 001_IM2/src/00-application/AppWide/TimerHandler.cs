using System;
using BraneRio;
using Evvinia.CEApp;
using IM2.MAIN.Events;

namespace Evvinia.CEApp.AppWide
{
    public delegate void TimerHandlerDelegate(TimerHandlerEventArgs args);

    public class TimerHandler
    {
        public event TimerHandlerDelegate Tick;

        public string Name { get; set; }
        
        public int Interval
        {
            get { return interval; }
            set
            {
                interval = value;
                lastFired = CurrentTimer;
            }
        }

        public bool Enabled { get; set; }

        private volatile bool fireNow;

        private int lastFired;
        private int interval;

        public TimerHandler(string name, int timerInterval, bool enabled)
        {
            Name = name;
            interval = timerInterval;
            Enabled = enabled;
        }

        /// <summary>
        /// Queue up a tick ASAP - if the background tick is running this will
        /// cause it to run again immediately
        /// </summary>
        public void FireNow()
        {
            fireNow = true;
        }

        public TimerHandler(string name, int interval, bool enabled, TimerHandlerDelegate onTick)
            : this(name, interval, enabled)
        {
            Tick += onTick;
        }

        /// <summary>
        /// Allow the object to decide to fire a timer event - preferrable to a Timer because
        /// it allows concurrency control in the host to prevent events being fired twice
        /// if the user is holding down a key for example.
        /// </summary>
        public void PollTime()
        {
            if (Enabled && CurrentTimer >= (lastFired + Interval) || fireNow)
            {
                FireTimerEvent();
            }
        }

        /// <summary>
        /// Fire the timer event and update the event time.
        /// </summary>
        private void FireTimerEvent()
        {
            fireNow = false;

            TimerHandlerEventArgs timerArgs = new TimerHandlerEventArgs(Name);

            if (Tick != null)
            {
                Tick(timerArgs);
            }

            Enabled = !timerArgs.Cancel;
            lastFired = CurrentTimer;
        }

        /// <summary>
        /// Returns the current timer, for timer event capability.
        /// </summary>
        private int CurrentTimer => Environment.TickCount;
    }
}
