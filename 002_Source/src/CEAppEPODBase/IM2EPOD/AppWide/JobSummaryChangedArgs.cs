/*
 * Immutable job-count snapshot built by the job status helper, and the event argument that carries
 * it to StatusChanged handlers.
 */
using System;

namespace Evvinia.CEApp.AppWide
{
    public class JobsStatusChangedArgs : EventArgs
    {
        readonly public JobStats JobsStatus;

        public JobsStatusChangedArgs(JobStats jobsStatus)
        {
            JobsStatus = jobsStatus;
        }

        public override string ToString()
        {
            return JobsStatus.ToString();
        }
    }

    public class JobStats
    {
        /// <summary>
        /// Field order differs from the constructor's parameter order (new, overdue, alert,
        /// completed, to-do, required, total); callers must follow the constructor.
        /// </summary>
        readonly public int NewJobs, OverdueJobs, CompletedJobs, AlertJobs, ToDoJobs, RequiredJobs, TotalJobs;

        public JobStats(int newJobs, int overdueJobs, int alertJobs, int completedJobs, int toDoJobs, int requiredJobs, int totalJobs)
        {
            NewJobs = newJobs;
            OverdueJobs = overdueJobs;
            AlertJobs = alertJobs;
            CompletedJobs = completedJobs;
            ToDoJobs = toDoJobs;
            RequiredJobs = requiredJobs;
            TotalJobs = totalJobs;
        }

        public override string ToString()
        {
            // Omits completed and required counts; new 2, overdue 1, alert 0, to-do 5, total 8
            // prints "N=2 O=1 A=0 TD=5 Tot=8".
            return String.Format("N={0} O={1} A={2} TD={3} Tot={4}", NewJobs, OverdueJobs, AlertJobs, ToDoJobs, TotalJobs);
        }
    }
}
