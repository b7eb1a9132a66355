/*
 * Guard checks that run before menu options open, and the controllers that chain them. Each
 * SentryLogic subclass tests one condition in RunSentry and sets WorkflowResult to
 * ProcessResults.Success with a branch code. Code 0 means the check passed and code 1 means it
 * failed, and a failing check also puts a UserErrorMessage on the MessageObserver. Each
 * SimpleSentryProcessController subclass passes its base constructor a list of WorkBranch entries.
 * When(n).Go<T>() picks the next step by that code, so most chains send 0 to the next check and 1
 * to DisplayMessageBoxEx, which goes on to SentryFailed. A chain passes by reaching SentryOK.
 */
using System;
using System.Data.SqlServerCe;
using Evvinia.CEApp;
using Evvinia.CEApp.Language;
using static Evvinia.CEApp.Processes.RunActivity;
using Evvinia.CEApp.Process;
using Evvinia.CEApp.ProcessControl;
using static Evvinia.CEApp.Program;
using Evvinia.EPOD;
using Evvinia.EPOD.Events;
using Evvinia.Synchronization.Client;
using BraneRio;
using static Evvinia.CEApp.Processes.UserActivity;

namespace Evvinia.CEApp.MenuScreens.Sentries
{	
	/// <remarks>Sentry for Clear Job Data Activity (Menu option)</remarks>
	internal class ClearJobDataSentry : SimpleSentryProcessController
	{	
		public override string Name
		{
			get { return "ClearJobDataSentry"; }
		}

		/// <summary>
		/// Reference schema first, then logged-off users. For example, if the schema is missing,
		/// code 1 goes to DisplayMessageBoxEx and then to SentryFailed, and the user check is never
		/// run.
		/// </summary>
		public ClearJobDataSentry() : base (
			WorkBranch.Inst<ReferenceSchemaExists>().When(0).Go<UsersMustBeLoggedOff>().When(1).Go<DisplayMessageBoxEx>(),
			WorkBranch.Inst<UsersMustBeLoggedOff>().When(0).Go<SentryOK>().When(1).Go<DisplayMessageBoxEx>(),
			WorkBranch.Inst<DisplayMessageBoxEx>().Next<SentryFailed>(),
			WorkBranch.Inst<SentryOK>(),
			WorkBranch.Inst<SentryFailed>()
		) {}
	
	}

	/// <remarks>Sentry for Change Depot Activity (Menu option)</remarks>
	internal class ChangeDepotSentry : SimpleSentryProcessController
	{
		public override string Name { get { return "ChangeDepotSentry"; } }

		/// <summary>
		/// Five checks run in a fixed order: reference schema, notifications schema, operating site
		/// data, logged-off users, then job sets for the site. The first check that returns 1 jumps
		/// to the message box, so the user sees only that check's message.
		/// </summary>
		public ChangeDepotSentry() : base(
			WorkBranch.Inst<ReferenceSchemaExists>().When(0).Go<NotificationsSchemaExists>().When(1).Go<DisplayMessageBoxEx>(),
			WorkBranch.Inst<NotificationsSchemaExists>().When(0).Go<OperatingSiteDataExists>().When(1).Go<DisplayMessageBoxEx>(),
			WorkBranch.Inst<OperatingSiteDataExists>().When(0).Go<UsersMustBeLoggedOff>().When(1).Go<DisplayMessageBoxEx>(),
			WorkBranch.Inst<UsersMustBeLoggedOff>().When(0).Go<HasExistingJobSetForOperatingSite>().When(1).Go<DisplayMessageBoxEx>(),
			WorkBranch.Inst<HasExistingJobSetForOperatingSite>().When(0).Go<SentryOK>().When(1).Go<DisplayMessageBoxEx>(),	
			WorkBranch.Inst<DisplayMessageBoxEx>().Next<SentryFailed>(),		
			WorkBranch.Inst<SentryOK>(),
			WorkBranch.Inst<SentryFailed>()
		) {}
	}


