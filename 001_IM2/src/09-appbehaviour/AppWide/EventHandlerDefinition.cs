/*
 * Describes an event subscription that can be added to or removed from any process object. The
 * callback factory builds the handler for a given process, and a tag made from the process type,
 * event name, callback and process text names the registration. The generic form casts the process
 * to TProcess, so a process of another type throws when AddTo calls the callback.
 */
using System;
using System.Windows.Forms;
using BraneRio;

namespace Evvinia.CEApp.AppWide
{
    public abstract class EventHandlerDefinition
    {
        private readonly EventBase eventType;
        private readonly Func<object, Action<CEvents>> callback;
        private readonly ThreadType threadType;

        private string Tag(object process)
        {
            return String.Format("{0}.{1}#{2}#{3}", process.GetType().Name, eventType.Name, callback, process);
        }

        protected EventHandlerDefinition(EventBase eventTypeType, Func<object, Action<CEvents>> callback, ThreadType threadType)
        {
            this.eventType = eventTypeType;
            this.callback = callback;
            this.threadType = threadType;
        }

        public void AddTo(object process)
        {
            eventType.AddHandler(callback(process), Tag(process), threadType);
        }

        /// <summary>
        /// Removal rebuilds the tag, so it matches only if the process's ToString gives the same
        /// text as when it was added.
        /// </summary>
        public void RemoveFrom(object process)
        {
            eventType.RemoveHandler(Tag(process));
        }
    }

    public class EventHandlerDefinition<TProcess> : EventHandlerDefinition
    {
        public EventHandlerDefinition(EventBase eventTypeType, Func<TProcess, Action<CEvents>> callback, ThreadType threadType)
            : base(eventTypeType, o => callback((TProcess)o), threadType)
        {
        }
    }
}
