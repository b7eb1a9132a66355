using System.Collections.Generic;

namespace Evvinia.EPOD
{
    /// <summary>
    /// Synchronisation handler for the single Full process
    /// </summary>
    public class FullSynchronisation : Evvinia.CEApp.Processes.SynchronisationControl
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
            get { return "Full"; }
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
                yield return Evvinia.Synchronization.Client.SyncProfiles.Local;
                yield return Evvinia.Synchronization.Client.SyncProfiles.Reference;
                yield return ApplicationSyncProfiles.ApplicationReference;
                yield return Evvinia.Synchronization.Client.SyncProfiles.Users;
                yield return Evvinia.Synchronization.Client.SyncProfiles.Notifications;
                yield return Evvinia.Synchronization.Client.SyncProfiles.GPS;
                yield return ApplicationSyncProfiles.JobSet;
                yield return ApplicationSyncProfiles.Inventory;
                yield return Evvinia.Synchronization.Client.SyncProfiles.Messages;
                yield return Evvinia.Synchronization.Client.SyncProfiles.Images;
                yield return Evvinia.Synchronization.Client.SyncProfiles.ImagesNonUrgent;
                yield return Evvinia.Synchronization.Client.SyncProfiles.Metrics;
            }
        }


        /// <summary>
        /// Additional profiles required, would like to avoid using this, but don't know of a better way!
        /// </summary>
        public override IEnumerable<Evvinia.Synchronization.Client.SyncProfiles> AdditionalProfiles
        {
            get
            {
                yield return ApplicationSyncProfiles.AvailableJobSet;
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


        /// <summary>
        /// Determines that a profile is still required.
        /// </summary>
        /// <param name="profile"></param>
        /// <returns></returns>
        public override bool ProfileStillRequired(Evvinia.Synchronization.Client.SyncProfiles profile)
        {
            if (profile == Evvinia.Synchronization.Client.SyncProfiles.Local)
            {
                return !Evvinia.Synchronization.Client.SyncSchema.SchemaExists(Evvinia.Synchronization.Client.SyncProfiles.Local);
            }

            if (profile == ApplicationSyncProfiles.AvailableJobSet)
                return Evvinia.CEApp.Processes.RunActivity.JobSetSelectionStrategy.RequiresAvailableJobSet;

            
            return true;
        }
    }
}