	/// <remarks>Check whether the Images Schema exists, is required</remarks>
	public class ImagesSchemaExists : SentryLogic
	{	
		/// <summary>
		/// The status is Success on both paths, and only the branch code tells the chain whether
		/// the check failed.
		/// </summary>
		public override void RunSentry()
		{
			if (SyncSchema.SchemaExists("Images"))
			{
				this.WorkflowResult = new WorkflowResults(ProcessResults.Success,0);
			}
			else
			{
				// The message is set only when the check fails, so the message box step that code
				// 1 leads to has text to show.
				base.MessageObserver.UserErrorMessage = UserErrorMessages.SchemaAbsent;
				this.WorkflowResult = new WorkflowResults(ProcessResults.Success,1);
			}
		}
	}	
	
	/// <remarks>Check whether the ImagesNonUrgent Schema exists, is required</remarks>
	public class ImagesNonUrgentSchemaExists : SentryLogic
	{	
		/// <summary>
		/// Same pattern as ImagesSchemaExists, applied to the "ImagesNonUrgent" schema name.
		/// </summary>
		public override void RunSentry()
		{
			if (SyncSchema.SchemaExists("ImagesNonUrgent"))
			{
				this.WorkflowResult = new WorkflowResults(ProcessResults.Success,0);
			}
			else
			{
				base.MessageObserver.UserErrorMessage = UserErrorMessages.SchemaAbsent;
				this.WorkflowResult = new WorkflowResults(ProcessResults.Success,1);
			}
		}
	}
	
	/// <remarks>Checks whether the JobSet Schema exists, is required</remarks>
	public class JobSetSchemaExists : SentryLogic
	{	
		/// <summary>
		/// Same pattern, applied to the "JobSet" schema, which JobListSentry and LoadCheckSentry
		/// list among their checks.
		/// </summary>
		public override void RunSentry()
		{
			if (SyncSchema.SchemaExists("JobSet"))
			{
				this.WorkflowResult = new WorkflowResults(ProcessResults.Success,0);
			}
			else
			{
				base.MessageObserver.UserErrorMessage = UserErrorMessages.SchemaAbsent;
				this.WorkflowResult = new WorkflowResults(ProcessResults.Success,1);
			}
		}
	}

	/// <remarks>Checks whether the Inventory Schema exists, is required</remarks>
	public class InventorySchemaExists : SentryLogic
	{	
		/// <summary>
		/// Same pattern, applied to the "Inventory" schema.
		/// </summary>
		public override void RunSentry()
		{
			if (SyncSchema.SchemaExists("Inventory"))
			{
				this.WorkflowResult = new WorkflowResults(ProcessResults.Success,0);
			}
			else
			{
				base.MessageObserver.UserErrorMessage = UserErrorMessages.SchemaAbsent;
				this.WorkflowResult = new WorkflowResults(ProcessResults.Success,1);
			}
		}
	}

	/// <remarks>Checks whether the AvailableJobSet Schema exists, when required</remarks>
	public class AvailableJobSetSchemaExists : SentryLogic
	{
		public override void RunSentry()
		{
			// The schema is required only for one combination: the strategy needs an available job
			// set and a scheduled user ID, and needs neither an entered run ID nor a run date. For
			// example, if RequiresEnteredRunID is true, the schema is not looked up and the check
			// passes with 0.
			if (JobSetSelectionStrategy.RequiresAvailableJobSet && JobSetSelectionStrategy.RequiresScheduledUserID && !JobSetSelectionStrategy.RequiresEnteredRunID && !JobSetSelectionStrategy.RequiresEnteredRunDate)
			{
				if (SyncSchema.SchemaExists("AvailableJobSet"))
				{
					this.WorkflowResult = new WorkflowResults(ProcessResults.Success,0);
				}
				else
				{
					base.MessageObserver.UserErrorMessage = UserErrorMessages.SchemaAbsent;
					this.WorkflowResult = new WorkflowResults(ProcessResults.Success,1);
				}
			}
			else
			{
				// Every other strategy combination passes without checking, so a missing
				// AvailableJobSet schema does no harm there.
				this.WorkflowResult = new WorkflowResults(ProcessResults.Success,0);
			}
		}
	}

