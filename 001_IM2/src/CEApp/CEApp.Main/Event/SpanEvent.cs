/*
 * Models a span as a pair of EventBase objects, a start with point type "S" and an end with point
 * type "E", which share the span's name and are both recorded and GPS-tagged. SpanEvent adds a
 * static registry by name and a break flag, and BreakTypes filters that registry.
 */
using System.Collections.Generic;
using System.Linq;

using Evvinia;

namespace Evvinia.CEApp
{
    public class SpanEventBase
    {
		public SpanEventBase(string name)
        {
            // Start and end are plain EventBase instances, so they are placed in no EventBase<T>
            // registry; their shared name is what lets EventRecording match an End to its Start.
            this.Start = new EventBase(name, true, true, "S");
            this.End = new EventBase(name, true, true, "E");
            this.Name = name;
        }

        public string Name
        {
            get;
            private set;
        }

        public EventBase Start
        {
            get;
            private set;
        }

        public EventBase End
        {
            get;
            private set;
        }

        public override string ToString()
        {
            return this.Name;
        }
    }

	public class SpanEvent : SpanEventBase
	{
        public SpanEvent(string name)
            : this(name, false)
        { }

        public SpanEvent(string name, bool isBreak)
            : base(name)
        {
            // A second SpanEvent with the same name replaces the earlier one in the registry.
            TypesByName[name] = this;
            this.IsBreak = isBreak;
        }
        
        public static IEnumerable<SpanEvent> Types
        {
            get { return TypesByName.Values; }
        }
         
        public static SpanEvent ForName(string name)
        {
            SpanEvent retVal = null;
            TypesByName.TryGetValue(name, out retVal);
            return retVal;
        }

        
        private static readonly Dictionary<string, SpanEvent> TypesByName = new Dictionary<string,SpanEvent>();

        public static IEnumerable<SpanEvent> BreakTypes
        {
            get 
            {
                // Evaluated lazily on each enumeration, so it includes spans registered after the
                // property was read.
                return from e in Types
                       where e.IsBreak
                       select e;
            }
        }

        public bool IsBreak
        {
            get;
            private set;
        }
	}
}
