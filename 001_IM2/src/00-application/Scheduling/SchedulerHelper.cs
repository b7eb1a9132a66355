using System;
using System.Linq;

using BraneRio;
using Evvinia.CEApp.AppWide;

namespace Evvinia.CEApp.AppWide
{
    public class SchedulerHelper
    {
        public enum ScheduleType
        {
            Disabled = 0, // Don't run.
            Daily = 1, // Occurs at RunTime every day
            Weekly = 2, // Occurs at RunTime every week (RunDayOfWeek)
            Monthly = 3, // Occurs at RunTime every month (RunDayOfMonth)
            First = 4, // Occurs at RunTime on the first day of the month.
            Last = 5 // Occurs at RunTime on the last day of the month.
        }

        static SScheduledProcessesCollection scheduled;
        static object scheduleLock;

        public static void Initialise(bool ReferenceDataAvailable)
        {
            scheduleLock = scheduleLock ?? new object();

            if (ReferenceDataAvailable)
            {
                LoadScheduledProcesses();
            }
        }

        private static void LoadScheduledProcesses()
        {
            lock (scheduleLock)
            {
                if (scheduled != null)
                {
                    scheduled.Dispose();
                    scheduled = null;
                }

                SScheduledProcessesQuery query = new SScheduledProcessesQuery();
                query.Where(query.ScheduleType != SchedulerHelper.ScheduleType.Disabled.ToString() );

                scheduled = new SScheduledProcessesCollection();
                scheduled.Load(query);

                foreach (var sched in scheduled)
                {
                    sched.Initialise();
                }
            }
        }

        public static void ProcessSchedulerTimer(TimerHandlerEventArgs args)
        {
            DateTime time = Clock.UtcNow;

            lock (scheduleLock)
            {
                bool somethingRan = false;
                if (scheduled != null)
                {
                    foreach (var svc in scheduled)
                    {
                        if (svc.NextRunTime < time)
                        {
                            svc.RunTask(time);
                            somethingRan = true;
                        }
                    }

                    // if a run occured, update the cached times in the database
                    if (somethingRan)
                    {
                        scheduled.Save();
                    }
                }
            }
        }
    }
}