	/// <remarks>Sentry for User Activity (Menu option)</remarks>
	public class UserActivitiesSentry : SimpleSentryProcessController
	{
		/// <summary>
		/// Checks local schema, reference schema, operating site selection, users schema, and users
		/// for the site, in that order. Each check after the first runs only when the one before it
		/// returned 0.
		/// </summary>
		public UserActivitiesSentry() : base (
			WorkBranch.Inst<LocalSchemaExists>().When(0).Go<ReferenceSchemaExists>().When(1).Go<DisplayMessageBoxEx>(),
			WorkBranch.Inst<ReferenceSchemaExists>().When(0).Go<OperatingSiteSelected>().When(1).Go<DisplayMessageBoxEx>(),
			WorkBranch.Inst<OperatingSiteSelected>().When(0).Go<UsersSchemaExists>().When(1).Go<DisplayMessageBoxEx>(),
			WorkBranch.Inst<UsersSchemaExists>().When(0).Go<UsersExistForOperatingSite>().When(1).Go<DisplayMessageBoxEx>(),		
			WorkBranch.Inst<UsersExistForOperatingSite>().When(0).Go<SentryOK>().When(1).Go<DisplayMessageBoxEx>(),
			WorkBranch.Inst<DisplayMessageBoxEx>().Next<SentryFailed>(),		
			WorkBranch.Inst<SentryOK>(),
			WorkBranch.Inst<SentryFailed>()
			)
		{ }

		public override string Name { get { return "UserActivitiesSentry"; } }
	}

	/// <remarks>Sentry for User Activity (Menu option) Start End event state used for logon/logoff</remarks>
	public class UserActivitiesStartEndSentry : SimpleSentryProcessController
	{
		/// <summary>
		/// A single logon check: 0 passes, and 1 shows the message and fails.
		/// </summary>
		public UserActivitiesStartEndSentry() : base (
			WorkBranch.Inst<UserMustBeLoggedOn>().When(0).Go<SentryOK>().When(1).Go<DisplayMessageBoxEx>(),
			WorkBranch.Inst<DisplayMessageBoxEx>().Next<SentryFailed>(),		
			WorkBranch.Inst<SentryOK>(),
			WorkBranch.Inst<SentryFailed>()
			)
		{ }

		public override string Name { get { return "UserActivitiesStartEndSentry"; } }
	}

	/// <remarks>Sentry for User Activity (Menu option) Use to make sure checks are performed on logon/logoff</remarks>
	public class UserActivitiesLogOnOffSentry : SimpleSentryProcessController
	{
		/// <summary>
		/// A failed logon check (code 1) leads straight to SentryOK instead of the message box. So
		/// with no one logged on this sentry passes, and the end-of-day and end-of-breaks checks
		/// apply only to a logged-on user.
		/// </summary>
		public UserActivitiesLogOnOffSentry() : base (
			WorkBranch.Inst<UserMustBeLoggedOn>().When(0).Go<EndOfDayCheck>().When(1).Go<SentryOK>(),
			WorkBranch.Inst<EndOfDayCheck>().When(0).Go<EndOfBreaksCheck>().When(1).Go<DisplayMessageBoxEx>(),
			WorkBranch.Inst<EndOfBreaksCheck>().When(0).Go<SentryOK>().When(1).Go<DisplayMessageBoxEx>(),
			WorkBranch.Inst<DisplayMessageBoxEx>().Next<SentryFailed>(),		
			WorkBranch.Inst<SentryOK>(),
			WorkBranch.Inst<SentryFailed>()
			)
		{ }

		public override string Name { get { return "UserActivitiesLogOnOffSentry"; } }
	}

	/// <remarks>Simple Sentry for User Activity (Menu option)</remarks>
	public class UserActivitiesUserLoggedOnSentry : SimpleSentryProcessController
	{
		/// <summary>
		/// A single branch with no When/Go routing, and unlike its neighbours this class does not
		/// override Name.
		/// </summary>
		public UserActivitiesUserLoggedOnSentry() : base (
			WorkBranch.Inst<UserMustBeLoggedOn>()
			)
		{ }
	}

