/*
 * Defines a sync table that always counts as a queue: it uploads only, tracks inserts only, and
 * may carry a page size, which GetMaxPageSize reduces to the minimum across queue tables.
 */
using BraneRio;
using System.Data.Common;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;
using System.Data.SqlServerCe;
using Evvinia.Synchronization.Client;
using Microsoft.Synchronization.Data;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using Evvinia;

namespace Evvinia.CEApp.Synchronisation
{
    public class IM2SyncQueueTable : IM2SyncTable
    {
        public int? PageSize { get; set; }
        public bool IsQueue { get { return true; } }

        public IM2SyncQueueTable(SyncGroup group, string tableName) : base(group, tableName)
        {
            this.SyncDirection = SyncDirection.UploadOnly;
            this.TrackingOptions = TrackingOptions.Insert;
        }
    }
}
