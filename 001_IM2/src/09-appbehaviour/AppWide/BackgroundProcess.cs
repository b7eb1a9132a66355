using System;
using System.Collections.Generic;

namespace Evvinia.CEApp.AppWide
{
    /// <summary>
    /// Background Process which checks for new events in the database
    /// </summary>
    public static class BackgroundProcess
    {
        public const string Scheduler = "IM2.Scheduler";

        static List<TimerHandler> timerHandlers;
        
        public static void Init()
        {
            timerHandlers = new List<TimerHandler>();

            foreach (var bg in Program.AppEntryPoint.GetBackgroundProcesses())
            {
                timerHandlers.Add(bg);
            }

            // Start the scheduler
            timerHandlers.Add(new TimerHandler(Scheduler, 600000, true, SchedulerHelper.ProcessSchedulerTimer)); // Every 10 minutes. 600000

            // Add the UsageMetricsHandler
            timerHandlers.Add(new UsageMetricsHandler());

            // Start Memory Metrics
            timerHandlers.Add(new Metrics.MemoryMetrics());

            // Start the SyncMonitor
            timerHandlers.Add(Program.SyncMonitor.TimerHandler);
        }

        public static void FireTimerNow(string name)
        {
            foreach (var th in timerHandlers)
            {
                if (th.Name == name)
                {
                    th.FireNow();
                }
            }
        }
        

        /// <summary>
        /// Polls each registered timer handler so that it can fire if it is due.
        /// </summary>
        public static void PollTimers()
        {
            foreach (var timerHandler in timerHandlers)
            {
                timerHandler.PollTime();
            }
        }
    }
}