	/// <remarks>Simple Sentry for User Activity (Menu option)</remarks>
	public class UserActivitiesUserMustEndJourneySentry : SimpleSentryProcessController
	{
		/// <summary>
		/// The logon check comes first, so CheckUserMustEndJourney runs only for a logged-on user.
		/// </summary>
		public UserActivitiesUserMustEndJourneySentry() : base (
			WorkBranch.Inst<UserMustBeLoggedOn>().When(0).Go<CheckUserMustEndJourney>().When(1).Go<DisplayMessageBoxEx>(),		
			WorkBranch.Inst<CheckUserMustEndJourney>().When(0).Go<SentryOK>().When(1).Go<DisplayMessageBoxEx>(),
			WorkBranch.Inst<DisplayMessageBoxEx>().Next<SentryFailed>(),		
			WorkBranch.Inst<SentryOK>(),
			WorkBranch.Inst<SentryFailed>()
			)
		{ }

		public override string Name { get { return "UserActivitiesUserMustEndJourneySentry"; } }

	}

	/// <remarks>Checks whether job sets already exist for the operating site</remarks>
	public class HasExistingJobSetForOperatingSite : SentryLogic
	{
		public override void RunSentry()
		{
			// Starts as false, so if the M_JobSetData table does not exist, the site counts as
			// having no job sets and the check passes.
			bool HasExistingJobSets = false;

			if (SyncSchema.TableExists("M_JobSetData"))
			{
				// The using block disposes the collection once the lookup has returned.
				using (MJobSetDataCollection mJobSetDataCollection = new MJobSetDataCollection())
				{
					HasExistingJobSets = mJobSetDataCollection.HasJobSetForOperatingSite(BaseConfig.ActiveSettings.OperatingSite);
				}
			}

			// This check is inverted compared with the schema checks: finding job sets for the
			// active operating site is the failure case (code 1).
			if (HasExistingJobSets == true)
			{
				this.MessageObserver.UserErrorMessage = UserErrorMessages.EvviNia_IM_EPOD_IM2EPODScreens_MenuScreens_HasExistingJobSetForOperatingSite;
				this.WorkflowResult = new WorkflowResults(ProcessResults.Success,1);
			}
			else
			{
				this.WorkflowResult = new WorkflowResults(ProcessResults.Success,0);
			}
		}
	}


	/// <remarks>Checks that a scheduled user is logged on</remarks>
	public class ScheduledUserLoggedOn : SentryLogic
	{
		public override void RunSentry()
		{
			// The check passes on any non-null ScheduledUser. No other property of the user is
			// looked at.
			if (UserAPI.ScheduledUser != null)
			{
				this.WorkflowResult = new WorkflowResults(ProcessResults.Success,0);
			}
			else
			{
				this.MessageObserver.UserErrorMessage = UserErrorMessages.UseSchedule;
				this.WorkflowResult = new WorkflowResults(ProcessResults.Success,1);
			}
		}
	}

	/// <remarks>Sentry for Job Start on Journey Validation</remarks>
	public class IsJourneyStartRequired : SentryLogic
	{
		public override void RunSentry()
		{
            // A new ConfigurationLoader is created on every run, so a changed "Config" value takes
            // effect the next time this check runs.
            ConfigurationLoader loader = new ConfigurationLoader("Config");

            // With "UserMustStartJourney" off, the check passes whether or not a journey is in
            // progress.
            if (loader.BoolConfigValue("UserMustStartJourney"))
            {
                if (JobSetStrategy.OnJourney)
                {
                    this.WorkflowResult = new WorkflowResults(ProcessResults.Success, 0);
                }
                else
                {
                    this.MessageObserver.UserErrorMessage = UserErrorMessages.NoStartOrEndJourney;
                    this.WorkflowResult = new WorkflowResults(ProcessResults.Success, 1);
                }
            }
            else
            {
                this.WorkflowResult = new WorkflowResults(ProcessResults.Success, 0);
            }
		}
	}

	/// <remarks>Sentry for JobList Job Start Complete on Journey Validation</remarks>
	public class CheckUserMustEndJourney : SentryLogic
	{
		public override void RunSentry()
		{
            ConfigurationLoader loader = new ConfigurationLoader("Config");

            // This is the reverse of IsJourneyStartRequired. When "EndJourneyBeforeDayCheck" is
            // on, being on a journey fails the check, and when the setting is off the check always
            // passes.
            if (loader.BoolConfigValue("EndJourneyBeforeDayCheck"))
            {
                if (JobSetStrategy.OnJourney)
                {
                    this.MessageObserver.UserErrorMessage = UserErrorMessages.EndTheJourneyFirst;
                    this.WorkflowResult = new WorkflowResults(ProcessResults.Success, 1);
                }
                else
                {
                    this.WorkflowResult = new WorkflowResults(ProcessResults.Success, 0);
                }
            }
            else
            {
                this.WorkflowResult = new WorkflowResults(ProcessResults.Success, 0);
            }
		}
	}

