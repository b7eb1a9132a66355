/*
 * Keeps the driver's current vehicle and trailer, records vehicle, trailer and fuel checks, and
 * decides whether a new check is due. The record methods stamp the check time, the pass/fail
 * status and the saved questionnaire id onto the current vehicle or trailer and save it. Vehicle
 * and trailer checks also mark that id as last checked in the shared VehicleContext.
 * VehicleAlreadyChecked and TrailerAlreadyChecked compare against that id and the Latest*Check
 * times. RecoverContext reloads the context from AppRecording and rebuilds those times from the
 * newer of the recorded event and the stored record.
 */
#region System
using System;
using System.Collections.Generic;
using System.Linq;
#endregion

namespace Evvinia.CEApp.Processes.VehicleActivities
{
	using EntitySpaces.Interfaces;

	using BraneRio;

	using Evvinia.CEApp.ConcreteMenuItems;
	using Evvinia.CEApp.Forms.Questionnaire;
	using Evvinia.CEApp.Menu;
	using Evvinia.CEApp.Processes.UserActivities;
	using Evvinia.Synchronization.Client;

	//Concrete VehicleStrategy
	public class StandardVehicleStrategy : IVehicleStrategy, IVehicleAPI
	{
		#region Strategy stuff
		/// <summary>
		/// The one VehicleContext behind CurrentVehicle, CurrentTrailer and the last-checked ids;
		/// its ContextID "StandardVehicleStrategy" is the key group AppRecording saves them under.
		/// </summary>
		readonly VehicleContext standardVehicleContext;

		protected string Name
		{
			get { return this.GetType().Name; }
		}

		public StandardVehicleStrategy()
		{
			// The translator is looked up by the runtime type name, so a subclass reads its own
			// texts.
			var translator = TranslatorFactory.ForName(this.Name);
			standardVehicleContext = new VehicleContext("StandardVehicleStrategy", translator.Text("VehicleContextDescription"));

			this.HeaderTextFormat = translator.Text("HeaderTextFormat");
			this.ConfirmBreakDownHeaderTextFormat = translator.Text("ConfirmBreakDownHeaderTextFormat");
			this.ConfirmAccidentHeaderTextFormat = translator.Text("ConfirmAccidentHeaderTextFormat");
			this.ConfirmMaintenanceHeaderTextFormat = translator.Text("ConfirmMaintenanceHeaderTextFormat");
		}

		public string HeaderTextFormat { get; private set; }
		public string ConfirmBreakDownHeaderTextFormat { get; private set; }
		public string ConfirmAccidentHeaderTextFormat { get; private set; }
		public string ConfirmMaintenanceHeaderTextFormat { get; private set; }

		private string CalculateVehicleCheckStatus(IEnumerable<IQuestion> questions)
		{
			// Only answers whose RecordedValue is a QuestionnaireOption count; null or non-option
			// answers drop out through OfType.
			var answered = questions.Select(q => q.RecordedValue).OfType<QuestionnaireOption>();
			var failed = answered.Any(o => o.Group == "fail");

			// Any option in group "fail" gives "F", otherwise "P"; e.g. options in groups pass,
			// pass, fail give "F", and a questionnaire with no option answers gives "P".
			return failed ? "F" : "P";
		}

		/// <summary>
		/// Needs a current vehicle: it sets the in-memory time, saves the record, then marks this
		/// vehicle id as last checked.
		/// </summary>
		public void RecordVehicleCheck(IQuestionnaireSummary questionnaireSummary)
		{
			this.LatestVehicleCheck = questionnaireSummary.When;
			CurrentVehicle.LastVehicleCheck = questionnaireSummary.When;
			CurrentVehicle.LastVehicleCheckStatus = CalculateVehicleCheckStatus(questionnaireSummary.CompletedQuestionnaire);
			CurrentVehicle.CapturedQuestionaireID = questionnaireSummary.SavedQuestionnaireID;
			CurrentVehicle.Save();

			// Marking the id keeps differentVehicle false in NeedToCheck, so later login,
			// start-of-day and break times are compared with this real check time.
			CurrentVehicleContext.RecordVehicleChecked(CurrentVehicleContext.CurrentVehicle.VehicleID);
		}

