/*
 * Adds L_Messages to a sync group as a table that flows only from server to client, with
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
	/// Represents the synchronization table for the L_Messages table
	/// </summary>
	class L_MessagesSyncTable : IM2SyncTable
	{
		public L_MessagesSyncTable(SyncGroup group): base(group,"L_Messages") 
		{
			// DownloadOnly brings server rows down to the device and never uploads changes made
			// locally to this table.
			SyncDirection = SyncDirection.DownloadOnly ;
            ResetOnFilterChange = false;
            TrackingOptions = TrackingOptions.None;
		}
	}
}
