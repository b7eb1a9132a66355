/*
 * Scheduled process whose Run creates a new Metrics.JobSetMetrics and forwards the scheduled run
 * time to its Run.
 */
using System;
using Evvinia.CEApp.AppWide;
using Evvinia.CEApp.Metrics;

namespace Evvinia.CEApp.ScheduledProcesses
{
    public class JobSetMetrics : IScheduledProcess
    {
        public void Run(DateTime runAt)
        {
            Metrics.JobSetMetrics jobMetrics = new Metrics.JobSetMetrics();
            jobMetrics.Run(runAt);
        }
    }
}
