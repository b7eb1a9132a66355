/*
 * Starts sync profiles when application events fire, using XML stored in the Attributes of
 * event-type reference rows. ReadSEventType matches each row's name to an instant or span event
 * and parses its XML into three maps: instant, span start and span end. HookHandlers attaches one
 * handler per map entry under that entry's GUID key, which UnhookHandlers later uses to detach it.
 * When an event fires, each configured profile is activated, either after a delay in seconds or at
 * once with its priority. Initialise must run first because it creates the maps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

using Evvinia.Synchronization.Client;

namespace Evvinia.CEApp.Synchronisation
{
    public static class EventTriggeredSync
    {
        private static readonly log4net.ILog Log = log4net.LogManager.GetLogger(typeof(EventTriggeredSync));

        /// <summary>
        /// Each event maps to the profiles parsed for it plus the key of the handler attached on
        /// its behalf.
        /// </summary>
        private static Dictionary<InstantEvent, SyncConfigurationList<InstantConfiguration>> instantConfig;
        private static Dictionary<SpanEvent, SyncConfigurationList<StartConfiguration>> startConfig;
        private static Dictionary<SpanEvent, SyncConfigurationList<EndConfiguration>> endConfig;

        /// <summary>
        /// Rebuilds all three maps from reference rows whose Attributes are not null. The maps are
        /// cleared first so events dropped from the reference data disappear. A name matching an
        /// instant event is taken as instant even if it also matches a span event, and names
        /// matching neither are ignored.
        /// </summary>
        public static void ReadSEventType()
        {
            instantConfig.Clear();
            startConfig.Clear();
            endConfig.Clear();

            var query = new BraneRio.SEventTypeQuery();
            query.Where(query.Attributes.IsNotNull());

            using (var eventTypes = new BraneRio.SEventTypeCollection())
            {
                eventTypes.Load(query);

                foreach (BraneRio.SEventType eventType in eventTypes)
                {
                    var instantEvent = EventBase<InstantEvent>.ForName(eventType.EventType);
                    var spanEvent = SpanEvent.ForName(eventType.EventType);

                    if (instantEvent != null)
                    {
                        AddInstant(instantEvent, eventType.Attributes);
                    }
                    else if (spanEvent != null)
                    {
                        AddSpan(spanEvent, eventType.Attributes);
                    }
                }
            }
        }

        /// <summary>
        /// Creates empty maps even without reference data, so Reload and the handler methods always
        /// find them. Nothing is read or hooked when referenceDataAvailable is false.
        /// </summary>
        public static void Initialise(bool referenceDataAvailable)
        {
            instantConfig = new Dictionary<InstantEvent, SyncConfigurationList<InstantConfiguration>>();
            startConfig = new Dictionary<SpanEvent, SyncConfigurationList<StartConfiguration>>();
            endConfig = new Dictionary<SpanEvent, SyncConfigurationList<EndConfiguration>>();

            if (referenceDataAvailable)
            {
                ReadSEventType();
                HookHandlers();
            }
        }

        /// <summary>
        /// Unhooking must come before ReadSEventType, because reading clears the maps and with them
        /// the handler keys needed to detach the old handlers.
        /// </summary>
        public static void Reload(bool referenceDataAvailable)
        {
            UnhookHandlers();
            ReadSEventType();
            HookHandlers();
        }

        private static void HookHandlers()
        {
            foreach (var item in instantConfig)
            {
                // Copied into a local so each lambda captures its own event.
                var eventType = item.Key;
                // The handler is registered under the list's GUID key so UnhookHandlers can remove
                // exactly this handler later.
                item.Key.AddHandler(ev => OnInstantEvent(eventType), item.Value.HandlerKey);
            }

            foreach (var item in startConfig)
            {
                var eventType = item.Key;
                item.Key.Start.AddHandler(ev => OnStartEvent(eventType), item.Value.HandlerKey);
            }

            foreach (var item in endConfig)
            {
                var eventType = item.Key;
                item.Key.End.AddHandler(ev => OnEndEvent(eventType), item.Value.HandlerKey);
            }
        }

        private static void UnhookHandlers()
        {
            foreach (var item in instantConfig)
            {
                item.Key.RemoveHandler(item.Value.HandlerKey);
            }

            foreach (var item in startConfig)
            {
                item.Key.Start.RemoveHandler(item.Value.HandlerKey);
            }

            foreach (var item in endConfig)
            {
                item.Key.End.RemoveHandler(item.Value.HandlerKey);
            }
        }

        /// <summary>
        /// Does nothing for an event with no map entry. A log line is written only when the entry
        /// has profiles, but activation runs either way.
        /// </summary>
        private static void OnInstantEvent(InstantEvent eventType)
        {
            if (instantConfig.ContainsKey(eventType))
            {
                if (instantConfig[eventType].Profiles.Count > 0)
                {
                    Log.InfoFormat("Instant event sync: {0} for {1}", string.Join(", ", instantConfig[eventType].Profiles.Select(item => item.Profile.Name).ToArray()), eventType.Name);
                }

                AddEventDrivenSync(instantConfig[eventType]);
            }
        }

        private static void OnStartEvent(SpanEvent eventType)
        {
            if (startConfig.ContainsKey(eventType))
            {
                if (startConfig[eventType].Profiles.Count > 0)
                {
                    Log.InfoFormat("Start event sync: {0} for {1}", string.Join(", ", startConfig[eventType].Profiles.Select(item => item.Profile.Name).ToArray()), eventType.Name);
                }

                AddEventDrivenSync(startConfig[eventType]);
            }
        }

        private static void OnEndEvent(SpanEvent eventType)
        {
            if (endConfig.ContainsKey(eventType))
            {
                if (endConfig[eventType].Profiles.Count > 0)
                {
                    Log.InfoFormat("End event sync: {0} for {1}", string.Join(", ", endConfig[eventType].Profiles.Select(item => item.Profile.Name).ToArray()), eventType.Name);
                }

                AddEventDrivenSync(endConfig[eventType]);
            }
        }

        /// <summary>
        /// A profile with secondsdelay is activated after that many seconds and its priority is not
        /// passed on. Otherwise it is activated at Normal class with its RelativePriority. For
        /// example, secondsdelay="30" gives a 30-second delayed activation.
        /// </summary>
        private static void AddEventDrivenSync<T>(SyncConfigurationList<T> syncConfigList) where T : SyncConfiguration, new()
        {
            foreach (T config in syncConfigList.Profiles)
            {
                Log.DebugFormat("Requesting sync profile {0} for {1}", config.Profile.Name, typeof(T).Name);

                if (config.SecondsDelay.HasValue)
                {
                    IM2SyncManager.ActivateProfileWithDelay(config.Profile, new TimeSpan(0, 0, config.SecondsDelay.Value));
                }
                else
                {
                    IM2SyncManager.ActivateProfile(config.Profile, SyncPriorityClass.Normal, config.RelativePriority);
                }
            }
        }

        /// <summary>
        /// A duplicate event makes Dictionary.Add throw, and malformed XML makes the list
        /// constructor throw. Both are logged at debug level and the row is skipped, so the first
        /// row for an event wins.
        /// </summary>
        private static void AddInstant(InstantEvent ievent, string syncAttributes)
        {
            try
            {
                instantConfig.Add(ievent, new SyncConfigurationList<InstantConfiguration>(syncAttributes));
            }
            catch (Exception ex)
            {
                Log.Debug("Error in Add Instant", ex);
            }
        }

        /// <summary>
        /// A span gets both a start entry and an end entry, parsed from the same XML. Malformed XML
        /// or a repeated event throws while the start entry is being built or added, so in that
        /// case neither entry is added.
        /// </summary>
        private static void AddSpan(SpanEvent sevent, string syncAttributes)
        {
            try
            {
                startConfig.Add(sevent, new SyncConfigurationList<StartConfiguration>(syncAttributes));
                endConfig.Add(sevent, new SyncConfigurationList<EndConfiguration>(syncAttributes));
            }
            catch (Exception ex)
            {
                Log.Debug("Error in Add Span", ex);
            }
        }

        /// <summary>
        /// One sync XML element turned into a profile, a relative priority and an optional delay in
        /// seconds.
        /// </summary>
        private abstract class SyncConfiguration
        {
            public abstract string XPath { get; }

            public SyncProfiles Profile { get; private set; }
            public int RelativePriority { get; private set; }
            public int? SecondsDelay { get; private set; }

            public virtual void ReadXML(XmlNode node)
            {
                // When there is no "priority" attribute, the value of "delay" is read as the
                // priority; only "secondsdelay" produces a time delay.
                string priorityName = "priority";
                if (node.Attributes[priorityName] == null)
                {
                    priorityName = "delay";
                }

                XmlAttribute priority = node.Attributes[priorityName];
                // Negative values are clamped to 0 and an absent value gives 30. For example,
                // priority="-4" becomes 0. A non-numeric value throws, and the list constructor
                // then skips that element.
                RelativePriority = priority != null ? Math.Max(0, Convert.ToInt32(priority.Value)) : 30;

                if (node.Attributes["secondsdelay"] != null)
                {
                    SecondsDelay = Convert.ToInt32(node.Attributes["secondsdelay"].Value);
                }

                // The XPath guarantees that an id attribute is present, so this read does not hit
                // a null attribute.
                Profile = SyncProfiles.Lookup(node.Attributes["id"].Value);
            }
        }

        private class InstantConfiguration : SyncConfiguration
        {
            public override string XPath
            {
                // Selects instant elements under any sync element that have an id and at least one
                // of delay, priority or secondsdelay.
                get { return "//sync/instant[@id and (@delay or @priority or @secondsdelay)]"; }
            }
        }

        private class StartConfiguration : SyncConfiguration
        {
            public override string XPath
            {
                get { return "//sync/start[@id and (@delay or @priority or @secondsdelay)]"; }
            }
        }

        private class EndConfiguration : SyncConfiguration
        {
            public override string XPath
            {
                get { return "//sync/end[@id and (@delay or @priority or @secondsdelay)]"; }
            }
        }

        /// <summary>
        /// Parses one event's attribute XML into the profiles of configuration type T and gives the
        /// list a unique handler key.
        /// </summary>
        private class SyncConfigurationList<T> where T : SyncConfiguration, new()
        {
            public List<T> Profiles { get; private set; }
            public string HandlerKey { get; private set; }

            public SyncConfigurationList(string syncAttributes)
            {
                XmlDocument document = new XmlDocument();
                // Malformed XML throws here and aborts the whole list, and AddInstant or AddSpan
                // catches it.
                document.LoadXml(syncAttributes);

                Profiles = new List<T>();

                // A throwaway instance is made only to read XPath, since an instance property
                // cannot be reached through the type parameter.
                T template = new T();
                foreach (XmlNode node in document.SelectNodes(template.XPath))
                {
                    try
                    {
                        T config = new T();
                        config.ReadXML(node);
                        Profiles.Add(config);
                    }
                    catch (Exception ex)
                    {
                        // A bad element is logged and skipped while the remaining elements are
                        // still read.
                        Log.Debug("Error in SyncConfigurationList", ex);
                    }
                }

                // A fresh GUID for each list makes every handler key distinct, even across
                // reloads.
                HandlerKey = Guid.NewGuid().ToString();
            }
        }
    }
}
