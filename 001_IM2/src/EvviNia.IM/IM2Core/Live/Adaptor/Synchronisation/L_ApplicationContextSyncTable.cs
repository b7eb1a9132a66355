/*
 * Adds L_ApplicationContext to a sync group as a table that flows only from server to client, with
 * ResetOnFilterChange off and TrackingOptions set to None.
 */
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;
using Microsoft.Synchronization.Data;
using Microsoft.Synchronization.Data.SqlServerCe;
using System.Web.Services.Protocols;
using System.Data.SqlServerCe;

namespace Evvinia.Synchronization.Client
{
	/// <summary>
	/// Represents the synchronization table for the L_ApplicationContext table
	/// </summary>
	class L_ApplicationContextSyncTable : IM2SyncTable
	{
		public L_ApplicationContextSyncTable(SyncGroup group): base(group,"L_ApplicationContext") 
		{
			// DownloadOnly takes server rows into the local table and never uploads local edits,
			// so changes made on the device stay local.
			SyncDirection = SyncDirection.DownloadOnly ;
            ResetOnFilterChange = false;
            TrackingOptions = TrackingOptions.None;
		}
	}
}
