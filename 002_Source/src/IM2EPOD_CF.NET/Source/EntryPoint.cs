/*
 * Plugs the ePOD application into the host framework by overriding the hooks of
 * ApplicationEntryPoints. Each override supplies registrations, and the base class decides when
 * each one runs. The registrations cover reference-data code sets, event definitions,
 * class-factory naming conventions, data queue sources, background timers, synchronisation
 * controls, maintenance tasks, strategies, context sources, entity caches, and menu and format
 * providers. Besides the registries it fills, the only shared state is the static LoadCheckMonitor
 * field, which GetBackgroundProcesses assigns. The constructor also queues a pool work item that
 * touches ePOD enum values before they are needed.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using IM2.EPOD.Resources;
using log4net;
using Evvinia.CEApp;
using Evvinia.CEApp.AppWide;
using Evvinia.CEApp.AppWide.LoadCheck;
using Evvinia.CEApp.Communications;
using Evvinia.CEApp.DataSources;
using Evvinia.CEApp.Forms.ItemIdentification;
using Evvinia.CEApp.Forms.Sync;
using Evvinia.CEApp.Maintenance;
using Evvinia.CEApp.Processes;
using static Evvinia.CEApp.Processes.RunActivity;
using static Evvinia.CEApp.Processes.SynchronisationControl;
using static Evvinia.CEApp.Processes.UserActivity;
using Evvinia.CEApp.Processes.VehicleActivities;
using static Evvinia.CEApp.Processes.VehicleActivity;
using Evvinia.CEApp.ProcessControl;
using static Evvinia.CEApp.ProcessControl.LayoutBaseForm;
using Evvinia.EPOD.Events;
using Evvinia.EPOD.FormatProviders;
using Evvinia.Resources;
using Evvinia.Synchronization.Client;
using BraneRio;
using Menu = Evvinia.CEApp.Menu;
using Vehicle = Evvinia.CEApp.DataSources.Vehicle;

namespace Evvinia.EPOD
{
    #region EntryPoint
    public class EntryPoint : ApplicationEntryPoints
    {
        #region constructors
        public EntryPoint()
            : base()
        {
            // The constructor returns without waiting; the enum preload runs on a pool thread at
            // the same time as the rest of startup.
            ThreadPool.QueueUserWorkItem(PreloadEPODEnums);
        }
        #endregion

        #region ApplicationEntryPoints Overrides

        public override void InitialiseApplicationReferenceData(bool applicationReferenceDataAvailable, bool referenceDataAvailable)
        {
            // Instant.Initialise and Span.Initialise have empty bodies. Calling them makes their
            // static constructors run, so every event object exists before CodesLoader and later
            // code use them.
            ApplicableFunctions.Initialise();
            DefaultCodes.Initialise();
            Instant.Initialise();
            Span.Initialise();
            // Only referenceDataAvailable is passed on, together with the two code-set types as
            // generic arguments.
            CodesLoader.Initialise<ApplicableFunctions, DefaultCodes>(referenceDataAvailable);
        }

        /// <summary>
        /// The unused object parameter is there to match the WaitCallback signature that
        /// ThreadPool.QueueUserWorkItem requires.
        /// </summary>
        static void PreloadEPODEnums(object ignore)
        {
            // Used to preload enums for later serialisation.
            var jobState = UJobData.JobState.None;
            var acceptanceState = UJobData.AcceptanceState.Pending;
            var keyLegendType = ItemScanningForm.KeyLegendType.Default;
        }

        /// <summary>
        /// Some common BPL naming conventions.
        /// </summary>
        public override void AddClassFactoryConventions()
        {
            // Note that the conventions added are in reverse order, i.e. the last one added
            // is the first one that FactoryX checks.
            FactoryX.AddConvention(typeof(JobViewControllerBase), "Evvinia.CEApp.TaskViewControllers.{0}ViewController", typeof(JobViewControllerBase));
            // Each convention maps a type to a class-name pattern with a {0} slot for a name.
            // Given the reverse checking order, the IVehicleStrategy convention, added last, is
            // tried first, and the JobViewControllerBase one is tried last.
            FactoryX.AddConvention(typeof(TaskViewControllerBase), "Evvinia.CEApp.TaskViewControllers.{0}ViewController", typeof(TaskViewControllerBase));
            FactoryX.AddConvention(typeof(IVehicleStrategy), "Evvinia.CEApp.Processes.VehicleActivities.{0}");
        }

        /// <summary>
        /// Add application specific data queue sources
        /// </summary>
        /// <remarks>
        /// <para>Add the names of any ancestors of IDataQueueSource here so the program knows what to do with them.
        /// This should be done in the ordered that the items should be queued or at least implicitly ordered in a relation
        /// to each other (e.g. Trigger from SProfile, then added. Any Trigger from table earlier doesn't matter but could 
        /// be important if you are expecting the status from other data queues to be actioned before the trigger (e.g.
        /// if you are sending job status then job update.)
        /// </remarks>
        public override void AddDataQueueSources()
        {
            // Following the ordering rule in the remarks, battery-level items are queued ahead of
            // GPS items.
            DataQueue.AddDataQueueSource(new HHTBatteryLevelDataQueueSource());
            DataQueue.AddDataQueueSource(new GPSDataQueueSource());
        }

        public override void AddBackgroundProcesses()
        {
            // Sets up messaging and the two helpers whose ProcessDataCheckTimer callbacks are
            // wired to timers in GetBackgroundProcesses.
            Evvinia.CEApp.Processes.Messaging.Initialise();

            JobStatusHelper.Init();
            MessagesHelper.Init();
        }

        public override void AddResourceManagers()
        {
            // Makes the IM2 ePOD resource source available under the key "ePOD".
            Evvinia.Resources.Manager.AddSource("ePOD", IM2.EPOD.Resources.Manager.Source);
        }

        #region constants
        /// <summary>
        /// These are the names given to the two helper timers built in GetBackgroundProcesses.
        /// </summary>
        public const string JobStatusProcessDataTimer = "JobStatus.ProcessData";
        public const string MessagesProcessDataTimer = "Messages.ProcessData";
        #endregion

        /// <summary>
        /// Identifies non foreground processes for the application.
        /// </summary>
        /// <returns>A collection of non foreground process objects that have been defined for background running.</returns>
        public override IEnumerable<TimerHandler> GetBackgroundProcesses()
        {
            // Intervals are in milliseconds: 30 * 1000 = 30000 ms for job status, and 10 * 60 *
            // 1000 = 600000 ms for messages.
            var processes = new List<TimerHandler>
                                {
                                    new PowerStatusBackgroundProc(),
                                    new TimerHandler(JobStatusProcessDataTimer, (30 * 1000)/* 30 seconds*/, true, JobStatusHelper.ProcessDataCheckTimer),
                                    new TimerHandler(MessagesProcessDataTimer, (10 * 60 * 1000)/* 10 minutes*/, true, MessagesHelper.ProcessDataCheckTimer),
                                };

            // Every call builds a new monitor and overwrites the static field. Init runs before
            // the monitor's Name and callback are used for its 30000 ms timer.
            LoadCheckMonitor = new LoadCheckMonitor();
            LoadCheckMonitor.Init();
            processes.Add(new TimerHandler(LoadCheckMonitor.Name, (30 * 1000)/* 30 seconds*/, true, LoadCheckMonitor.ProcessDataCheckTimer));

            return processes;
        }

        /// <summary>
        /// Stays null until GetBackgroundProcesses has run.
        /// </summary>
        public static LoadCheckMonitor LoadCheckMonitor;

        public override void InitialiseSynchronisation()
        {
            ApplicationSyncProfiles.Initialise();
        }

        public override void InitialiseSynchronisationControl()
        {
            // Each synchronisation control is stored under a string name, so these five names are
            // the keys other code must use to find them.
            SynchronisationControl.AddSynchronisationControl("Full", new FullSynchronisation());
            SynchronisationControl.AddSynchronisationControl("Main", new MainSynchronisation());
            SynchronisationControl.AddSynchronisationControl("AvailableJobSet", new AvailableJobSetSynchronisation());
            SynchronisationControl.AddSynchronisationControl("JobSet", new JobSetSynchronisation());
            SynchronisationControl.AddSynchronisationControl("RequestedJobSet", new RequestedJobSetSynchronisation());
        }

        public override void InitialiseMaintenanceTasks()
        {
            // Tasks are registered by type name only, so the keys are the strings
            // "OrphanedJobSetData" and "Messages".
            Maintenance.AddMaintenanceTask(typeof(OrphanedJobSetData).Name);
            Maintenance.AddMaintenanceTask(typeof(Messages).Name);
        }

        public override void InitialiseStrategies(bool referenceDataAvailable)
        {
            // The run strategy is picked by the name "StandardRunStrategy". The Reload counterpart
            // below passes no name.
            RunActivity.Initialise("StandardRunStrategy", referenceDataAvailable);
            VehicleActivity.Initialise(referenceDataAvailable);
        }

        public override void ReloadStrategies(bool referenceDataAvailable)
        {
            RunActivity.Reload(referenceDataAvailable);
            VehicleActivity.Reload(referenceDataAvailable);
        }

        #region EPOD Menu System
        public override IFormatProvider GetEventFormatProvider()
        {
            return new EpodEventFormatProvider();
        }

        public override SoftKey MainMenuSoftKey(EventHandler function)
        {
            // The label text comes from the global translator under the key "menuJobList".
            return new SoftKey(TranslatorFactory.ForGlobal().Translate("menuJobList", "Job List"), function);
        }

        public override Menu.MenuItemSelected MainMenuSoftKeyInfo()
        {
            // Title, sentry and process controller are all given by name, so they must match the
            // names those parts are registered under.
            return new Menu.MenuItemSelected { Title = TranslatorFactory.ForGlobal().Text("JobListDefaultHeader"), Sentry = "JobListSentry", ProcessController = "JobListProcess" };
        }

        public override void AdditionalContext()
        {
            #region Vehicle Context
            // Registers a new Vehicle source as the default context entry under "VehicleID". The
            // job set entry below does the same with "InternalJobSetID".
            Vehicle vehicle = new Vehicle();
            Context.AddDefaultContext("VehicleID", "VehicleID", vehicle);
            #endregion

            CurrentJobSetDataSource currentJobSetDataSource = new CurrentJobSetDataSource();
            Context.AddDefaultContext("InternalJobSetID", "InternalJobSetID", currentJobSetDataSource);
        }
        #endregion

        public override void AddEntityCaches(EntityCacheManager cacheManager)
        {
            // All three caches use the same condition, that the application reference schema
            // exists. Each is keyed by its own ID property.
            cacheManager.Register<SJobClass, SJobClassCollection>(
                () => SyncSchema.SchemaExists(ApplicationSyncProfiles.ApplicationReference),
                jcl => jcl.JobClassID
                );

            cacheManager.Register<STaskType, STaskTypeCollection>(
                () => SyncSchema.SchemaExists(ApplicationSyncProfiles.ApplicationReference),
                sit => sit.TaskTypeID
                );

            cacheManager.Register<SItemType, SItemTypeCollection>(
                () => SyncSchema.SchemaExists(ApplicationSyncProfiles.ApplicationReference),
                sit => sit.ItemTypeID
                );
        }
        
        
        #region Telephony
        public override void ShowPhoneDialler(Form parent, bool emergencyButtonPressed)
        {
            EPODGlobals.ShowPhoneDialler(parent, emergencyButtonPressed);
        }
        #endregion

        public override IEnumerable<string> GPSBlocks()
        {
            // Because this is an iterator, these values are read when the sequence is enumerated,
            // not when GPSBlocks is called.
            string operatingSiteID = Program.BaseConfig.ActiveSettings.OperatingSite;

            // A missing user or vehicle leaves its field empty instead of throwing.
            string userID = UserAPI.PrimaryUser != null ? UserAPI.PrimaryUser.UserID : "";

            string vehicleID = string.Empty;
            if (VehicleAPI.CurrentVehicle != null)
            {
                vehicleID = VehicleAPI.CurrentVehicle.VehicleID;
            }

            string internalJobSetID = JobSetStrategy.CurrentInternalJobSetID ?? "";

            // Yields one pipe-delimited block. For example, site "S1", no user, vehicle "V7" and
            // no job set give "O|S1||V7|".
            yield return String.Format("O|{0}|{1}|{2}|{3}", operatingSiteID, userID, vehicleID, internalJobSetID);
        }

        /// <summary>
        /// Built once per type and shared by every instance. The definition runs the form's
        /// OnRefreshInfoBar on the UI thread whenever JobSetSelected fires.
        /// </summary>
        static readonly IEnumerable<EventHandlerDefinition<SynchronisationForm>> syncFormEventHandlers =
            new List<EventHandlerDefinition<SynchronisationForm>>
            {
                new EventHandlerDefinition<SynchronisationForm>(Events.Instant.JobSetSelected, synchronisationForm => synchronisationForm.OnRefreshInfoBar, ThreadType.UI)
            };
        public override IEnumerable<EventHandlerDefinition<SynchronisationForm>> SyncFormEventHandlers
        {
            get { return syncFormEventHandlers; }
        }

        /// <summary>
        /// Returns a fresh controller process on each call.
        /// </summary>
        public override IWorkFlow MenuController()
        {
            return new Processes.EpodMenuControllerProcess();
        }

        #endregion
    }
    #endregion
}
