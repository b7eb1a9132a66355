/*
 * Defines instant events with point type "I"; the constructor with a flag sets both recording and
 * GPS tagging from it.
 */
using Evvinia;

namespace Evvinia.CEApp
{
    public class InstantEvent : EventBase<InstantEvent>
    {
        public InstantEvent(string name)
            : base(name, true, true, "I")
        { }

        public InstantEvent(string name, bool recorded)
            : base(name, recorded, recorded, "I")
        { }

    }
}
