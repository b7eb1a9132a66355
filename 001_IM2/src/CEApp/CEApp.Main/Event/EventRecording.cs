/*
 * Records instant, span and sync events: each becomes a C_Events record, is optionally saved with
 * a GPS tag, and is passed to the event's callbacks. Span starts and ends are paired through
 * L_EventContext rows keyed by event name plus a context string from IEventContext. A static
 * in-memory cache holds the same keys with start and end IDs and times, so GetSpanState answers
 * without a query. An End is linked only when a prior Start left a row; otherwise it is saved as
 * an unrelated event. Urgent instants go straight to the data service and fall back to local
 * recording when it fails.
 */
using System;
using System.Collections.Generic;
using System.Text;

using ICSharpCode.SharpZipLib.Checksum;

using log4net;

using Microsoft.Synchronization.Data;

using BraneRio;

using EntitySpaces.DynamicQuery;

using Evvinia.CEApp.Processes;
using Evvinia.CEApp.Processes.Events;
using Evvinia.Utils;
using Evvinia.GlobalPositioning;
using Evvinia.Synchronization.Client;
using SyncSchema = Evvinia.Synchronization.Client.SyncSchema;

namespace Evvinia.CEApp
{
    public class EventRecording
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(EventRecording));
        private static SimpleCache<EventCache> eventCache;

        static EventRecording()
        {
            // Hands the cache PopulateEventCache, the method that loads every L_EventContext row
            // into it.
            eventCache = new SimpleCache<EventCache>(PopulateEventCache);
        }

        /// <summary>
        /// Queries the schema on every read. Start, End, the Instant overloads and
        /// PopulateEventCache check it first and record nothing when either table is missing.
        /// </summary>
        public static bool Available
        {
            get
            {
                bool sqlCEEventContextExists = SyncSchema.TableExists("L_EventContext");
                bool sqlCEEventsExists = SyncSchema.TableExists("C_Events");

                return sqlCEEventContextExists && sqlCEEventsExists;
            }
        }

        /// <summary>
        /// Returns null when the tables are missing or Record yields no ID; otherwise the
        /// RecordedEvent carries the span's name and the start event's ID.
        /// </summary>
        public static RecordedEvent Start(DateTime utcEventTime, SpanEvent spanEvent, IEventContext eventContext, EventData data, Context context)
        {
            if (Available)
            {
                // record start event...
                Guid? id = Record(spanEvent.Start, utcEventTime, data, context, null);
                // insert the list...
                if (id.HasValue)
                {
                    // only associate the IDs with the event context when everything else is successful.
                    string eventType = spanEvent.Start.Name;
                    // The context string and the start event name key both the L_EventContext row
                    // and the cache entry. End looks both up with the end event's name, which
                    // SpanEventBase gives the same value.
                    string type = eventContext.GetEventContext(spanEvent);

                    // create a record for L_EventContext (upsert)...
                    var e = new LEventContext();
                    // An existing row for this key is reused, so starting a span again overwrites
                    // its start ID and clears its end instead of adding a second row.
                    if (!e.LoadByPrimaryKey(eventType, type))
                    {
                        e.EventType = eventType;
                        e.EventContext = type;
                    }

                    e.EventEnd = null;
                    e.EventStart = id;

                    // cache in memory...
                    string lookup = GenerateLookup(eventType, type);
                    // For example, a span named Break with context R1 is cached under "Break|R1"
                    // with the new ID and start time and no end, which GetSpanState reports as
                    // Incomplete.
                    eventCache.Add(lookup, new EventCache(id, null, utcEventTime, null));

                    e.Save();

                    return new RecordedEvent(spanEvent.Name, id.Value);
                }
            }
            return null;
        }

        public static RecordedEvent Start(SpanEvent spanEvent, IEventContext eventContext, EventData data, Context context)
        {
            return Start(Clock.UtcNow, spanEvent, eventContext, data, context);
        }

        /// <summary>
        /// When an L_EventContext row exists for the end name and context, the end event is saved
        /// with that row's start ID as RelatedStartEvent and the row and cache are updated.
        /// Otherwise the end is saved alone and neither is touched. Returns null when the tables
        /// are missing or no ID results.
        /// </summary>
        public static RecordedEvent End(DateTime utcEventTime, SpanEvent spanEvent, IEventContext eventContext, EventData data, Context context)
        {
            Guid? id = null;

            if (Available)
            {
                string eventName = spanEvent.End.Name;
                string type = eventContext.GetEventContext(spanEvent);

                var e = new LEventContext();
                if (e.LoadByPrimaryKey(eventName, type))
                {
                    // record end event, related to its start event...
                    e.EventEnd = Record(spanEvent.End, utcEventTime, data, context, e.EventStart.Value);
                    id = e.EventEnd;

                    // upsert in memory...
                     string lookup = GenerateLookup(eventName, type);

                    // delete in-memory cache as necessary
                    if (eventContext.DeleteOnEndEvent(spanEvent))
                    {
                        // The row is only marked here; the Save below removes it, so the next
                        // Start for this key begins with a new row.
                        e.MarkAsDeleted();
                        eventCache.Remove(lookup);
                    }
                    else
                    {
                        EventCache cacheItem = null;
                        // EventCache may have been cleared due to log-off (not a span event type explicitly)...
                        if (eventCache.TryGet(lookup, out cacheItem))
                        {
                            // Keeps the cached start ID and start time and adds the end ID and
                            // time, so GetSpanState now reports Complete.
                            cacheItem = new EventCache(cacheItem.EventStart, e.EventEnd, cacheItem.TimeStart, utcEventTime);
                        }
                        else
                        {
                            // The start time is unknown here, so TimeStart stays null, and
                            // GetSpanState reports Unstarted for this key even though both IDs are
                            // set.
                            cacheItem = new EventCache(e.EventStart, e.EventEnd, null, utcEventTime);
                        }

                        eventCache.Add(lookup, cacheItem);
                    }

                    e.Save();
                }
                else
                {
                    // record end event (no related event id to include)...
                    id = Record(spanEvent.End, utcEventTime, data, context, null);
                }
            }

            if (id == null)
                return null;
            return new RecordedEvent(spanEvent.Name, id.Value);
        }

        /// <summary>
        /// Non-fatal exception data collection for forensics.
        /// </summary>
        public static void RecordNonFatalException(string eventText, Exception ex)
        {
            // Every exception from building or recording the HHTError event is swallowed, so
            // reporting cannot itself throw to the caller.
            try
            {
                Instant(IM2.MAIN.Events.Instant.HHTError, new EventData(eventText, "Log", "Exception", null), ExceptionContext(ex));
            }
            catch
            {
            }
        }

        /// <summary>
        /// Builds the Context attached to exception events: type, message, stack trace, a CRC-32
        /// fingerprint of that trace, and the app and package versions. A null exception gives a
        /// context with none of these entries, which is still handed to usage metrics.
        /// </summary>
        public static Context ExceptionContext(Exception ex)
        {
            Context retVal = new Context(true);
            if (ex != null)
            {
                retVal.Add("exceptionType", ex.GetType().Name);
                // When a required storage card is invalid, the stored message is replaced with a
                // fixed text and the exception's own message is kept under originalMessage.
                if (Program.StorageCardRequired && Program.StorageCardInvalid)
                {
                    retVal.Add("exceptionMessage", "Missing storage card detected");
                    retVal.Add("originalMessage", ex.Message);
                }
                else
                {
                    retVal.Add("exceptionMessage", ex.Message);
                }

                string fullStackTrace;

                // Only the original stack trace is logged for OutOfMemoryException.
                if (ex is OutOfMemoryException)
                {
                    fullStackTrace = ex.StackTrace;
                }
                else
                {
                    fullStackTrace = ex.AllStackTraces();
                }

                // Finger print will help identify the same issue.
                Crc32 crc = new Crc32();
                // Hashes the UTF-16 bytes of the chosen trace; equal traces give equal
                // fingerprints, written as eight uppercase hex digits such as 0A1B2C3D.
                crc.Update(System.Text.Encoding.Unicode.GetBytes(fullStackTrace));
                retVal.Add("stackFingerprint", crc.Value.ToString("X8"));

                // stackTrace
                retVal.Add("stackTrace", fullStackTrace);

                // IM2 version 
                retVal.Add("AppVersion", AppGlobals.IM2Version.ToString());
                // Package version.
                retVal.Add("PackageVersion", AppGlobals.SystemImageVersion);

            }

            // Add these exceptions to Usage metrics
            AppWide.UsageMetricsHandler.AddContext(retVal);

            return retVal;
        }

        public static RecordedEvent End(SpanEvent spanEvent, IEventContext eventContext, EventData data, Context context)
        {
            return End(Clock.UtcNow, spanEvent, eventContext, data, context);
        }

        /// <summary>
        /// Never returns null: a key with no cache entry gives an EventCache whose four values are
        /// all null. The key uses the start event's name, as Start does.
        /// </summary>
        public static EventCache GetEventsFromContext(SpanEvent spanEvent, IEventContext eventContext)
        {
            string type = spanEvent.Start.Name;
            string context = eventContext.GetEventContext(spanEvent);
            string lookup = GenerateLookup(type, context);

            EventCache cachedValue = null;
            if (!eventCache.TryGet(lookup, out cachedValue))
            {
                // empty cache entry...
                cachedValue = new EventCache(null, null, null, null);
            }
            return cachedValue;
        }

        /// <summary>
        /// Decides from the cached times only: a start time with an end time is Complete, a start
        /// time alone is Incomplete, and no start time is Unstarted whatever the end.
        /// </summary>
        public static SpanState GetSpanState(SpanEvent spanEvent, IEventContext eventContext)
        {
            EventCache cachedValue = GetEventsFromContext(spanEvent, eventContext);

            var start = cachedValue.TimeStart;
            var end = cachedValue.TimeEnd;

            if (start != null)
            {
                if (end != null)
                    return SpanState.Complete;
                else
                    return SpanState.Incomplete;
            }
            return SpanState.Unstarted;
        }

        /// <summary>
        /// Reads C_Events directly without checking Available. Returns the single row for this
        /// event type's name with the latest RecordedAt, or null if none loads.
        /// </summary>
        public static CEvents GetLatestEvent(EventBase eventType)
        {
            var cevent = new CEventsQuery("e");
            cevent.Where(cevent.EventType == eventType.Name)
                .OrderBy(cevent.RecordedAt, esOrderByDirection.Descending);
            cevent.es.Top = 1;

            CEvents retVal = new CEvents();

            if (!retVal.Load(cevent))
                return null;

            return retVal;
        }
        
        /// <summary>
        /// Uses Clock.UtcNow as the event time and a new GUID; the overloads below take the time or
        /// the ID from the caller instead.
        /// </summary>
        public static RecordedEvent Instant(InstantEvent instantEvent, EventData data, Context context)
        {
            Guid? id = null;
            if (Available)
                id = Record(Guid.NewGuid(), instantEvent, Clock.UtcNow, data, context, null);
            
            if (id == null)
                return null;
            return new RecordedEvent(instantEvent.Name, id.Value);
        }
        
        public static RecordedEvent Instant(DateTime utcNow, InstantEvent instantEvent, EventData data, Context context)
        {
            Guid? id = null;
            if (Available)
                id = Record(instantEvent, utcNow, data, context, null);

            if (id == null)
                return null;
            return new RecordedEvent(instantEvent.Name, id.Value);
        }

        /// <summary>
        /// Lets the caller fix the event ID in advance, and returns it as a Guid? rather than a
        /// RecordedEvent; the result is null when the tables are missing.
        /// </summary>
        public static Guid? Instant(Guid eventID, InstantEvent instantEvent, EventData data, Context context)
        {
            if (Available)
                return Record(eventID, instantEvent, Clock.UtcNow, data, context, null);
            return null;
        }

        /// <summary>
        /// Builds a C_Events record only to pass to the event's callbacks. Nothing is saved,
        /// Available is not checked, and the record has no EventTime, context IDs or GPS.
        /// </summary>
        public static void Sync(SyncEvent syncEvent, EventData data)
        {
            var e = new CEvents
            {
                RecordedAt = Clock.UtcNow,
                SerialNo = Evvinia.CEApp.HHT.Hardware.Instance.Device.ESN,
                EventType = syncEvent.ToString(),
                EventPointType = syncEvent.PointType,
                EventText = data.EventText,
                Additional1 = data.Additional1,
                Additional2 = data.Additional2
            };

            syncEvent.RunCallbacks(e);
        }
        
        /// <summary>
        /// Works like the overload above, except that EventText carries the sync group's name and
        /// the two Additional fields carry the table and row counts as decimal strings, for example
        /// "3" and "120".
        /// </summary>
        public static void Sync(SyncEvent syncEvent, SyncGroupMetadata groupData, int tablesAffected, int rowsAffected)
        {
            var e = new CEvents
            {
                RecordedAt = Clock.UtcNow,
                SerialNo = Evvinia.CEApp.HHT.Hardware.Instance.Device.ESN,
                EventType = syncEvent.ToString(),
                EventPointType = syncEvent.PointType,
                EventText = groupData.GroupName,
                Additional1 = tablesAffected.ToString(),
                Additional2 = rowsAffected.ToString()
            };

            syncEvent.RunCallbacks(e);
        }

        static Guid? Record(EventBase eventBase, DateTime utcEventTime, EventData data, Context context, Guid? relatedEvent)
        {
            return Record(Guid.NewGuid(), eventBase, utcEventTime, data, context, relatedEvent);
        }

        /// <summary>
        /// Builds the record, then tags GPS, assigns eventId, serialises the context to XML and
        /// saves, but only when the event type is recorded; the callbacks run in both cases. The
        /// return value is cevent.Id, which is set to eventId only on the recorded path.
        /// </summary>
        static Guid? Record(Guid eventId, EventBase eventBase, DateTime utcEventTime, EventData data, Context context, Guid? relatedEvent)
        {
            CEvents cevent = MakeCEvent(eventBase, utcEventTime, data, context, relatedEvent);

            if (eventBase.Recorded)
            {
                cevent.EventGPS = RecordGPS(eventBase);

                cevent.Id = eventId;
                cevent.Context = context.ToXmlString();
                cevent.Attributes = null;
                cevent.Save();
            }

            // Runs after Save, so for a recorded event every callback is queued with a record that
            // has already been stored.
            eventBase.RunCallbacks(cevent);

            return cevent.Id;
        }

        /// <summary>
        /// RecordedAt is the time the record is built, from Clock.UtcNow, while EventTime is the
        /// time the caller supplies. The six ID fields are read from context by key and the text
        /// fields from data.
        /// </summary>
        static CEvents MakeCEvent(EventBase eventBase, DateTime utcEventTime, EventData data, Context context, Guid? relatedEvent)
        {
            return new CEvents
            {
                RecordedAt = Clock.UtcNow,
                SerialNo = Evvinia.CEApp.HHT.Hardware.Instance.Device.ESN,
                EventType = eventBase.ToString(),
                EventTime = utcEventTime,
                EventPointType = eventBase.PointType,

                RelatedStartEvent = relatedEvent,
                PrimaryUserID = context["UserID"],
                OperatingSiteID = context["OperatingSiteID"],
                InternalJobSetID = context["InternalJobSetID"],
                InternalJobID = context["InternalJobID"],
                InternalTaskID = context["InternalTaskID"],
                InternalItemID = context["InternalItemID"],

                EventText = data.EventText,
                Additional1 = data.Additional1,
                Additional2 = data.Additional2,

                QuestionnaireID = data.QuestionnaireId
            };
        }


        /// <summary>
        /// Returns null for events that are not GPS-tagged. A failure from AppGlobals.RecordGPS is
        /// rethrown, which aborts Record before Save, except for ApplicationStop, where it is
        /// swallowed and null is returned.
        /// </summary>
        static Guid? RecordGPS(EventBase eventBase)
        {
            if (eventBase.TagGPS)
            {
                try
                {
                    return AppGlobals.RecordGPS();
                }
                catch
                {
                    // If the GPS record fails on application stop don't
                    // worry as in-queue clearing may have removed
                    // the row, so retrying will cause an exception.
                    if (eventBase == IM2.MAIN.Events.Instant.ApplicationStop)
                    { /* ignore exception*/ }
                    else
                        throw;
                }
            }
            return null;
        }

        private static string GenerateLookup(string eventType, string eventContext)
        {
            // Joins the two parts with a vertical bar: ("Break", "R1") gives "Break|R1".
            // string.Format renders a null part as empty, so ("Break", null) gives "Break|".
            return string.Format("{0}|{1}", eventType, eventContext);
        }

        /// <summary>
        /// Fills the cache from every L_EventContext row, taking each span's start and end times
        /// from the C_Events rows its EventStart and EventEnd point to. Returns true when the
        /// tables exist, even if no rows load, and false otherwise; the argument is not used.
        /// </summary>
        private static bool PopulateEventCache(object ignore)
        {
            if (Available)
            {
                // cache the events..
                using (var e = new LEventContextCollection())
                {
                    var l = new LEventContextQuery("lec");
                    var cs = new CEventsQuery("sq");
                    var ce = new CEventsQuery("eq");
                    // Left joins keep open spans, whose EventEnd is null, and rows whose C_Events
                    // record is absent; the missing time then loads as null.
                    l.LeftJoin(cs).On(l.EventStart == cs.Id);
                    l.LeftJoin(ce).On(l.EventEnd == ce.Id);
                    // The two event times are aliased so that GetValue can read them back by name
                    // below.
                    l.Select(l.EventType, l.EventContext, l.EventStart, l.EventEnd,
                        cs.EventTime.As("EventTimeStart"), ce.EventTime.As("EventTimeEnd"));

                    if (e.Load(l))
                    {
                        foreach (var c in e)
                        {
                            string lookup = GenerateLookup(c.EventType, c.EventContext);
                            DateTime? eventTimeStart = c.GetValue<DateTime?>("EventTimeStart");
                            DateTime? eventTimeEnd = c.GetValue<DateTime?>("EventTimeEnd");
                            eventCache.Add(lookup, new EventCache(c.EventStart, c.EventEnd, eventTimeStart, eventTimeEnd));
                        }
                    }
                }

                return true;
            }
            return false;
        }

        public static void UrgentInstant(InstantEvent instant, EventData data, Context context)
        {
            UrgentEvent(instant, data ?? EventData.Empty, context, null);
        }

        /// <summary>
        /// Sends the event straight to the data service instead of saving it first. Callbacks run
        /// once the service call returns. When the call throws DataServiceException, the event is
        /// recorded locally, which also runs the callbacks, and a Notifications sync is requested.
        /// Other exception types propagate, and with the tables missing a failed send is only
        /// logged.
        /// </summary>
        private static void UrgentEvent(EventBase eventValue, EventData data, Context context, Guid? relatedStartEvent)
        {
            // Uses DateTime.UtcNow rather than Clock.UtcNow; this one value is the event time for
            // the service call, the callbacks and any local fallback.
            DateTime utcNow = DateTime.UtcNow;
            var position = Program.GPSManager.LastKnown;
            // GPS is attached only for GPS-tagged events whose last known position exists and
            // passes the Key, Precision and Fix validity checks; otherwise gpsData is null.
            bool hasGPS = eventValue.TagGPS
                            && position != null
                            && position.Valid(GPSValidity.Key)
                            && position.Valid(GPSValidity.Precision)
                            && position.Valid(GPSValidity.Fix);

            var eData = new Communications.EventData
            {
                SerialNo = Evvinia.CEApp.HHT.Hardware.Instance.Device.ESN,
                EventType = eventValue.Name,
                EventPointType = eventValue.PointType,

                RelatedStartEvent = relatedStartEvent,
                PrimaryUserID = context["UserID"],
                OperatingSiteID = context["OperatingSiteID"],
                InternalJobSetID = context["InternalJobSetID"],
                InternalJobID = context["InternalJobID"],
                InternalTaskID = context["InternalTaskID"],
                InternalItemID = context["InternalItemID"],

                EventText = data.EventText,
                EventTime = utcNow,
                Additional1 = data.Additional1,
                Additional2 = data.Additional2,
                Context = context.ToXmlString()
            };
            Communications.GpsData gpsData = !hasGPS ? null : new Communications.GpsData
            {
                DeviceTime = position.DeviceTime,
                FixType = position.FixType,
                FixQuality = position.FixQuality,
                Location = new Communications.GPSKey
                {
                    GPSDateTime = position.Location.GPSDateTime,
                    SignedLatitude = position.Location.SignedLatitude,
                    SignedLongitude = position.Location.SignedLongitude
                },
                Additional = new Communications.GPSAdditional
                {
                    Heading = position.Additional.Heading,
                    AboveSeaLevel = position.Additional.AboveSeaLevel,
                    Velocity = position.Additional.Velocity
                },
                Precision = new Communications.GPSPrecision
                {
                    Positional = position.Precision.Positional,
                    Horizontal = position.Precision.Horizontal,
                    Vertical = position.Precision.Vertical
                },
                VehicleID = null // Let the service set it or ignore if vehicle id not configured.
            };

            try
            {
                // Throws if service call fails.
                Program.DataService.AddEvent(eData, gpsData, 5000);
                // Reached only when AddEvent returned without throwing; the callbacks get a
                // locally built record that is not saved.
                eventValue.RunCallbacks(MakeCEvent(eventValue, utcNow, data, context, relatedStartEvent));
            }
            catch (Communications.DataServiceException ex)
            {
                Log.WarnFormat("Failed to record urgent event {0}: {1}", eventValue, ex);

                // Urgent event might not be synced...record locally and kick sync
                if (Available)
                {
                    // Record takes a fresh GPS reading through RecordGPS rather than using the
                    // position captured above, and runs the callbacks itself.
                    Record(eventValue, utcNow, data, context, relatedStartEvent);
                    IM2SyncManager.ActivateProfile(SyncProfiles.Notifications, Synchronisation.SyncPriorityClass.Normal, true);
                }
            }
        }

        /// <summary>
        /// An immutable snapshot for one span key: the start and end IDs and times, any of which
        /// may be null. Changes are made by building a new instance and storing it under the same
        /// key.
        /// </summary>
        public class EventCache
        {
            public EventCache(Guid? eventStart, Guid? eventEnd, DateTime? timeStart, DateTime? timeEnd)
            {
                EventStart = eventStart;
                EventEnd = eventEnd;
                TimeStart = timeStart;
                TimeEnd = timeEnd;
            }

            public Guid? EventStart
            {
                get;
                private set;
            }

            public Guid? EventEnd
            {
                get;
                private set;
            }

            public DateTime? TimeStart
            {
                get;
                private set;
            }

            public DateTime? TimeEnd
            {
                get;
                private set;
            }
        }

    }
}
