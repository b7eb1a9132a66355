/*
 * Runs a trailer check as an embedded questionnaire. The questionnaire type is read from the
 * TrailerChecks configuration, and user, vehicle and system data sources feed it. The work
 * branches run embed, then save the questionnaire, then SaveTrailerCheck. Events raised during the
 * check are gathered in RecordedEvents.
 */
namespace Evvinia.CEApp.Processes.VehicleActivities
{
	using System;
	using System.Collections.Generic;

	using Evvinia.CEApp.ProcessControl;
	using Evvinia.CEApp.Processes.Events;
	using Evvinia.CEApp.DataSources;
	using Evvinia.CEApp.Processes.UserActivities;
	using User = Evvinia.CEApp.DataSources.User;


	public class TrailerChecksProcess : QuestionnaireEmbedderTaskProcessBase, IEventCollector
	{
		readonly List<RecordedEvent> recordedEvents;

		public List<RecordedEvent> RecordedEvents
		{
			get { return recordedEvents; }
		}

		public TrailerChecksProcess()
		{
			recordedEvents = new List<RecordedEvent>();

			var branches = new Process.WorkBranches();
			// Each branch names its successor; SaveTrailerCheck has no Next, so it ends the flow.
			branches.Add(Process.WorkBranch.Inst<EmbedStandardQuestionnaireProcess>().Next<SaveStandardQuestionnaireProcess>());
			branches.Add(Process.WorkBranch.Inst<SaveStandardQuestionnaireProcess>().Next<SaveTrailerCheck>());
			branches.Add(Process.WorkBranch.Inst<SaveTrailerCheck>());
			this.flowControl = branches;
		}

		#region implemented abstract members of QuestionnaireEmbedderTaskProcessBase

		public override string Type
		{
			// Read from configuration on each access; empty when no questionnaire is configured.
			get { return new ConfigurationLoader(ConfigurationLoader.GroupName.TrailerChecks).Get("Questionnaire", String.Empty); }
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
