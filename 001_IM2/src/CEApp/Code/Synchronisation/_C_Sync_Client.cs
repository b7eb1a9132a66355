/*
 * Extension helpers for sync statistics and lists of sync tables. Add accumulates one run's counts
 * into a running total, GetQueues picks out the upload-only queue tables, and GetMaxPageSize
 * returns the smallest page size among those tables.
 */
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SqlServerCe;
using System.Linq;
using Microsoft.Synchronization.Data;
using BraneRio;
using Evvinia.CEApp.Synchronisation.CeSyncProvider;

namespace Evvinia.CEApp.Synchronisation.CeSyncProvider
{
    public static class SyncExtensions
    {
        public static void Add(this SyncStatistics target, SyncStatistics source)
        {
            target.DownloadChangesApplied += source.DownloadChangesApplied;
            target.DownloadChangesFailed += source.DownloadChangesFailed;
            // Completion time is overwritten, not summed, so the total carries the latest source's
            // time.
            target.SyncCompleteTime = source.SyncCompleteTime;
            target.TotalChangesDownloaded += source.TotalChangesDownloaded;
            target.TotalChangesUploaded += source.TotalChangesUploaded;
            target.UploadChangesApplied += source.UploadChangesApplied;
            target.UploadChangesFailed += source.UploadChangesFailed;
        }

        public static IEnumerable<IM2SyncQueueTable> GetQueues(this IEnumerable<SyncTable> syncTables)
        {
            // ToList runs the filter once, so later enumeration does not filter again.
            return syncTables.OfType<IM2SyncQueueTable>().Where(t => t.IsQueue && t.SyncDirection == SyncDirection.UploadOnly).ToList();
        }

        public static int? GetMaxPageSize(this IEnumerable<SyncTable> syncTables)
        {
            // Min over nullable ints skips null page sizes, and it yields null when no queue table
            // has a page size or there are no queue tables.
            return syncTables.OfType<IM2SyncQueueTable>().Where(t => t.IsQueue && t.SyncDirection == SyncDirection.UploadOnly).Min(t => t.PageSize);
        }

    }
}
