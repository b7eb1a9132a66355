/*
 * Registers the C_ImageGroup table in the given sync group through IM2SyncQueueTable, setting
 * ResetOnFilterChange to false.
 */
using Microsoft.Synchronization.Data;
using Microsoft.Synchronization.Data.SqlServerCe;

namespace Evvinia.Synchronization.Client
{
	class C_ImageGroupSyncTable : Evvinia.CEApp.Synchronisation.IM2SyncQueueTable
	{
		public C_ImageGroupSyncTable(SyncGroup group): base(group,"C_ImageGroup")
        {
            ResetOnFilterChange = false;
        }
	}

}
