/*
 * Registers S_Categories with a sync group through IM2SyncTable as a table that is only downloaded
 * from the server, with ResetOnFilterChange turned off.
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
    class S_CategoriesSyncTable : IM2SyncTable
    {
        public S_CategoriesSyncTable(SyncGroup group) : base(group, "S_Categories") 
        {

            SyncDirection = SyncDirection.DownloadOnly;
            ResetOnFilterChange = false;
        }
    }
}
