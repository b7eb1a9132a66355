/*
 * Checks whether a job's prerequisites are met when it arrives. HavePrerequisitesBeenMet wraps the
 * job and its collection in a PrerequisiteData and runs Execute on it. CasePredicate picks cases
 * by job type. ThisFunctions adds checks on earlier jobs in the collection, using
 * PrerequisiteData's Previous, AllPrevious and IsDone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evvinia.CEApp.MenuScreens.Sentries;
using Evvinia.CEApp.ProcessControl.ProcessControllerBases;
using BraneRio;

namespace Evvinia.CEApp.ProcessControl.ProcessControllerBases
{
    internal class JobArrivedPrerequisites : EPODPrerequisitesBase<JobArrivedPrerequisites.PrerequisiteData>
    {
        /// <summary>
        /// On success failureMessage is empty; on failure it is read from pd after Execute.
        /// </summary>
        internal bool HavePrerequisitesBeenMet(UJobData jobRecord, UJobDataCollection jobCollection, out string failureMessage)
        {
            var pd = new PrerequisiteData { Job = jobRecord, Collection = jobCollection };
            var pass = Execute(pd);
            failureMessage = pass ? string.Empty : pd.FailureMessage;

            return pass;
        }

        public JobArrivedPrerequisites(string preRequisites): base(preRequisites)
        {
        }

        /// <summary>
        /// The job type matches the case name ignoring case, so case "delivery" matches JobType
        /// "Delivery".
        /// </summary>
        protected override Predicate<PrerequisiteData> CasePredicate(string currentCase)
        {
            return pd => pd.Job.JobType.Equals(currentCase, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Builds a new dictionary and translates the messages again on every read, unlike the
        /// cached base functions.
        /// </summary>
        protected override IDictionary<string, Func<PrerequisiteData, bool?>> ThisFunctions
        {
            get
            {

                var messagePrevious = Translator.Translate("ThisPreviousJob", "the previous job");
                var messageAllPrevious = Translator.Translate("ThisPreviousJob", "at least one of the previous jobs");

                // PreviousJob passes when there is no earlier job, because IsDone treats null as
                // done; AllPreviousJobs passes on an empty sequence, because All returns true.
                return new Dictionary<string, Func<PrerequisiteData, bool?>>
						{
							{"PreviousJob",   pd =>  pd.Assert(pd.IsDone(pd.Previous), messagePrevious)},
							{"AllPreviousJobs",   pd =>  pd.Assert(pd.AllPrevious.All(pd.IsDone), messageAllPrevious)},
						   };
            }
        }

        /// <summary>
        /// Holds the job under test and its collection for one evaluation.
        /// </summary>
        internal class PrerequisiteData : PrerequisiteDataBase
        {
            private UJobData job;
            private UJobDataCollection collection;

            public UJobData Job
            {
                get
                {
                    return job;
                }

                set
                {
                    job = value;
                }
            }

            public UJobDataCollection Collection
            {
                get
                {
                    return collection;
                }

                set
                {
                    collection = value;
                }
            }

            /// <summary>
            /// Null counts as done; otherwise only the exact value "Y" does.
            /// </summary>
            internal bool IsDone(UJobData job)
            {
                return job == null || job.JobCompleted == "Y";
            }

            internal UJobData Previous
            {
                get
                {
                    // Gives the nearest earlier job that was not filtered out, or null if there is
                    // none.
                    return this.AllPrevious.LastOrDefault();
                }
            }

            internal IEnumerable<UJobData> AllPrevious
            {
                get
                {
                    // Takes jobs until the first one whose InternalJobID equals this job's, then
                    // drops those with skipped acceptance states. For collection A, B, C where Job
                    // is C, this gives A and B; if no ID matches, every job is taken.
                    return Collection.TakeWhile(j => j.InternalJobID != Job.InternalJobID)
                                     .Where(j => !UJobData.AcceptanceStatesToSkip.Contains(j.CalculateAcceptanceState()));
                }

            }            
        }

    }

}
