/*
 * Turns the commsProfile configuration of event types into handlers that set
 * CommsProfile.CurrentProfile. Instant, span start and span end all share one builder, which reads
 * the profile name from the configuration element. The base class registers the returned handler
 * on the event.
 */
using System;
using System.Xml;
using BraneRio;
using Action = System.Action;

namespace Evvinia.CEApp.EventHandlers
{
    public class EventDrivenCommsProfileHandler : EventHandlerBase
    {
        protected override SEventType.Attribute EventTypeAttribute
        {
            // This selects which attribute block of each event type's XML the base class reads for
            // this handler.
            get { return SEventType.Attribute.commsProfile; }
        }

        protected override Action<CEvents> MakeInstantHandler(InstantEvent eventType, XmlElement configXml)
        {
            return MakeHandler(configXml);
        }

        protected override Action<CEvents> MakeStartHandler(SpanEvent eventType, XmlElement configXml)
        {
            return MakeHandler(configXml);
        }

        protected override Action<CEvents> MakeEndHandler(SpanEvent eventType, XmlElement configXml)
        {
            return MakeHandler(configXml);
        }

        private static Action<CEvents> MakeHandler(XmlElement configXml)
        {
            string profile = configXml.GetAttribute("name");
            // A missing or empty name attribute gives null, which the base class treats as no
            // handler, so nothing is registered for that element.
            if (string.IsNullOrEmpty(profile)) return null;
            return e =>
                       {
                           // The name is captured when the handler is built and the event argument
                           // is ignored, so every firing sets the same profile.
                           CommsProfile.CurrentProfile = profile;
                       };
        }
    }
}
