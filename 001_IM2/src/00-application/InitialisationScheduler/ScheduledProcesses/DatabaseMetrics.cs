/*
 * Scheduled process whose Run creates a new Metrics.DatabaseMetrics and passes the scheduled run
 * time straight to it.
 */
using System;
using Evvinia.CEApp.AppWide;
using Evvinia.CEApp.Metrics;

namespace Evvinia.CEApp.ScheduledProcesses
{
    public class DatabaseMetrics : IScheduledProcess
    {
        public void Run(DateTime runAt)
        {
            Metrics.DatabaseMetrics databaseMetrics = new Metrics.DatabaseMetrics();
            databaseMetrics.Run(runAt);
        }
    }
}
