/*
 * Registers the C_MessageAcknowledgement table in a sync group through the IM2SyncQueueTable base
 * and turns ResetOnFilterChange off when it is constructed.
 */
using Microsoft.Synchronization.Data;
using Microsoft.Synchronization.Data.SqlServerCe;

namespace Evvinia.Synchronization.Client
{
	class C_MessageAcknowledgementSyncTable : Evvinia.CEApp.Synchronisation.IM2SyncQueueTable
	{
		public C_MessageAcknowledgementSyncTable(SyncGroup group): base(group,"C_MessageAcknowledgement")
        {
            ResetOnFilterChange = false;
        }
	}
}