		public void RecordTrailerCheck(IQuestionnaireSummary questionnaireSummary)
		{
			this.LatestTrailerCheck = questionnaireSummary.When;
			CurrentTrailer.LastTrailerCheck = questionnaireSummary.When;
			CurrentTrailer.LastTrailerCheckStatus = CalculateVehicleCheckStatus(questionnaireSummary.CompletedQuestionnaire);
			CurrentTrailer.CapturedQuestionaireID = questionnaireSummary.SavedQuestionnaireID;
			CurrentTrailer.Save();

			CurrentVehicleContext.RecordTrailerChecked(CurrentVehicleContext.CurrentTrailer.TrailerID);

		}

		public DateTime? LatestVehicleCheck { get; set; }

		public DateTime? LatestTrailerCheck { get; set; }

		public void RecordFuelTaken(IQuestionnaireSummary questionnaireSummary)
		{
			VehicleActivity.VehicleAPI.CurrentVehicle.LastFueledDate = questionnaireSummary.When;
			VehicleActivity.VehicleAPI.CurrentVehicle.CapturedFuelQuestionnaireID = questionnaireSummary.SavedQuestionnaireID;
			VehicleActivity.VehicleAPI.CurrentVehicle.Save();
		}

		public VehicleContext CurrentVehicleContext
		{
			get { return standardVehicleContext; }
		}

		public void RecoverContext()
		{
			// Recovery runs only when recording is available and the M_Vehicle table exists;
			// otherwise the context and the latest check times keep their values.
			if (AppRecording.Available &&
			    SyncSchema.TableExists("M_Vehicle"))
			{
				standardVehicleContext.Recover();

				if (CurrentVehicle != null)
				{
					var latestVehicleCheck = EventRecording.GetLatestEvent(EPOD.Events.Instant.VehicleCheck);
					// The event time wins only if the event's Additional1 equals the current
					// VehicleID and it is no older than the stored LastVehicleCheck; e.g. event
					// 09:00 against stored 08:30 gives 09:00, and an event for another vehicle
					// falls back to the stored value, which may be null.
					if (latestVehicleCheck != null &&
					    latestVehicleCheck.Additional1 == CurrentVehicle.VehicleID &&
					    (CurrentVehicle.LastVehicleCheck == null ||
					     (latestVehicleCheck.EventTime >= CurrentVehicle.LastVehicleCheck)))
					{
						this.LatestVehicleCheck = latestVehicleCheck.EventTime;
					}
					else
					{
						this.LatestVehicleCheck = CurrentVehicle.LastVehicleCheck;
					}
				}

				if (CurrentTrailer != null)
				{
					// Same rule as for the vehicle, using the TrailerCheck event and TrailerID.
					var latestTrailerCheck = EventRecording.GetLatestEvent(EPOD.Events.Instant.TrailerCheck);
					if (latestTrailerCheck != null &&
						latestTrailerCheck.Additional1 == CurrentTrailer.TrailerID &&
						(CurrentTrailer.LastTrailerCheck == null ||
						 (latestTrailerCheck.EventTime >= CurrentTrailer.LastTrailerCheck)))
					{
						this.LatestTrailerCheck = latestTrailerCheck.EventTime;
					}
					else
					{
						this.LatestTrailerCheck = CurrentTrailer.LastTrailerCheck;
					}
				}
			}
		}

		public bool ValidateVehicleID(INewVehicleSource source)
		{
			var vehicleQuery = new MVehicleQuery();
			// CountAll turns the query into a row count, so true means at least one M_Vehicle row
			// has the source's VehicleID.
			vehicleQuery.es.CountAll = true;
			vehicleQuery.Where(vehicleQuery.VehicleID == source.VehicleID);

			var count = (int)vehicleQuery.ExecuteScalar();
			return (count > 0);
		}

