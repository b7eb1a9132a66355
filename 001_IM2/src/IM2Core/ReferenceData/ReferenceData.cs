namespace Evvinia.CEApp
{
	public class ReferenceData
    {
        private static Synchronization.Client.SyncProfiles applicationReference;

        private static bool referenceDataLoaded;
		public static bool ReferenceDataLoaded
        {
			get
            {
				return referenceDataLoaded;
			}
			private set
            {
				referenceDataLoaded = value;
			}
		}

        private static bool applicationReferenceDataLoaded;
		public static bool ApplicationReferenceDataLoaded
        {
			get
            {
				return applicationReferenceDataLoaded;
			}
			private set
            {
				applicationReferenceDataLoaded = value;
			}
		}

        // Ensure that certain reference data exists in the initial download, build the minimum possible
		// set of reference data so that it does
		internal static bool InitialiseStage1()
        {
			bool referenceDataAvailable = Synchronization.Client.SyncSchema.SchemaExists(Synchronization.Client.SyncProfiles.Reference);

			bool applicationReferenceDataAvailable = true;

			// Initialise reference data and read this back
			InitialiseReferenceData(referenceDataAvailable);

			Synchronization.Client.SyncProfiles.TryLookup("ApplicationReference", out ReferenceData.applicationReference);
			if (ReferenceData.applicationReference != null)
            {
				applicationReferenceDataAvailable = Synchronization.Client.SyncSchema.SchemaExists(ReferenceData.applicationReference);
				InitialiseApplicationReferenceData(applicationReferenceDataAvailable, referenceDataAvailable);
			}

			return referenceDataAvailable && applicationReferenceDataAvailable;
		}

		// Load strategies and register hook to handle reference data sync updates
		internal static void InitialiseStage2(bool referenceDataAvailable)
        {
			// Initialise the reference data handlers
			InitialiseStrategies(referenceDataAvailable);
            ConfigurationCache.Initialise(referenceDataAvailable);

			// Register for events to watch changes in the database that we need to
			IM2.MAIN.Events.Sync.Completed.AddHandler(OnSyncComplete, "ReferenceData.OnSyncComplete");
		}

		private static bool appRefLoadPending = false;
		private static void OnSyncComplete(BraneRio.CEvents cevent)
        {
			if (cevent.EventText == Synchronization.Client.SyncProfiles.Reference.Name)
            {
				// Was reference data updated? Yes reload hashes etc
				int synced_items = System.Convert.ToInt32(cevent.Additional1);
				if (synced_items > 0)
                {
					InitialiseReferenceData(true);
					ReloadStrategies(false);

					if (appRefLoadPending && ReferenceDataLoaded)
                    {
						InitialiseApplicationReferenceData(true, ReferenceDataLoaded);
						appRefLoadPending = false;
						return;
					}
				}
			}
            else if (ReferenceData.applicationReference != null && cevent.EventText == ReferenceData.applicationReference.Name)
            {
				// Was reference data updated? Yes reload hashes etc
				int synced_items = System.Convert.ToInt32(cevent.Additional1);
				if (synced_items > 0)
                {
					if (!ReferenceDataLoaded)
                    {
						appRefLoadPending = true;
					}

					InitialiseApplicationReferenceData(true, ReferenceDataLoaded);
					ReloadStrategies(true);

					if (ApplicationReferenceDataLoaded && ReferenceDataLoaded)
                    {
						appRefLoadPending = false;
					}
				}
			}
		}

		// Initialise reference data from the database
		private static void InitialiseReferenceData(bool referenceDataAvailable)
        {
			ReferenceDataLoaded = false;

			// Build reference data
			TranslatorFactory.Initialise(referenceDataAvailable);
			AppWide.SchedulerHelper.Initialise(referenceDataAvailable);
			IdentifiersSource.Initialise(referenceDataAvailable);
			ConfigurationCache.Initialise(referenceDataAvailable);
			HotKeys.Initialise(referenceDataAvailable);

			ReferenceDataLoaded = referenceDataAvailable;
			IM2.MAIN.Events.Instant.Initialise();
			IM2.MAIN.Events.Span.Initialise();
		}
		
		private static void InitialiseApplicationReferenceData(bool applicationReferenceDataAvailable, bool referenceDataAvailable)
        {
			ApplicationReferenceDataLoaded = false;

			// Build application reference data
			Program.AppEntryPoint.InitialiseApplicationReferenceData(applicationReferenceDataAvailable, referenceDataAvailable);

			ApplicationReferenceDataLoaded = applicationReferenceDataAvailable;
		}

		// Initialise all of the strategies
		private static void InitialiseStrategies(bool referenceDataAvailable)
        {
			Processes.UserActivity.Initialise(referenceDataAvailable);
			Program.AppEntryPoint.InitialiseStrategies(referenceDataAvailable);
			Synchronisation.EventTriggeredSync.Initialise(referenceDataAvailable);
			Program.ReferenceDataHandlerManager.Initialise(referenceDataAvailable);
		}

		// Reload any existing strategies
		private static void ReloadStrategies(bool applicationDataOnly)
        {
			// Reload the strategies with the new updated data
			if (!applicationDataOnly)
            {
				Processes.UserActivity.Reload(true);
			}
			Program.AppEntryPoint.ReloadStrategies(true);
			if (!applicationDataOnly)
            {
				Synchronisation.EventTriggeredSync.Reload(true);
			}
			Program.ReferenceDataHandlerManager.Reload(true);
		}
	}
}
