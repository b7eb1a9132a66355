/*
 * Adds C_GPS to the given group as a queue table, with reset on filter change turned off.
 */
using Microsoft.Synchronization.Data;
using Evvinia.CEApp;
using Evvinia.Synchronization;
using Evvinia.Synchronization.Client;
using Evvinia.CEApp.Synchronisation;

namespace Evvinia.Synchronization.Client
{
    class C_GPSSyncTable : IM2SyncQueueTable
    {

        public C_GPSSyncTable(SyncGroup group)
            : base(group, "C_GPS")
        {
            this.ResetOnFilterChange = false;
        }

    }
}
