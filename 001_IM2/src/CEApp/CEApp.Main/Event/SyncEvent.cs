/*
 * Defines sync events that are neither stored nor GPS-tagged, with point type "I".
 */
namespace Evvinia.CEApp
{
    public class SyncEvent : EventBase<SyncEvent>
    {
        public SyncEvent(string name)
            : base(name, false, false, "I")
        { }
    }
}
