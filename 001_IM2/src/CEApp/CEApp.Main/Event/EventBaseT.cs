/*
 * Adds a separate name registry for each event subclass on top of EventBase: each constructor
 * registers the new instance under its name, and ForName and Events read the registry back.
 */
using System.Collections.Generic;
using Evvinia.Utils;
namespace Evvinia.CEApp
{
    public abstract class EventBase<TEventType> : EventBase where TEventType : EventBase<TEventType>
    {
        protected EventBase(string name, bool recorded, bool tagGPS, string pointType) :
            base(name, recorded, tagGPS, pointType)
        {
            // The static dictionary is separate for each closed TEventType, so names only collide
            // within one event type; a later instance with the same name replaces the earlier
            // entry.
            EventsByName[name] = (TEventType)this; 
        }

        /// <summary>
        /// Gets the event of specified type with the given name.
        /// </summary>
        public static TEventType ForName(string name)
        {
            TEventType retVal = default(TEventType);
            // A null name skips the lookup and returns null, as an unknown name also does.
            if (name != null)
            {
                EventsByName.TryGetValue(name, out retVal);
            }
            return retVal;
        }
        
        public static IEnumerable<TEventType> Events
        {
            // Returns the live dictionary view, so events constructed later also appear in it.
            get { return EventsByName.Values; }
        }

        private static readonly Dictionary<string, TEventType> EventsByName = new Dictionary<string, TEventType>();
    }
}
