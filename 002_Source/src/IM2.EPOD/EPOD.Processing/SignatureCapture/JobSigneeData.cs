/*
 * Builds the list of names offered as signees for a task, picked by the task's signee source. One
 * JobSigneeData object keeps a set of names entered so far. Each TaskSigneeData it returns adds
 * names to that shared set and reads them back, most recent first, merged with the job's or the
 * task's own signees.
 */
using System.Collections.Generic;
using System.Linq;
using static Evvinia.CEApp.Processes.UserActivity;
using Evvinia.Utils;

namespace Evvinia.CEApp.Processes.SignatureCapture
{
    public class JobSigneeData
    {
        public enum SigneeSource { None, Driver, JobSite, Task }
        private readonly System.Func<IJobInfo> job;
        /// <summary>
        /// Shared by every TaskSigneeData created from this object, so a name added for one task is
        /// also offered on the job's other tasks whose source is JobSite or Task.
        /// </summary>
        private readonly ICollection<string> currentSignees;
        public JobSigneeData(System.Func<IJobInfo> job)
        {
            this.job = job; currentSignees = new OrderedSet<string>();
        }
        public ISigneeData SigneeData(BraneRio.MTaskData task)
        {
            return new TaskSigneeData(task, this);
        }

        private class TaskSigneeData : ISigneeData
        {
            private readonly BraneRio.MTaskData task;
            private readonly JobSigneeData jobSigneeData;

            public TaskSigneeData(BraneRio.MTaskData task, JobSigneeData jobSigneeData)
            {
                this.task = task; this.jobSigneeData = jobSigneeData;
            }

            public void AddSignee(string signee)
            {
                jobSigneeData.currentSignees.Add(signee);
            }

            private SigneeSource Source
            {
                get
                {
                    // SigneeSource.None is passed as the second argument, and None falls through
                    // to the default branch below, so such a task offers no signees.
                    return Enum<SigneeSource>.Parse(task.SigneeSource, SigneeSource.None);
                }
            }
            public IEnumerable<string> Signees
            {
                get
                {
                    switch (Source)
                    {
                        case SigneeSource.JobSite:
                            // Entered names come first, in reverse of their stored order, followed
                            // by job signees not already listed. The LINQ chain is deferred, so
                            // the shared set is read when the caller enumerates the result, while
                            // job() is called when this property is read.
                            return jobSigneeData.currentSignees.Reverse().Union(jobSigneeData.job().Signees).Distinct();
                        case SigneeSource.Task:
                            return jobSigneeData.currentSignees.Reverse().Union(task.Signees);
                        case SigneeSource.Driver:
                            // Only the signed-in primary user can sign, and names entered earlier
                            // are ignored.
                            return new string[] { UserAPI.PrimaryUser.UserName };
                        default:
                            return Enumerable.Empty<string>();
                    }
                }
            }
        }
    }
}
