/*
 * Gatekeeper workflows that decide whether a menu screen or activity may open: each sentry
 * controller builds a table of WorkBranches in which every check type sets a WorkflowResults of
 * CF_YES or CF_NO, and When/Go picks the next entry from that answer. A CF_YES chain that reaches
 * SentryOK lets the activity go ahead. Any CF_NO first sets MessageObserver.UserErrorMessage and
 * then routes to DisplayMessageBoxEx, whose Next leads to SentryFailed. The check classes read
 * shared application state such as the primary user, the current job set, the vehicle strategy and
 * its current vehicle or trailer, and configuration. Some checks read that state without null
 * checks, so they rely on an earlier branch in the same table having confirmed it.
 */
namespace Evvinia.CEApp.MenuScreens.Sentries
{
    using Evvinia.CEApp.Process;
    using Evvinia.CEApp.Language;
    using Evvinia.CEApp.Processes.UserActivities;
    using Evvinia.CEApp.ProcessControl;
    using Evvinia.CEApp.SatNavHAL;
    using Evvinia.CEApp.Processes.VehicleActivities;
    using Evvinia.CEApp.Processes;
    #region MessagesSentry

    /// <summary>
    /// Allows the messages screen only when reference data is installed, a user is logged on and at
    /// least one message is stored for that user.
    /// </summary>
    class MessagesSentry : SimpleSentryProcessController
    {
        public override string Name { get {return "MessagesSentry";} }

        public MessagesSentry()
        {
    	    // Order of checks: reference schema, then logged-on user, then MessagesExists; the
    	    // first CF_NO sends the flow to DisplayMessageBoxEx and then SentryFailed, so later
    	    // checks are skipped.
    	    flowControl = new WorkBranches
			        { 
			            // Check Reference DB is installed
                        WorkBranch.Inst<ReferenceSchemaExists>().When(WorkflowResults.CF_YES).
                            Go<UserMustBeLoggedOn>().When(WorkflowResults.CF_NO).
                            Go<DisplayMessageBoxEx>(),
                          
			            // Check the user is logged on
			            WorkBranch.Inst<UserMustBeLoggedOn>().When(WorkflowResults.CF_YES).
			                Go<MessagesExists>().When(WorkflowResults.CF_NO).
			                Go<DisplayMessageBoxEx>(),

			            // See if there are any Messages
			            WorkBranch.Inst<MessagesExists>().When(WorkflowResults.CF_YES).
			                Go<SentryOK>().When(WorkflowResults.CF_NO).
			                Go<DisplayMessageBoxEx>(),

			            // We fail
			            WorkBranch.Inst<DisplayMessageBoxEx>().Next<SentryFailed>(),

                        // We're all systems go!
                        WorkBranch.Inst<SentryOK>(),

                        // We fail
                        WorkBranch.Inst<SentryFailed>()

			        };
        }
    }
    #endregion

    #region MessagesExists
    /// <summary>
    /// Answers CF_YES when the message store holds at least one message for the current site, job
    /// set and user, otherwise CF_NO with the NOMESSAGES error.
    /// </summary>
    public class MessagesExists : SentryLogic
    {
        public override void RunSentry()
        {
            // TotalMessages opens a new LMessagesCollection on every read, so the count reflects
            // the store at the moment the sentry runs.
            if (TotalMessages > 0)
                WorkflowResult = new WorkflowResults(ProcessResults.CF_IGNORE, WorkflowResults.CF_YES);
            else
            {
                // The error text is set before the CF_NO result so that the DisplayMessageBoxEx
                // step this answer routes to has a message ready.
                MessageObserver.UserErrorMessage = UserErrorMessages.NOMESSAGES;
                WorkflowResult = new WorkflowResults(ProcessResults.CF_IGNORE, WorkflowResults.CF_NO);
            }
        }

