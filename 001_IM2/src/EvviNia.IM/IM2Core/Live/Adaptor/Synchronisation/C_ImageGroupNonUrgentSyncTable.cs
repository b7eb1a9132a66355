/*
 * Registers the C_ImageGroupNonUrgent table in the given sync group through the IM2SyncQueueTable
 * base, with ResetOnFilterChange turned off.
 */
using Microsoft.Synchronization.Data;
using Microsoft.Synchronization.Data.SqlServerCe;

namespace Evvinia.Synchronization.Client
{
	class C_ImageGroupNonUrgentSyncTable : Evvinia.CEApp.Synchronisation.IM2SyncQueueTable
	{
		public C_ImageGroupNonUrgentSyncTable(SyncGroup group): base(group,"C_ImageGroupNonUrgent")
        {
            ResetOnFilterChange = false;
        }
	}
}
