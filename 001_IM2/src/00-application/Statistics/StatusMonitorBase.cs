/*
 * Base for monitors that recompute a status object when chosen system events fire and publish it
 * through StatusChanged. Init takes one status reading and hooks the sync events, the instant
 * events and the ends of the span events. Each such event, or a call to Reload, sets a flag.
 * ProcessDataCheckTimer, run from a timer, clears the flag, recomputes the status and raises
 * StatusChanged when the result is non-null. The flag collapses several events between checks into
 * one update.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using BraneRio;

namespace Evvinia.CEApp.AppWide
{
    public abstract class StatusMonitorBase<TEventType> where TEventType : EventArgs
    {
        public event EventHandler<TEventType> StatusChanged;
        private readonly IList<SyncEvent> syncEventsToHandle;
        private readonly IList<SpanEvent> spanEventsToHandle;
        private readonly IList<InstantEvent> instantEventsToHandle;
        private AutoResetEvent dataModifiedSinceLastCheck;

        protected abstract TEventType UpdateStatus();

        public string Name { get { return GetType().FullName; } }

        protected StatusMonitorBase(IEnumerable<SyncEvent> syncEventsToHandle, IEnumerable<SpanEvent> spanEventsToHandle, IEnumerable<InstantEvent> instantEventsToHandle)
        {
            dataModifiedSinceLastCheck = new AutoResetEvent(false);
            // Copies the sequences into arrays, so later changes to the caller's collections do
            // not change which events Init subscribes to.
            this.syncEventsToHandle = syncEventsToHandle.ToArray();
            this.spanEventsToHandle = spanEventsToHandle.ToArray();
            this.instantEventsToHandle = instantEventsToHandle.ToArray();
        }

        public void Init()
        {
            // The result of this first reading is discarded, so Init raises no StatusChanged.
            UpdateStatus();

            foreach (var @event in syncEventsToHandle)
            {
                @event.AddHandler(OnImportantSystemEvent, EventName(@event));
            }

            foreach (var @event in spanEventsToHandle)
            {
                @event.End.AddHandler(OnImportantSystemEvent, EventName(@event));
            }

            foreach (var @event in instantEventsToHandle)
            {
                @event.AddHandler(OnImportantSystemEvent, EventName(@event));
            }
        }

        private string EventName<T>(T eventType)
        {
            // The handler name combines the concrete monitor type with the event, so each subclass
            // registers under its own names.
            return String.Format("{0}::{1}", GetType().FullName, eventType);
        }

        private void OnImportantSystemEvent(CEvents systemEvent)
        {
            InterpretSystemEvent(systemEvent);
            Reload(false);
        }

        protected virtual void InterpretSystemEvent(CEvents systemEvent) { }

        /// <summary>
        /// Async trigger
        /// </summary>
        /// <param name="guiThread">False to trigger the BG thread to perform a check, true to perform immediately</param>
        public void Reload(bool guiThread)
        {

            // The flag is set before either branch, so a GUI-thread reload is recomputed and
            // published again at the next timer check.
            dataModifiedSinceLastCheck.Set();

            if (!guiThread)
            {
                BackgroundProcess.FireTimerNow(Name);
                return;
            }

            //since we must call from within UI thread, so run it now.
            UpdateStatus();
        }

        public void ProcessDataCheckTimer(TimerHandlerEventArgs args)
        {
            // A zero timeout tests the AutoResetEvent without blocking and resets it if it was
            // set, so any number of reloads leads to at most one recompute per check.
            if (dataModifiedSinceLastCheck.WaitOne(0, false))
            {
                TEventType status = UpdateStatus();

                // A null status means there is nothing to publish.
                if (status != null)
                {
                    OnStatusChanged(status);
                }
            }
        }

        protected void OnStatusChanged(TEventType eventArgs)
        {
            if (StatusChanged != null)
            {
                StatusChanged(this, eventArgs);
            }
        }
    }
}