        /// <summary>
        /// Counts messages for the current context and returns 0 when the collection cannot be read
        /// because of the one SqlCeException code handled below.
        /// </summary>
        public int TotalMessages
        {
            get
            {
                int totalCount = 0;

                try
                {
                    // With no primary user the user ID becomes an empty string rather than null,
                    // and the job set ID and operating site are coalesced the same way, so the
                    // collection always receives non-null strings.
                    var currentUser = UserActivity.UserAPI.PrimaryUser;
                    var currentUserID = (currentUser == null) ? "" : currentUser.UserID;
                    var activeJobSetID = RunActivity.JobSetStrategy.CurrentInternalJobSetID ?? "";
                    var operatingSite = Program.BaseConfig.ActiveSettings.OperatingSite ?? "";
                    // The using block disposes the collection straight after the count is read,
                    // including when the read throws.
                    using (var theIMMessages = new BraneRio.LMessagesCollection(operatingSite, activeJobSetID, currentUserID))
                    {
                        totalCount = theIMMessages.TotalMessages;
                    }
                }
                catch (System.Data.SqlServerCe.SqlCeException sce)
                {

                    // HResult is a signed int, and the hex literal is a uint above int.MaxValue;
                    // without the cast the comparison would widen both sides to long and a
                    // negative HResult would never match.
                    uint hr = (uint)sce.HResult;
                    // Only this one HResult is swallowed, which leaves totalCount at 0 so the
                    // sentry reports no messages; every other SqlCeException is rethrown with its
                    // original stack.
                    if (hr != 0x80040e37)
                        throw;
                }

                return totalCount;
            }
        }
    }
    #endregion

    #region RunActivitiesSentry

    /// <summary>
    /// Used to check if all systems are a go to start a journey
    /// </summary>
    public class RunActivitiesSentry : SimpleSentryProcessController
    {
        /// <summary>
        /// Five checks in sequence: local schema, users schema, an available job set schema, the
        /// scheduled user being logged on, and vehicle readiness through AreVehicleChecksRequired;
        /// the first CF_NO ends at DisplayMessageBoxEx and SentryFailed.
        /// </summary>
        public RunActivitiesSentry()
        {
            flowControl = new WorkBranches 
			        { 
			            // Check Local Schema installed						
			            WorkBranch.Inst<LocalSchemaExists>().When(WorkflowResults.CF_YES).
			                Go<UsersSchemaExists>().When(WorkflowResults.CF_NO).
			                Go<DisplayMessageBoxEx>(),

			            // Check Reference DB is installed
			            WorkBranch.Inst<UsersSchemaExists>().When(WorkflowResults.CF_YES).
			                Go<AvailableJobSetSchemaExists>().When(WorkflowResults.CF_NO).
			                Go<DisplayMessageBoxEx>(),

                        // Check there are some jobset to display
			            WorkBranch.Inst<AvailableJobSetSchemaExists>().When(WorkflowResults.CF_YES).
			                Go<ScheduledUserLoggedOn>().When(WorkflowResults.CF_NO).
			                Go<DisplayMessageBoxEx>(),

                        // Check to see if the primary user is logged on
			            WorkBranch.Inst<ScheduledUserLoggedOn>().When(WorkflowResults.CF_YES).
			                Go<AreVehicleChecksRequired>().When(WorkflowResults.CF_NO).
			                Go<DisplayMessageBoxEx>(),


			            WorkBranch.Inst<AreVehicleChecksRequired>().When(WorkflowResults.CF_YES).
			                Go<SentryOK>().When(WorkflowResults.CF_NO).
			                Go<DisplayMessageBoxEx>(),

			            // We fail
			            WorkBranch.Inst<DisplayMessageBoxEx>().Next<SentryFailed>(),

                        // We're all systems go!
                        WorkBranch.Inst<SentryOK>(),

                        // We fail
                        WorkBranch.Inst<SentryFailed>()
			            };
        }

        public override string Name { get { return "RunActivitiesSentry";} }

    }
    #endregion

    #region EnterRunIDSentry

    /// <summary>
    /// Gate for entering a run ID that requires only the scheduled user to be logged on.
    /// </summary>
    public class EnterRunIDSentry : SimpleSentryProcessController
    {
        /// <summary>
        /// The branch is handed to the base constructor instead of assigning flowControl with
        /// explicit When/Go routing as the other controllers do.
        /// </summary>
        public EnterRunIDSentry()
            : base( // Scheduled user must be logged on
                WorkBranch.Inst<ScheduledUserLoggedOn>())
        {
        }

    }
    #endregion

    #region StartEndJourneySentry

