/*
 * Scheduled process that saves the current database size as one "Size" metric in the Database
 * group, with an empty sub-key.
 */
using System;
using Evvinia.CEApp.AppWide;
using Evvinia.Synchronization.Client;

namespace Evvinia.CEApp.Metrics
{
    /// <summary>Records the database size as a metric</summary>
    public class DatabaseMetrics : IScheduledProcess
    {
        public void Run(DateTime runAt)
        {
            BraneRio.ZHHTMetrics.SaveOne(BraneRio.ZHHTMetrics.MetricGroups.Database, string.Empty, "Size", SyncSchema.GetDatabaseSize());
        }
    }
}
