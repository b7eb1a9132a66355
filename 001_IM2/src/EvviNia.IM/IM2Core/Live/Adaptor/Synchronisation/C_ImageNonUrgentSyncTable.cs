/*
 * Registers C_ImageNonUrgent in the given sync group through the IM2SyncQueueTable base, setting
 * PageSize to 1 and turning ResetOnFilterChange off.
 */
using Microsoft.Synchronization.Data;
using Microsoft.Synchronization.Data.SqlServerCe;

namespace Evvinia.Synchronization.Client
{
	class C_ImageNonUrgentSyncTable : Evvinia.CEApp.Synchronisation.IM2SyncQueueTable
	{
		public C_ImageNonUrgentSyncTable(SyncGroup group): base(group,"C_ImageNonUrgent")
        {
            this.PageSize = 1;
            ResetOnFilterChange = false;
        }
	}
}
