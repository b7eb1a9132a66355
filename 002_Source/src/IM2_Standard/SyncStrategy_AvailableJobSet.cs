using System.Collections.Generic;

namespace Evvinia.EPOD
{
    /// <summary>
    /// Synchronisation handler for the single Available Job Set process
    /// </summary>
    public class AvailableJobSetSynchronisation : Evvinia.CEApp.Processes.SynchronisationControl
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
            get { return "Available Job Set"; }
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
                yield return ApplicationSyncProfiles.AvailableJobSet;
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
            return profile == ApplicationSyncProfiles.AvailableJobSet;
        }

        
        /// <summary>
        /// Pass on the job set selected flag
        /// </summary>
        /// <param name="cevent"></param>
        /// <param name="profile"></param>
        protected override void HandleSyncCompleted(BraneRio.CEvents cevent, Evvinia.Synchronization.Client.SyncProfiles profile)
        {
            if (profile == ApplicationSyncProfiles.AvailableJobSet)
            {
                this.ForceSyncState(ApplicationSyncProfiles.JobSet, SyncStateData.JustSelected);
            }

            base.HandleSyncCompleted(cevent, profile);
        }
        
        
        /// <summary>
        /// SyncStrategy specific handling.
        /// </summary>
        public override void AdditionalHookup()
        {
            Events.Instant.JobSetSelected.AddHandler(OnJobSetChanged, string.Format("JobSet ({0})", Name), ThreadType.UI);
            Events.Instant.JobSetCleared.AddHandler(OnJobSetChanged, string.Format("JobSet ({0})", Name), ThreadType.UI);
        }
        
        
        /// <summary>
        /// A change in the job set selected / cleared.
        /// 
        /// Force the JobSet to not be sync'd if there's no selected Job Set.
        /// </summary>
        /// <param name="Event"></param>
        private void OnJobSetChanged(BraneRio.CEvents Event)
        {
            if (string.IsNullOrEmpty(Evvinia.CEApp.Processes.RunActivity.JobSetStrategy.CurrentInternalJobSetID))
            {
                this.ForceSyncState(ApplicationSyncProfiles.JobSet, SyncStateData.NoJobSetSelected);
                this.InternalCheckSyncState();
            }
        }

    }
}