    /// <summary>
    /// Gate for starting or ending a journey.
    /// </summary>
    public class StartEndJourneySentry : SimpleSentryProcessController
    {
        /// <summary>
        /// Four checks are passed to the base constructor without When/Go routing: a logged-on
        /// user, the job set schema, job list data and the start-of-day rule.
        /// </summary>
        public StartEndJourneySentry()
            : base( // Primary driver must be logged on
                WorkBranch.Inst<UserMustBeLoggedOn>(),
                WorkBranch.Inst<JobSetSchemaExists>(),
                WorkBranch.Inst<JobListDataExists>(),
                WorkBranch.Inst<CheckForStartOfDay>())

        {
        }
    }
    #endregion

    #region JobSetIDSelected
    /// <summary>
    /// Answers CF_YES only when a job set has been chosen; a null or empty internal job set ID both
    /// count as none, giving CF_NO with ENTERJOBSETID.
    /// </summary>
    public class JobSetIDSelected : SentryLogic
    {
        public override void RunSentry()
        {
            if (!string.IsNullOrEmpty(RunActivity.JobSetStrategy.CurrentInternalJobSetID))
                WorkflowResult = new WorkflowResults(ProcessResults.CF_IGNORE, WorkflowResults.CF_YES);
            else
            {
                MessageObserver.UserErrorMessage = UserErrorMessages.ENTERJOBSETID;
                WorkflowResult = new WorkflowResults(ProcessResults.CF_IGNORE, WorkflowResults.CF_NO);
            }
        }
    }
    #endregion

    #region CheckForOutstandingRunNotes
    /// <summary>
    /// Answers CF_NO with RUNNOTES_REQUIRED only when the current job set notes are null; any
    /// non-null notes object passes, even one with no content.
    /// </summary>
    public class CheckForRunNotes : SentryLogic
    {
        public override void RunSentry()
        {
            if (RunActivity.JobSetStrategy.CurrentJobSetNotes == null)
            {
                MessageObserver.UserErrorMessage = UserErrorMessages.RUNNOTES_REQUIRED;
                WorkflowResult = new WorkflowResults(ProcessResults.CF_IGNORE, WorkflowResults.CF_NO);
            }
            else
                WorkflowResult = new WorkflowResults(ProcessResults.CF_IGNORE, WorkflowResults.CF_YES);
        }
    }
    #endregion

    #region RunNotesSentry

    public class RunNotesSentry : SimpleSentryProcessController
    {
        public RunNotesSentry()
        {
            // JobSetIDSelected runs before CheckForRunNotes, so notes are only examined once a job
            // set is known.
            flowControl = new WorkBranches 
			        { 
			            // Check a jobset has been selected
			            WorkBranch.Inst<JobSetIDSelected>().When(WorkflowResults.CF_YES).
			                Go<CheckForRunNotes>().When(WorkflowResults.CF_NO).
			                Go<DisplayMessageBoxEx>(),

			            // Check to see if jobset notes loaded ok
			            WorkBranch.Inst<CheckForRunNotes>().When(WorkflowResults.CF_YES).
			                Go<SentryOK>().When(WorkflowResults.CF_NO).
			                Go<DisplayMessageBoxEx>(),

			            // We fail
			            WorkBranch.Inst<DisplayMessageBoxEx>().Next<SentryFailed>(),

                        // We're all systems go!
                        WorkBranch.Inst<SentryOK>(),

                        // We fail
                        WorkBranch.Inst<SentryFailed>()
			            };
        }

        public override string Name { get { return "RunNotesSentry"; } }

    }
    #endregion

    #region SatNavSentry

    /// <summary>
    /// Gate that lets satellite navigation open only when the SatNav component reports it is
    /// installed.
    /// </summary>
    public class SatNavSentry : SimpleSentryProcessController
    {
        public override string Name { get { return "SatNavSentry"; } }

        public SatNavSentry() 
        {
            flowControl = new WorkBranches 
			        {
                        WorkBranch.Inst<SatNavInstalled>().When(WorkflowResults.CF_YES).
                            Go<SentryOK>().When(WorkflowResults.CF_NO).
                            Go<DisplayMessageBoxEx>(),

			            // We fail
			            WorkBranch.Inst<DisplayMessageBoxEx>().Next<SentryFailed>(),

                        // We're all systems go!
                        WorkBranch.Inst<SentryOK>(),

                        // We fail
                        WorkBranch.Inst<SentryFailed>()
			        };

        }

