namespace Evvinia.CEApp.Processes.VehicleActivities
{
	using Evvinia.CEApp.ProcessControl;
	using Evvinia.CEApp.Processes.Events;

	/// <summary>
	/// Save the latest VehicleCheck
	/// </summary>
	public class SaveQuestionnaireSummary : SimpleProcessControlLogic
	{
		#region implemented abstract members of ProcessControlLogicBase
		public override void Run()
		{
			var qem = (IQuestionnaireEmbedder)Observer;

			//Record the fact that we have checked the vehicle... In VehicleAPI
			VehicleActivity.VehicleAPI.RecordVehicleCheck(qem);

			var eventData = new EventData("Vehicle", VehicleActivity.VehicleAPI.CurrentVehicle.VehicleID, string.Empty, qem.SavedQuestionnaireID);
			//Record the fact that this is the latest instance of a VehicleCheck
			RecordedEvent newEvent = EventRecording.Instant(EPOD.Events.Instant.VehicleCheck, eventData, Context.Inferred);

			IEventCollector collector = this.Observer as IEventCollector;
			if (newEvent != null && collector != null)
				collector.RecordedEvents.Add(newEvent);

			WorkflowResult = ProcessResults.CompletedSuccessfully;
		}

		#endregion
	}
}