		public bool VehicleAlreadyChecked(Vehicle vehicle)
		{
			var config = new ConfigurationLoader("VehicleChecks");

			// After ConfirmVehicle switches vehicle, the last-checked id is empty, so every
			// vehicle counts as different until a check is recorded.
			var differentVehicle = (vehicle.VehicleID != standardVehicleContext.LastCheckedVehicleId);

			var needToCheck = NeedToCheck(config, LatestVehicleCheck, differentVehicle);
			var alreadyChecked = (!needToCheck);
			return alreadyChecked;
		}

		public bool TrailerAlreadyChecked(Trailer trailer)
		{
			var config = new ConfigurationLoader("TrailerChecks");

			var differentTrailer = (trailer.TrailerID != standardVehicleContext.LastCheckedTrailerId);

			var needToCheck = NeedToCheck(config, LatestTrailerCheck, differentTrailer);
			var alreadyChecked = (!needToCheck);
			return alreadyChecked;
		}

		/// <summary>
		/// Returns true when there is no check time at all; otherwise ORs the configured rules,
		/// each of which can only turn need on.
		/// </summary>
		private static bool NeedToCheck(ConfigurationLoader config, DateTime? latestVehicleCheckTime, bool differentVehicle)
		{
			if (latestVehicleCheckTime == null) return true;

			var need = false;

			//See if there's an hours limit
			var hoursLimit = config.IntConfigValue("ForceCheckAtLeastEveryNHours", 0);
			// A limit of 0, the default, turns the hours rule off; e.g. limit 12 and a check at
			// 06:00 UTC gives need at 18:00 UTC or later.
			if (hoursLimit > 0)
			{
				// Uses the real check time even for a different vehicle, so the hours rule ignores
				// vehicle changes.
				need |= (latestVehicleCheckTime.Value.AddHours(hoursLimit) <= Evvinia.CEApp.Clock.UtcNow);
			}

			// DateTime.MinValue makes every login, start-of-day or break end count as after the
			// check when the vehicle differs.
			var lastVehicleCheckTime = differentVehicle ? DateTime.MinValue : latestVehicleCheckTime.Value;

			var userContext = UserActivity.UserStrategy.CurrentUserContext;
			//See if we need to have checked after login
			if ((userContext.LogonInfo != null) &&
			    (userContext.LogonInfo.UtcStartedAt >= lastVehicleCheckTime))
			{
				need |= config.BoolConfigValue("ForceCheckAfterLogin");
			}

			//See if we need to have checked after StartOfDay
			if ((userContext.StartOfDayInfo != null) &&
			    (userContext.StartOfDayInfo.UtcStartedAt >= lastVehicleCheckTime))
			{
				need |= config.BoolConfigValue("ForceCheckAfterStartOfDay");
			}

			// ForceCheckAfterXX for all breaks with XX from config
			foreach (var spanEvent in SpanEvent.BreakTypes)
			{
				var info = userContext.GetSpanInfo(spanEvent);
				if (info != null &&
					info.UtcEndedAt >= lastVehicleCheckTime)
				{
					// The config key is built from the break type, e.g. "ForceCheckAfter" plus
					// spanEvent.Name.
					need |= config.BoolConfigValue("ForceCheckAfter" + spanEvent.Name);
				}
			}
			return need;
		}

		public bool IgnoreAssignedVehicleID { get; set; }

		public void ClearCurrentVehicleData()
		{
			standardVehicleContext.ClearContext();
		}
		#endregion

		#region Vehicle API

		public bool VehiclesUsed
		{
			// Always true for this strategy.
			get { return true; }
		}

		public Vehicle CurrentVehicle
		{
			get { return standardVehicleContext.CurrentVehicle; }
		}