        #region Process Logic
        /// <summary>
        /// Nested inside SatNavSentry, so other tables refer to it as SatNavSentry.SatNavInstalled.
        /// </summary>
        public class SatNavInstalled : SentryLogic
        {
            public override void RunSentry()
            {
                // Reads IsInstalled from the shared SatNav.Instance each run; false gives CF_NO
                // with the SATNAV error.
                if (SatNav.Instance.IsInstalled)
                    WorkflowResult = new WorkflowResults(ProcessResults.CF_IGNORE, WorkflowResults.CF_YES);
                else
                {
                    MessageObserver.UserErrorMessage = UserErrorMessages.SATNAV;
                    WorkflowResult = new WorkflowResults(ProcessResults.CF_IGNORE, WorkflowResults.CF_NO);
                }
            }
        }
        #endregion
    }
    #endregion

    /// <summary>
    /// Used to check if all systems are a go to display menu options.
    /// </summary>
    public class VehicleMenuSentry : SimpleSentryProcessController
    {
        public override string Name { get { return "VehicleActivitiesSentry"; } }

        /// <summary>
        /// Allows the vehicle menu once reference data exists, a user is logged on, start of day is
        /// satisfied and a real vehicle strategy is active.
        /// </summary>
        public VehicleMenuSentry()
        {
    	    // CheckForStartOfDay sits before CheckVehicleStrategy, so a missing start of day is
    	    // reported before a missing strategy.
    	    flowControl = new WorkBranches 
			        { 
			            // Check Reference DB is installed
			            WorkBranch.Inst<ReferenceSchemaExists>().When(WorkflowResults.CF_YES).
			                Go<UserMustBeLoggedOn>().When(WorkflowResults.CF_NO).
			                Go<DisplayMessageBoxEx>(),

			            // Check the user is logged on
			            WorkBranch.Inst<UserMustBeLoggedOn>().When(WorkflowResults.CF_YES).
			                Go<CheckForStartOfDay>().When(WorkflowResults.CF_NO).
			                Go<DisplayMessageBoxEx>(),

			            // Check the start of day
			            WorkBranch.Inst<CheckForStartOfDay>().When(WorkflowResults.CF_YES).
			                Go<CheckVehicleStrategy>().When(WorkflowResults.CF_NO).
			                Go<DisplayMessageBoxEx>(),


			            // Check the Vehicle Strategy
			            WorkBranch.Inst<CheckVehicleStrategy>().When(WorkflowResults.CF_YES).
			                Go<SentryOK>().When(WorkflowResults.CF_NO).
			                Go<DisplayMessageBoxEx>(),

			            // We fail
			            WorkBranch.Inst<DisplayMessageBoxEx>().Next<SentryFailed>(),

                        // We're all systems go!
                        WorkBranch.Inst<SentryOK>(),

                        // We fail
                        WorkBranch.Inst<SentryFailed>()
			        };
        }


    }
    
    /// <summary>
    /// Used to check if all systems are a go to display menu options.
    /// </summary>
    public class VehicleActivitiesSentry : SimpleSentryProcessController
    {
        public override string Name { get { return "VehicleActivitiesSentry"; } }

        /// <summary>
        /// Allows a vehicle check only when a vehicle is set and a check is still due for it.
        /// </summary>
        public VehicleActivitiesSentry()
        {
    	    // VehicleMustbeSet must come first: SeeIfVehicleChecksAreRequired reads properties of
    	    // the current vehicle without a null check and depends on this branch having answered
    	    // CF_YES.
    	    flowControl = new WorkBranches 
			        { 
			            // Check that a vehicle is set
                        WorkBranch.Inst<VehicleMustbeSet>().When(WorkflowResults.CF_YES).
			                Go<SeeIfVehicleChecksAreRequired>().When(WorkflowResults.CF_NO).
			                Go<DisplayMessageBoxEx>(),

			            // Is it ok to perform a vehicle check
			            WorkBranch.Inst<SeeIfVehicleChecksAreRequired>().When(WorkflowResults.CF_YES).
			                Go<SentryOK>().When(WorkflowResults.CF_NO).
			                Go<DisplayMessageBoxEx>(),

			            // We fail
			            WorkBranch.Inst<DisplayMessageBoxEx>().Next<SentryFailed>(),

                        // We're all systems go!
                        WorkBranch.Inst<SentryOK>(),

                        // We fail
                        WorkBranch.Inst<SentryFailed>()
			        };
        }


    }
    
