/*
 * Runs configured maintenance tasks at startup, at most once per delay period.
 * RunStartupMaintenance reads the last run time from AppRecording, decides whether the delay has
 * passed, saves the new time and then calls RunMaintenance. RunMaintenance builds the tasks named
 * in knownMaintenanceTasks, sorts them by Order and runs each one whose flag is enabled in config.
 * Database tasks receive the program's connection string before they run.
 */
using System;
using System.Collections.Generic;
using log4net;

namespace Evvinia.CEApp.Maintenance
{
    public class Maintenance
    {
        private const int DefaultStartupMaintenanceDelayHours = 18;

        private static readonly ILog Log = LogManager.GetLogger(typeof(Maintenance));
        /// <summary>
        /// These are the names passed to FactoryX.CreateAll. AddMaintenanceTask appends to this
        /// shared static list without rejecting duplicates, so an addition only takes effect if it
        /// happens before RunMaintenance.
        /// </summary>
        private static List<string> knownMaintenanceTasks = new List<string>
                                                                {
                                                                    "Events",
                                                                    "Questionnaires",
                                                                    "ShrinkDatabase"
                                                                };

        public static void AddMaintenanceTask(string name)
        {
            knownMaintenanceTasks.Add(name);
        }

        static int TaskOrder(IMaintenanceTask t1, IMaintenanceTask t2)
        {
            return t1.Order.CompareTo(t2.Order);
        }

        /// <summary>
        /// Run maintenance tasks.
        /// </summary>
        /// <param name="config">Parameters for maintenance tasks to utilise.</param>
        public static void RunMaintenance(ConfigurationLoader config)
        {
            if (config.BoolConfigValue("Enabled", false))
            {
                List<IMaintenanceTask> tasks =
                    new List<IMaintenanceTask>(FactoryX.CreateAll<IMaintenanceTask>(knownMaintenanceTasks));
                // Tasks run in ascending Order, so Events (100) runs before ShrinkDatabase
                // (10000).
                tasks.Sort(TaskOrder);

                foreach (IMaintenanceTask task in tasks)
                {
                    // Besides the Enabled flag, each task needs its own flag, keyed by task.Name.
                    if (config.BoolConfigValue(task.Name))
                    {
                        IDBMaintenanceTask dbTask = task as IDBMaintenanceTask;
                        if (dbTask != null)
                        {
                            dbTask.SetConnection(Program.DatabaseStrategy.ConnectionString);
                        }

                        Log.InfoFormat("Running {0}", task);
                        task.Run(config);
                    }
                }
            }
        }

        public static void RunStartupMaintenance()
        {
            ConfigurationLoader config = new ConfigurationLoader("StartupMaintenance");

            try
            {
                int startupMaintenanceDelayHours = config.IntConfigValue("DelayPeriod",
                                                                                 DefaultStartupMaintenanceDelayHours);

                string lastRunTimeString = AppRecording.Load("StartupMaintenance", "LastRunTime", null);

                DateTime lastRunTime = DateTime.MinValue;
                if (lastRunTimeString != null)
                {
                    try
                    {
                        lastRunTime = DateTime.ParseExact(lastRunTimeString, "u",
                                                          System.Globalization.CultureInfo.InvariantCulture,
                                                          System.Globalization.DateTimeStyles.AssumeUniversal |
                                                          System.Globalization.DateTimeStyles.AdjustToUniversal);
                    }
                    catch (FormatException) { /* lastRunTime stays DateTime.MinValue */ }
                }

                // Maintenance runs when the delay is 0, when no time was ever recorded, or when
                // the delay has elapsed. For example, with a last run at 01:00 UTC and an 18-hour
                // delay, it runs again after 19:00. A stored time that cannot be parsed leaves
                // MinValue, so the delay counts as elapsed.
                if (startupMaintenanceDelayHours == 0 || lastRunTimeString == null ||
                    Clock.UtcNow > lastRunTime + TimeSpan.FromHours(startupMaintenanceDelayHours))
                {
                    // we can only record the last run time if AppRecording is opened successfully
                    if (AppRecording.Available)
                    {
                        // The time is saved before the tasks run. A task that throws still counts
                        // as a run, is logged by the outer catch, and is not retried until the
                        // delay passes again.
                        AppRecording.Save("StartupMaintenance", "LastRunTime", Clock.UtcNow.ToString("u"));

                        RunMaintenance(config);
                    }
                }
            }
            catch (Exception e)
            {
                Log.Error("Error during startup maintenance", e);
            }
        }
    }
}
