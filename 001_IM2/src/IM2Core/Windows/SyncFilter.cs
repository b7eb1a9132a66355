/*
 * A string-to-string filter map with a ForceFilter flag that is set only at construction and
 * defaults to false.
 */
using System.Collections.Generic;

namespace Evvinia.Synchronization.Client
{
    public class SyncFilter : Dictionary<string, string>
    {
        public SyncFilter()
        {
            ForceFilter = false;
        }

        public SyncFilter(bool forceFilter)
        {
            ForceFilter = forceFilter;
        }

        public bool ForceFilter { get; private set; }
    }
}