    /// <summary>
    /// Used to check that the vehicle is set.
    /// </summary>
    public class VehicleSetSentry : SimpleSentryProcessController
    {
        public override string Name { get { return "VehicleSetSentry"; } }

        /// <summary>
        /// Single check that a vehicle has been set in the current vehicle context.
        /// </summary>
        public VehicleSetSentry()
        {
    	    flowControl = new WorkBranches 
			        { 
			             // Check that a vehicle is set
                        WorkBranch.Inst<VehicleMustbeSet>().When(WorkflowResults.CF_YES).
			                Go<SentryOK>().When(WorkflowResults.CF_NO).
			                Go<DisplayMessageBoxEx>(),

			            // We fail
			            WorkBranch.Inst<DisplayMessageBoxEx>().Next<SentryFailed>(),

                        // We're all systems go!
                        WorkBranch.Inst<SentryOK>(),

                        // We fail
                        WorkBranch.Inst<SentryFailed>()
			        };
        }


    }
    
    #region VehicleMustbeSet

    /// <summary>
    /// Derives from SimpleProcessControlLogic and overrides Run rather than RunSentry, yet is used
    /// in the same branch tables as the SentryLogic checks.
    /// </summary>
    public class VehicleMustbeSet : SimpleProcessControlLogic
    {
        public override void Run()
        {
            // Reads the vehicle from the strategy's current vehicle context; a null vehicle gives
            // CF_NO with SCAN_VEHICLE, asking the user to scan one.
            if (VehicleActivity.VehicleStrategy.CurrentVehicleContext.CurrentVehicle != null)
                WorkflowResult = new WorkflowResults(ProcessResults.CF_IGNORE, WorkflowResults.CF_YES);
            else
            {
                MessageObserver.UserErrorMessage = UserErrorMessages.SCAN_VEHICLE;
                WorkflowResult = new WorkflowResults(ProcessResults.CF_IGNORE, WorkflowResults.CF_NO);
            }
        }
    }
    #endregion

    #region CheckForStartOfDay

    /// <summary>
    /// Enforces the start-of-day step only when the VehicleActivity configuration asks for it.
    /// </summary>
    public class CheckForStartOfDay : SimpleProcessControlLogic
    {
        public override void Run()
        {
	        // A new ConfigurationLoader is built on every run, and the EnforceStartOfDay flag is
	        // read from its VehicleActivity section.
	        ConfigurationLoader UAconfig = new ConfigurationLoader("VehicleActivity");
	        // Flag on: CF_YES only when the current user context holds StartOfDayInfo, else CF_NO
	        // with STARTOFDAY_REQUIRED; flag off: CF_YES whatever the user has done.
	        if (UAconfig.BoolConfigValue("EnforceStartOfDay"))
	        {
                WorkflowResult = new WorkflowResults(ProcessResults.CF_IGNORE, WorkflowResults.CF_YES);
                if (UserActivity.UserStrategy.CurrentUserContext.StartOfDayInfo != null)
                    WorkflowResult = new WorkflowResults(ProcessResults.CF_IGNORE, WorkflowResults.CF_YES);
                else 
			        {
                    MessageObserver.UserErrorMessage = UserErrorMessages.STARTOFDAY_REQUIRED;
				    WorkflowResult = new WorkflowResults(ProcessResults.CF_IGNORE, WorkflowResults.CF_NO);
			        }
	        }
	        else
                WorkflowResult = new WorkflowResults(ProcessResults.CF_IGNORE, WorkflowResults.CF_YES);
        }
    }
    #endregion

    #region CheckVehicleStrategy

    /// <summary>
    /// Fails when the vehicle features run under NoVehicleStrategy.
    /// </summary>
    public class CheckVehicleStrategy : SimpleProcessControlLogic
    {
        public override void Run()
        {
            // The as-cast yields null for any other strategy type and also for a null strategy, so
            // only an actual NoVehicleStrategy instance gives CF_NO with STRATEGY.
            if (VehicleActivity.VehicleStrategy as NoVehicleStrategy != null)
            {
                    MessageObserver.UserErrorMessage = UserErrorMessages.STRATEGY;
				    WorkflowResult = new WorkflowResults(ProcessResults.CF_IGNORE, WorkflowResults.CF_NO);
            }
            else
                WorkflowResult = new WorkflowResults(ProcessResults.CF_IGNORE, WorkflowResults.CF_YES);
        }
    }
    #endregion

