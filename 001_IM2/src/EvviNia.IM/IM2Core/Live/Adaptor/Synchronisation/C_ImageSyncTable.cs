/*
 * Registers C_Image in the given sync group through IM2SyncQueueTable, with PageSize set to 1 and
 * ResetOnFilterChange set to false.
 */
using Microsoft.Synchronization.Data;
using Microsoft.Synchronization.Data.SqlServerCe;

namespace Evvinia.Synchronization.Client
{
	class C_ImageSyncTable : Evvinia.CEApp.Synchronisation.IM2SyncQueueTable
	{
		public C_ImageSyncTable(SyncGroup group): base(group,"C_Image")
        {
            this.PageSize = 1;
            ResetOnFilterChange = false;
        }
	}
}
