/*
 * Registers S_ClientIndices with a sync group through IM2SyncTable so that its rows flow only from
 * server to device, with ResetOnFilterChange set to false.
 */
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;
using Microsoft.Synchronization.Data;
using Microsoft.Synchronization.Data.SqlServerCe;
using System.Web.Services.Protocols;

using System.Data.SqlClient;

namespace Evvinia.Synchronization.Client
{
    class S_ClientIndicesSyncTable : IM2SyncTable
    {
        public S_ClientIndicesSyncTable(SyncGroup group) : base(group, "S_ClientIndices")
        {
            
            SyncDirection = SyncDirection.DownloadOnly;
            ResetOnFilterChange = false;
        }
    }
}