    #region SeeIfVehicleChecksAreRequired
    /// <summary>
    /// Here CF_YES means a check should be performed; both "checks not needed" and "already
    /// checked" answer CF_NO with their own messages, the reverse sense of
    /// AreVehicleChecksRequired.
    /// </summary>
    public class SeeIfVehicleChecksAreRequired : SimpleProcessControlLogic
    {
        public override void Run()
        {
			// The comparison with "N" is exact and case-sensitive; for example a vehicle flagged
			// "Y" still gives CF_NO with VEHICLE_CHECKS_NO when UsingOwnVehicle is true, while "n"
			// or null falls through to the already-checked test.
			if (VehicleActivity.VehicleStrategy.CurrentVehicleContext.CurrentVehicle.VehicleChecksRequired == "N" || VehicleActivity.VehicleAPI.UsingOwnVehicle)
                {
					MessageObserver.UserErrorMessage = UserErrorMessages.VEHICLE_CHECKS_NO;
				    WorkflowResult = new WorkflowResults(ProcessResults.CF_IGNORE, WorkflowResults.CF_NO);
                }
            else if (VehicleActivity.VehicleStrategy.VehicleAlreadyChecked(VehicleActivity.VehicleStrategy.CurrentVehicleContext.CurrentVehicle))
            {
                MessageObserver.UserErrorMessage = UserErrorMessages.VEHICLE_ALREADY_CHECKED;
                WorkflowResult = new WorkflowResults(ProcessResults.CF_IGNORE, WorkflowResults.CF_NO);
            }
            else
                WorkflowResult = new WorkflowResults(ProcessResults.CF_IGNORE, WorkflowResults.CF_YES);

        }
    }
    #endregion

    #region TrailerActivitiesSentry

    /// <summary>
    /// Used to check if all systems are a go to display menu options.
    /// </summary>
    public class TrailerActivitiesSentry : SimpleSentryProcessController
    {
        public override string Name { get { return "TrailerActivitiesSentry"; } }

        public TrailerActivitiesSentry()
        {
    	    // TrailerMustbeSet precedes SeeIfTrailerChecksAreRequired, which reads the current
    	    // trailer without a null check.
    	    flowControl = new WorkBranches 
			        { 
			            // Check that a trailer is set
			            WorkBranch.Inst<TrailerMustbeSet>().When(WorkflowResults.CF_YES).
			                Go<SeeIfTrailerChecksAreRequired>().When(WorkflowResults.CF_NO).
			                Go<DisplayMessageBoxEx>(),

			            // Is it ok to perform a trailer check
			            WorkBranch.Inst<SeeIfTrailerChecksAreRequired>().When(WorkflowResults.CF_YES).
			                Go<SentryOK>().When(WorkflowResults.CF_NO).
			                Go<DisplayMessageBoxEx>(),

			            // We fail
			            WorkBranch.Inst<DisplayMessageBoxEx>().Next<SentryFailed>(),

                        // We're all systems go!
                        WorkBranch.Inst<SentryOK>(),

                        // We fail
                        WorkBranch.Inst<SentryFailed>()

			        };
        }


    }

    /// <summary>
    /// Used to check that the trailer is set.
    /// </summary>
    public class TrailerSetSentry : SimpleSentryProcessController
    {
        public override string Name { get { return "TrailerSetSentry"; } }

        public TrailerSetSentry()
        {
    	    // Single check that a trailer has been set in the current vehicle context.
    	    flowControl = new WorkBranches 
			        { 
			             // Check that a trailer is set
                        WorkBranch.Inst<TrailerMustbeSet>().When(WorkflowResults.CF_YES).
			                Go<SentryOK>().When(WorkflowResults.CF_NO).
			                Go<DisplayMessageBoxEx>(),

			            // We fail
			            WorkBranch.Inst<DisplayMessageBoxEx>().Next<SentryFailed>(),

                        // We're all systems go!
                        WorkBranch.Inst<SentryOK>(),

                        // We fail
                        WorkBranch.Inst<SentryFailed>()
			        };
        }


    }

    #endregion

    #region TrailerMustbeSet

