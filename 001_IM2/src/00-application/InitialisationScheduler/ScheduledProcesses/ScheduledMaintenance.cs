/*
 * Scheduled process whose Run builds a ConfigurationLoader named "ScheduledMaintenance" and hands
 * it to Maintenance.RunMaintenance.
 */
using System;
using Evvinia.CEApp.AppWide;
using Evvinia.CEApp.Maintenance;

namespace Evvinia.CEApp.ScheduledProcesses
{
    public class ScheduledMaintenance : IScheduledProcess
    {
        public void Run(DateTime runAt)
        {
            ConfigurationLoader loader = new ConfigurationLoader("ScheduledMaintenance");
            CEApp.Maintenance.Maintenance.RunMaintenance(loader);
        }
    }
}
