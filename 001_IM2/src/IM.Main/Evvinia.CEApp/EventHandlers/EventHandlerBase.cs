/*
 * Base for handlers that are configured from event-type reference data. Loading reads every event
 * type whose Attributes value is not null and takes the XML block that the subclass names. For
 * each event name that resolves to an instant event or a span event, it looks up the first
 * instant, start or end element, and the subclass turns that element into a handler. The handler
 * is registered on the event under a tag made from the runtime class name and the event name. The
 * events that received handlers are recorded, so Reload can remove them by the same tag before
 * loading again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using EntitySpaces.DynamicQuery;
using BraneRio;

namespace Evvinia.CEApp.EventHandlers
{
    public abstract class EventHandlerBase : IReferenceDataHandler
    {
        /// <summary>
        /// These lists hold the events that got a handler from this instance, one list per hook
        /// point. UnhookHandlers walks each list to remove handlers by tag and then empties it.
        /// </summary>
        private readonly List<InstantEvent> instantEventHandlers;
        private readonly List<SpanEvent> startEventHandlers;
        private readonly List<SpanEvent> endEventHandlers;

        protected abstract SEventType.Attribute EventTypeAttribute { get; }
        protected abstract Action<CEvents> MakeInstantHandler(InstantEvent eventType, XmlElement configXml);
        protected abstract Action<CEvents> MakeStartHandler(SpanEvent eventType, XmlElement configXml);
        protected abstract Action<CEvents> MakeEndHandler(SpanEvent eventType, XmlElement configXml);

        protected EventHandlerBase()
        {
            instantEventHandlers = new List<InstantEvent>();
            startEventHandlers = new List<SpanEvent>();
            endEventHandlers = new List<SpanEvent>();
        }

        private void LoadHandlers()
        {
            using (var sEventTypes = EventTypesWithConfig)
            {
                foreach (var sEventType in sEventTypes)
                {
                    XmlElement attributeXml = sEventType.AttributeXml(EventTypeAttribute);
                    if (attributeXml == null) continue;

                    // A name may resolve as an instant event, a span event or both. The two checks
                    // are independent, so both kinds can be hooked from one event type.
                    var instant = EventBase<InstantEvent>.ForName(sEventType.EventType);
                    if (instant != null)
                    {
                        XmlElement element = GetFirstElement(attributeXml, "instant");
                        if (element != null)
                        {
                            AddInstant(instant, element);
                        }
                    }

                    var spanEvent = SpanEvent.ForName(sEventType.EventType);
                    if (spanEvent != null)
                    {
                        XmlElement start = GetFirstElement(attributeXml, "start");
                        if (start != null)
                        {
                            AddStartSpan(spanEvent, start);
                        }
                        XmlElement end = GetFirstElement(attributeXml, "end");
                        if (end != null)
                        {
                            AddEndSpan(spanEvent, end);
                        }

                    }
                }
            }
        }
        
        private XmlElement GetFirstElement(XmlElement element, string tag)
        {
            // GetElementsByTagName matches descendants at any depth in document order, so a nested
            // element with the same tag can be picked. Null comes back when none match.
            return element.GetElementsByTagName(tag).Cast<XmlElement>().FirstOrDefault();
        }

        private void AddInstant(InstantEvent eventType, XmlElement configXml)
        {
            Action<CEvents> handler = MakeInstantHandler(eventType, configXml);
            // A null handler from the subclass means there is nothing to hook. The event is then
            // not recorded, so it is not part of a later unhook.
            if (handler != null)
            {
                string tag = MakeTag(eventType);
                eventType.AddHandler(handler, tag);
                instantEventHandlers.Add(eventType);
            }
        }

        private void AddStartSpan(SpanEvent eventType, XmlElement configXml)
        {
            Action<CEvents> handler = MakeStartHandler(eventType, configXml);
            if (handler != null)
            {
                var tag = MakeTag(eventType);
                // Start and End are separate hook points on a span event, and each is tracked in
                // its own list.
                eventType.Start.AddHandler(handler, tag);
                startEventHandlers.Add(eventType);
            }
        }

        private void AddEndSpan(SpanEvent eventType, XmlElement configXml)
        {
            Action<CEvents> handler = MakeEndHandler(eventType, configXml);
            if (handler != null)
            {
                var tag = MakeTag(eventType);
                eventType.End.AddHandler(handler, tag);
                endEventHandlers.Add(eventType);
            }
        }

        /// <summary>
        /// This runs a fresh query on every read. The caller owns the returned collection, and
        /// LoadHandlers disposes it through using.
        /// </summary>
        private SEventTypeCollection EventTypesWithConfig
        {
            get
            {
                var query = new SEventTypeQuery();
                query.Where(query.Attributes.IsNotNull());

                var collection = new SEventTypeCollection();
                collection.Load(query);
                return collection;
            }
        }

        public void Initialise(bool referenceDataAvailable)
        {
            if (referenceDataAvailable)
            {
                // Without reference data no handlers are added, and any that are already hooked
                // stay in place.
                LoadHandlers();
            }
        }

        public void Reload(bool referenceDataAvailable)
        {
            // Unhooking first removes the handlers from the previous load, so they are not doubled
            // on the events. With referenceDataAvailable false the result is no handlers at all.
            UnhookHandlers();
            Initialise(referenceDataAvailable);
        }
        
        private string MakeTag(InstantEvent eventType)
        {
            // For example, a derived class named EventDrivenCommsProfileHandler and an event named
            // E give the tag EventDrivenCommsProfileHandler/E. Because the runtime type is used,
            // different subclasses get distinct tags for the same event.
            return string.Format("{0}/{1}", GetType().Name, eventType.Name);
        }

        private string MakeTag(SpanEvent eventType)
        {
            return string.Format("{0}/{1}", GetType().Name, eventType.Name);
        }
        
        private void UnhookHandlers()
        {
            foreach (var eventHandler in instantEventHandlers)
            {
                // The tag is rebuilt from the same class and event name used at registration, so
                // it matches the one given to AddHandler.
                eventHandler.RemoveHandler(MakeTag(eventHandler));
            }
            instantEventHandlers.Clear();

            foreach (var eventHandler in startEventHandlers)
            {
                eventHandler.Start.RemoveHandler(MakeTag(eventHandler));
            }
            startEventHandlers.Clear();

            foreach (var eventHandler in endEventHandlers)
            {
                eventHandler.End.RemoveHandler(MakeTag(eventHandler));
            }
            endEventHandlers.Clear();
        }

    }
}