    public class TrailerMustbeSet : SimpleProcessControlLogic
    {
        public override void Run()
        {
            // The trailer is read from the same current vehicle context as the vehicle; null gives
            // CF_NO with SCAN_TRAILER.
            if (VehicleActivity.VehicleStrategy.CurrentVehicleContext.CurrentTrailer != null)
                WorkflowResult = new WorkflowResults(ProcessResults.CF_IGNORE, WorkflowResults.CF_YES);
            else
            {
                MessageObserver.UserErrorMessage = UserErrorMessages.SCAN_TRAILER;
                WorkflowResult = new WorkflowResults(ProcessResults.CF_IGNORE, WorkflowResults.CF_NO);
            }
        }
    }
    #endregion

    #region SeeIfTrailerChecksAreRequired
    public class SeeIfTrailerChecksAreRequired : SimpleProcessControlLogic
    {
        public override void Run()
        {
			// Unlike the vehicle version there is no UsingOwnVehicle exemption; only an exact "N"
			// flag skips trailer checks.
			if (VehicleActivity.VehicleStrategy.CurrentVehicleContext.CurrentTrailer.VehicleChecksRequired == "N")
                {
					MessageObserver.UserErrorMessage = UserErrorMessages.TRAILER_CHECKS_NO;
				    WorkflowResult = new WorkflowResults(ProcessResults.CF_IGNORE, WorkflowResults.CF_NO);
                }
            else if (VehicleActivity.VehicleStrategy.TrailerAlreadyChecked(VehicleActivity.VehicleStrategy.CurrentVehicleContext.CurrentTrailer))
            {
                MessageObserver.UserErrorMessage = UserErrorMessages.TRAILER_ALREADY_CHECKED;
                WorkflowResult = new WorkflowResults(ProcessResults.CF_IGNORE, WorkflowResults.CF_NO);
            }
            else
                WorkflowResult = new WorkflowResults(ProcessResults.CF_IGNORE, WorkflowResults.CF_YES);

        }
    }
    #endregion

    #region AreVehicleChecksRequired
    /// <summary>
    /// Here CF_YES means the run may start, so checks that are not needed or already done both
    /// pass; CF_NO comes only when no vehicle is selected or a required check is still outstanding.
    /// </summary>
    public class AreVehicleChecksRequired : SentryLogic
    {
        public override void RunSentry()
        {
            // Tested first, so when VehiclesUsed is false the answer is CF_YES even with no
            // current vehicle and none of the later tests run.
            if (!VehicleActivity.VehicleAPI.VehiclesUsed)
                // We don't need a vehicle so we're OK to proceed
                WorkflowResult = new WorkflowResults(ProcessResults.CF_IGNORE, WorkflowResults.CF_YES);
						
			else if (VehicleActivity.VehicleAPI.CurrentVehicle == null)
			{
                 // Reads the vehicle from VehicleAPI.CurrentVehicle rather than the strategy's
                 // vehicle context; a null vehicle gives CF_NO with SCAN_VEHICLE before any of its
                 // properties are read.
                 MessageObserver.UserErrorMessage = UserErrorMessages.SCAN_VEHICLE;
                 WorkflowResult = new WorkflowResults(ProcessResults.CF_IGNORE, WorkflowResults.CF_NO);
			}
			else if (VehicleActivity.VehicleAPI.CurrentVehicle.VehicleChecksRequired == "N" || VehicleActivity.VehicleAPI.UsingOwnVehicle)
				// VC not required so, we're OK to proceed
				WorkflowResult = new WorkflowResults(ProcessResults.CF_IGNORE, WorkflowResults.CF_YES);
			
			else if (VehicleActivity.VehicleStrategy.VehicleAlreadyChecked(VehicleActivity.VehicleAPI.CurrentVehicle))
				// The vehicle has already been checked so we're OK to proceed
				WorkflowResult = new WorkflowResults(ProcessResults.CF_IGNORE, WorkflowResults.CF_YES);

			else 
			{
				// We need to endup here so that we go back to the vehicle choice screen if cancelled
				MessageObserver.UserErrorMessage = UserErrorMessages.CONFIRM_OUTSTANDING_VEHICLE_CHECKS;
				// The one case that fails with a vehicle present: it is in use, its flag is not
				// exactly "N", it is not the user's own vehicle and the strategy reports it
				// unchecked.
				WorkflowResult = new WorkflowResults(ProcessResults.CF_IGNORE, WorkflowResults.CF_NO);
			}
        }
    }
    #endregion
}
