using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using Evvinia.Synchronization.Client;

namespace Evvinia.EPOD
{
    /// <summary>
    /// Synchronisation handler for the single Job Set process
    /// </summary>
    public class JobSetSynchronisation : Evvinia.CEApp.Processes.SynchronisationControl
    {
        /// <summary>
        /// This synchronisation strategy always CanBeComplete
        /// </summary>
        public override bool CompleteToProgress
        {
            get { return true; }
        }


        /// <summary>
        /// This synchronisation strategy always retries on failure.
        /// </summary>
        public override RetryType RetryOnFailure
        {
            get { return RetryType.Retry; }
        }


        /// <summary>
        /// This synchronisation always starts synchronisation automatically.
        /// </summary>
        public override bool AutoStart
        {
            get { return true; }
        }


        /// <summary>
        /// The name of this synchronisation strategy instance.
        /// </summary>
        public override string Name
        {
            get { return "Job Set"; }
        }


        /// <summary>
        /// If the synchronisation is cancelled or fails, should it be considered that the
        /// work of the synhronisation has been completed.
        /// 
        /// If true, the synchronisation will be flagged as complete to ensure that the next
        /// operation can be progressed.
        /// 
        /// If false, then the synchronisation will not be flagged as complete.
        /// </summary>
        public override bool TreatManualAsCompleted
        {
            get { return false; }
        }


        /// <summary>
        /// Provides enumeration of the profiles included as part of this strategy.
        /// </summary>
        public override IEnumerable<Evvinia.Synchronization.Client.SyncProfiles> RequiredProfiles
        {
            get 
            {
                yield return ApplicationSyncProfiles.JobSet;
            }
        }


        /// <summary>
        /// License.Access.Synchronisation specific set of required sync profiles
        /// </summary>
        public override IEnumerable<Evvinia.Synchronization.Client.SyncProfiles> AdditionalProfiles
        {
            get
            {
                yield return Evvinia.Synchronization.Client.SyncProfiles.Messages;
            }
        }


        /// <summary>
        /// Determines whether the process should do a full sync, or local sync only
        /// </summary>
        /// <param name="profile">The profile ot be synced</param>
        /// <returns></returns>
        public override bool AutoStartProfile(Evvinia.Synchronization.Client.SyncProfiles profile)
        {
            return true;
        }
    }


    /// <summary>
    /// This does not actually use a Job Set, but is used to synchronise the Requested Job Set
    /// into a job set tables ready for processing.
    /// 
    /// It differs from the Job Set synchronisation by not automatically starting on app foreground.
    /// </summary>
    public class RequestedJobSetSynchronisation : JobSetSynchronisation
    {
        /// <summary>
        /// Name to use for this instance.
        /// </summary>
        public override string Name
        {
            get
            {
                return "Requested Job Set";
            }
        }

        /// <summary>
        /// Do not start automatically.
        /// </summary>
        /// <param name="profile"></param>
        /// <returns></returns>
        public override bool AutoStartProfile(Evvinia.Synchronization.Client.SyncProfiles profile)
        {
            return false;
        }



        /// <summary>
        /// Retry failures.
        /// 
        /// Unless it's part of the current set of profiles, in which case retry but requesting UI.
        /// </summary>
        public override RetryType RetryOnFailure
        {
            get
            {

                if (IsCurrentUI)
                    return RetryType.RetryWithUI;

                return RetryType.Retry;
            }
        }
    }
}
