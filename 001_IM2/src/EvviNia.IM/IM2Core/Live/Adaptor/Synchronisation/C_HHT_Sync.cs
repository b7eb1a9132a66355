using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;
using Microsoft.Synchronization.Data;
using Microsoft.Synchronization.Data.SqlServerCe;
using System.Web.Services.Protocols;

using System.Data.SqlClient;

namespace Evvinia.Synchronization.Client
{
	/// <summary>
	/// Represents the synchronization table for the C_HHT table 
	/// </summary>
	class C_HHTSyncTable : IM2SyncTable
	{
		/// <summary>
		/// sets up the C_HHTSyncTable for use in synchronisation.
        /// </summary>
        /// <param name="group">The SyncGroup to which the SyncTable this table belongs</param>
		/// <remarks>
		/// The SyncDirection of a table, tells the synchronization on what direction the synchronization of the 
		/// data will occur. The table is uploaded only.
        /// </remarks>
		public C_HHTSyncTable(SyncGroup group): base(group,"C_HHT")
		{
			SyncDirection = SyncDirection.UploadOnly ;
            ResetOnFilterChange = false;
		}
	}
}
