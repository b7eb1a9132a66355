using System.Collections.Generic;

namespace Evvinia.EPOD
{
    /// <summary>
    /// Synchronisation handler for the single Main process
    /// </summary>
    public class MainSynchronisation : Evvinia.CEApp.Processes.SynchronisationControl
    {
        /// <summary>
        /// This synchronisation strategy does not always CanBeComplete
        /// </summary>
        public override bool CompleteToProgress
        {
            get { return false; }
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
            get { return "Main"; }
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
            get { return true; }
        }
	

        /// <summary>
        /// Provides enumeration of the profiles included as part of this strategy.
        /// </summary>
        public override IEnumerable<Evvinia.Synchronization.Client.SyncProfiles> RequiredProfiles
        {
            get 
            {
                yield return ApplicationSyncProfiles.JobSet;
                yield return Evvinia.Synchronization.Client.SyncProfiles.Messages;

                yield return Evvinia.Synchronization.Client.SyncProfiles.Images;
                yield return Evvinia.Synchronization.Client.SyncProfiles.ImagesNonUrgent;
            }
        }


        /// <summary>
        /// License.Access.Synchronisation specific set of required sync profiles
        /// </summary>
        public override IEnumerable<Evvinia.Synchronization.Client.SyncProfiles> AdditionalProfiles
        {
            get
            {
                yield break;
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
}
