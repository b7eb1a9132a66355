/*
 * Runs a vehicle check as an embedded questionnaire. The questionnaire type is read from the
 * VehicleChecks configuration, and the user, vehicle and system information sources feed it. The
 * work branches run embed, then save the questionnaire, then SaveQuestionnaireSummary, which ends
 * the flow. Events raised during the check are gathered in RecordedEvents.
 * CapturedVehicleCheckStatus holds the P/F result.
 */
namespace Evvinia.CEApp.Processes.VehicleActivities
{
	using System;
	using System.Collections.Generic;

	using Evvinia.CEApp.DataSources;
	using Evvinia.CEApp.ProcessControl;
	using Evvinia.CEApp.Processes.Events;
	using Evvinia.CEApp.Processes.UserActivities;
	using User = Evvinia.CEApp.DataSources.User;


	public class VehicleChecksProcess : QuestionnaireEmbedderTaskProcessBase, IEventCollector
	{
		#region EventCollector members
		// Seems natural for the process to get the EventCollection facility to implement its own events
		readonly List<RecordedEvent> recordedEvents;

		public List<RecordedEvent> RecordedEvents
		{
			get { return recordedEvents; }
		}

		#endregion

		/// <summary>
		/// The vehicle status (P/F) as taken from the Questionnaire
		/// </summary>
		/// <value>The captured vehicle check status.</value>
		public string CapturedVehicleCheckStatus { get; set; }

		#region construct / create

		public VehicleChecksProcess()
		{
			// The list is created once per process and exposed through RecordedEvents for
			// IEventCollector.
			recordedEvents = new List<RecordedEvent>();

			var branches = new Process.WorkBranches();
			branches.Add(Process.WorkBranch.Inst<EmbedStandardQuestionnaireProcess>().Next<SaveStandardQuestionnaireProcess>());
			// SaveQuestionnaireSummary is the last step here, where the trailer check ends with
			// SaveTrailerCheck.
			branches.Add(Process.WorkBranch.Inst<SaveStandardQuestionnaireProcess>().Next<SaveQuestionnaireSummary>());
			branches.Add(Process.WorkBranch.Inst<SaveQuestionnaireSummary>());
			this.flowControl = branches;
		}

		#endregion

		#region QuestionnaireEmbedderTaskProcessBase overrides

		public override string Type
		{
			// Read from configuration on each access; empty when no questionnaire is configured.
			get { return new ConfigurationLoader(ConfigurationLoader.GroupName.VehicleChecks).Get("Questionnaire", String.Empty); }
		}

		public override string Version
		{
			get { return String.Empty; }
		}

		public override IEnumerable<IDataInterchange> DataSources
		{
			get
			{
				yield return new User();
				yield return new Evvinia.CEApp.DataSources.Vehicle();
				yield return new SystemInformation();
			}
		}

		/// <summary>
		/// Update and Loading do nothing for this process.
		/// </summary>
		public override void Update(IProcessControlUI f)
		{
		}

		public override void Loading(IProcessControlUI f)
		{
		}

		public override Menu.MenuItem PreferredMenuItem()
		{
			// No menu item of its own.
			return null;
		}
		#endregion

	}
}
