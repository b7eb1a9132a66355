namespace Evvinia.CEApp.Processes.VehicleActivities
{
	using Evvinia.CEApp.ProcessControl;
	using Evvinia.CEApp.Processes.Events;

	/// <summary>
	/// Save the latest TrailerCheck
	/// </summary>
	public class SaveTrailerCheck : SimpleProcessControlLogic
	{
		#region implemented abstract members of ProcessControlLogicBase

		public override void Run()
		{
			var qem = this.Observer as IQuestionnaireEmbedder;
			//Record the fact that we have checked the trailer... In VehicleAPI
			VehicleActivity.VehicleAPI.RecordTrailerCheck(qem);

			var context = Context.Inferred;
			context.Add("TrailerID", VehicleActivity.VehicleAPI.CurrentTrailer.TrailerID);
			var eventData = new EventData("Trailer", VehicleActivity.VehicleAPI.CurrentTrailer.TrailerID, string.Empty, qem.SavedQuestionnaireID);
			//Record the fact that this is a trailer check
			RecordedEvent newEvent = EventRecording.Instant(EPOD.Events.Instant.TrailerCheck, eventData, context);

			IEventCollector collector = this.Observer as IEventCollector;
			if (newEvent != null && collector != null)
				collector.RecordedEvents.Add(newEvent);

			WorkflowResult = ProcessResults.CompletedSuccessfully;
		}

		#endregion
	}
}