		Vehicle scheduledVehicle;
		public Vehicle ScheduledVehicle
		{
			get
			{
				// The scheduled vehicle is cached and fetched again only when the job set's
				// scheduled id changes; a null id clears the cache.
				var sched = RunActivity.JobSetStrategy.ScheduledVehicleId;
				if (sched == null)
				{
					scheduledVehicle = null;
				}
				else if (scheduledVehicle == null || scheduledVehicle.VehicleID != sched)
				{
					scheduledVehicle = Vehicle.Get(sched);
				}
				return scheduledVehicle;
			}
		}

		public Trailer CurrentTrailer
		{
			get { return standardVehicleContext.CurrentTrailer; }
		}

		Trailer scheduledTrailer;
		public Trailer ScheduledTrailer
		{
			get
			{
				var sched = RunActivity.JobSetStrategy.ScheduledTrailerId;
				if (sched == null)
				{
					scheduledTrailer = null;
				}
				else if (scheduledTrailer == null || scheduledTrailer.TrailerID != sched)
				{
					scheduledTrailer = Trailer.Get(sched);
				}
				return scheduledTrailer;
			}
		}

		public string AvailableOwnVehicleId
		{
			get
			{
				var OwnVehicleId = UserActivity.UserStrategy.CurrentUserContext.CurrentUser.OwnVehicleId;
				// Returns the user's own vehicle id only when an M_Vehicle row with that id
				// exists, else null.
				if (OwnVehicleId == null) return null;

				MVehicleQuery vehicleQuery = new MVehicleQuery();
				vehicleQuery.Where(vehicleQuery.VehicleID == OwnVehicleId);
				vehicleQuery.es.CountAll = true;

				int count = (int)vehicleQuery.ExecuteScalar();
				if (count <= 0) return null;

				return OwnVehicleId;
			}
		}

		public bool UsingOwnVehicle
		{
			get
			{
				// False as soon as any part is null; the ids are compared ignoring case.
				return (standardVehicleContext.CurrentVehicle != null &&
						standardVehicleContext.CurrentVehicle.VehicleID != null &&
						UserActivity.UserStrategy.CurrentUserContext.CurrentUser != null &&
						UserActivity.UserStrategy.CurrentUserContext.CurrentUser.OwnVehicleId != null &&
						standardVehicleContext.CurrentVehicle.VehicleID.Equals(UserActivity.UserStrategy.CurrentUserContext.CurrentUser.OwnVehicleId, StringComparison.InvariantCultureIgnoreCase)
						);
			}
		}

		/// <summary>
		/// Loads the single newest event of this type across all vehicles and returns it only if
		/// its VehicleID is the current vehicle's, so a newer event for another vehicle gives null.
		/// </summary>
		CEvents GetLatestVehicleEvent(string eventName)
		{
			if (VehicleActivity.VehicleAPI.CurrentVehicle == null)
				return null;

			var query = new CEventsQuery("e");
			query.SelectAll()
				.Where(query.EventType == eventName)
				.OrderBy(query.EventTime, EntitySpaces.DynamicQuery.esOrderByDirection.Descending);
			query.es.Top = 1;

			var row = new CEvents();
			var loaded = row.Load(query);
			if (loaded && row.VehicleID == VehicleActivity.VehicleAPI.CurrentVehicle.VehicleID)
				return row;

			return null;
		}

		public DateTime? LatestEventTime(string eventName)
		{
			// Null when there is no current vehicle or the newest event of this type is for
			// another vehicle.
			var row = this.GetLatestVehicleEvent(eventName);

			if (row != null)
				return row.EventTime;

			return null;
		}

		public Guid? LatestEventQuestionnaireId(string eventName)
		{
			// Null in the same cases as LatestEventTime.
			var row = this.GetLatestVehicleEvent(eventName);

			if (row != null)
				return row.QuestionnaireID;

			return null;
		}
		#endregion
	}
}
