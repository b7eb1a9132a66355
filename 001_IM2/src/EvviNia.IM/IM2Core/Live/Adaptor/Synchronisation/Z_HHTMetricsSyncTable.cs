/*
 * Registers the Z_HHTMetrics table in a sync group through the IM2SyncQueueTable base, with
 * ResetOnFilterChange set to false.
 */
using Microsoft.Synchronization.Data;
using Microsoft.Synchronization.Data.SqlServerCe;

namespace Evvinia.Synchronization.Client
{
	class Z_HHTMetricsSyncTable : Evvinia.CEApp.Synchronisation.IM2SyncQueueTable
	{
		public Z_HHTMetricsSyncTable(SyncGroup group): base(group,"Z_HHTMetrics")
        {
            ResetOnFilterChange = false;
        }
	}
}
