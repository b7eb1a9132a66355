/*
 * Saves the row count of each table in the JobSet sync profile as one batch of Table-group
 * metrics. Nothing is recorded unless both the JobSet schema and the Metrics schema exist.
 */
using System;
using System.Linq;
using BraneRio;
using Evvinia.Synchronization.Client;

namespace Evvinia.CEApp.Metrics
{
    public class JobSetMetrics
    {
        public void Run(DateTime runAt)
        {
            var hasTables = SyncSchema.SchemaExists("JobSet");
            var hasMetric = SyncSchema.SchemaExists(SyncProfiles.Metrics);
            if (hasTables && hasMetric)
            {
                var profile = IM2SyncManager.GetProfile(SyncProfiles.Lookup("JobSet"));
                // Maps each table name to its COUNT(*) result, cast to int.
                var recordCounts = profile.GetTableNames().ToDictionary(
                    table => table,
                    table => (int)SyncSchema.ExecuteScalar(string.Format("SELECT COUNT(*) FROM {0}", table)));
                ZHHTMetrics.SaveBatch(ZHHTMetrics.MetricGroups.Table, string.Empty, recordCounts);
            }
        }
    }
}