	/// <remarks>Sentry for JobList Job Data Success/Fail</remarks>
	internal class JobListDataExists : SentryLogic
	{
		public override void RunSentry()
		{
			// A null or empty CurrentInternalJobSetID fails with the same NoData message as an ID
			// that cannot be loaded, so the user sees no difference between the two cases.
			if (!string.IsNullOrEmpty(JobSetStrategy.CurrentInternalJobSetID))
			{
				UJobSetData uJobSetData = new UJobSetData();
				// LoadByPrimaryKey returning true is the only path to code 0. The loaded
				// UJobSetData object is not used after this.
				if (uJobSetData.LoadByPrimaryKey(JobSetStrategy.CurrentInternalJobSetID))
				{
					this.WorkflowResult = new WorkflowResults(ProcessResults.Success,0);
				}
				else
				{
					this.MessageObserver.UserErrorMessage = UserErrorMessages.NoData;
					this.WorkflowResult = new WorkflowResults(ProcessResults.Success,1);
				}
			}
			else
			{
				this.MessageObserver.UserErrorMessage = UserErrorMessages.NoData;
				this.WorkflowResult = new WorkflowResults(ProcessResults.Success,1);
			}
		}
	}

	/// <remarks>Sentry for JobList Menu option</remarks>
	internal class CheckChangingJobSetSelection : SentryLogic, IEventContext
	{
		public override void RunSentry()
		{
			// Both branches below overwrite this initial result.
			this.WorkflowResult = new WorkflowResults(ProcessResults.Success,0);

			// Every span state other than NotRunning fails the check with OutOfSequence. Passing
			// this object as the second argument is why the class implements IEventContext.
			if (EventRecording.GetSpanState(Span.ChangeJobSetSelection, this) != SpanState.NotRunning)
			{
				this.MessageObserver.UserErrorMessage = UserErrorMessages.OutOfSequence;
				this.WorkflowResult = new WorkflowResults(ProcessResults.Success,1);
			}
			else
			{
				this.WorkflowResult = new WorkflowResults(ProcessResults.Success,0);
			}
		}

		/// <summary>
		/// Returns "Internal" whatever event is passed in.
		/// </summary>
		public string GetEventContext(SpanEvent Event)
		{
			return "Internal";
		}

		/// <summary>
		/// Returns true for every event.
		/// </summary>
		public bool DeleteOnEndEvent(SpanEvent Event)
		{
			return true;
		}
	}

	/// <remarks>Sentry for JobList Menu option</remarks>
	internal class JobListSentry : SimpleSentryProcessController
	{
		/// <summary>
		/// Four checks listed as plain branches, with no When/Go routing: JobSet schema, logged-on
		/// user, span state, then job list data.
		/// </summary>
		public JobListSentry() : base (
			WorkBranch.Inst<JobSetSchemaExists>(),
			WorkBranch.Inst<UserMustBeLoggedOn>(),
			WorkBranch.Inst<CheckChangingJobSetSelection>(),
			WorkBranch.Inst<JobListDataExists>())
		{}

		public override string Name { get { return "JobListSentry"; } }
	}

	/// <remarks>Sentry for LoadCheck Menu option</remarks>

    public class LoadCheckSentry : SimpleSentryProcessController
	{
        /// <summary>
        /// Six checks listed as plain branches in this order: scheduled user, JobSet schema, span
        /// state, job list data, vehicle checks, journey start. This class does not override Name.
        /// </summary>
        public LoadCheckSentry() : base (
			WorkBranch.Inst<ScheduledUserLoggedOn>(),
			WorkBranch.Inst<JobSetSchemaExists>(),
			WorkBranch.Inst<CheckChangingJobSetSelection>(),
            WorkBranch.Inst<JobListDataExists>(),
            WorkBranch.Inst<AreVehicleChecksRequired>(),
            WorkBranch.Inst<IsJourneyStartRequired>())
		{}
	}

}
