/*
 * Holds the current vehicle and trailer and the ids last checked, saving each change to
 * AppRecording under ContextID with fixed keys so Recover can restore them. It is also the span
 * event context for breakdown and maintenance: events are grouped by ContextID, never deleted on
 * the end event, and GetSpanInfo reads their times from EventRecording. Confirming a vehicle other
 * than the last checked one clears the last-checked id.
 */
namespace Evvinia.CEApp.Processes.VehicleActivities
{
	using System;

	using Evvinia.CEApp.Processes.Events;

	public class VehicleContext : ISpanEventContext
	{
		#region Context AppRecording support

		/// <summary>
		/// Keys under ContextID in AppRecording; Recover must read the same keys.
		/// </summary>
		private const string CurrentVehicleIdKey = "VehicleID";
		private const string LastCheckedVehicleIdKey = "LastCheckedVehicleID";
		private const string CurrentTrailerIdKey = "TrailerID";
		private const string LastCheckedTrailerIdKey = "LastCheckedTrailerID";

		public Vehicle		CurrentVehicle { get; private set; }
		public string		LastCheckedVehicleId { get; private set; }
		public Trailer		CurrentTrailer { get; private set; }
		public string		LastCheckedTrailerId { get; private set; }
		public string		ContextDescription { get; private set; }
		public string		ContextID { get; private set; }

		#endregion

		#region Span console event functions

		string IEventContext.GetEventContext(SpanEvent Event)
		{
			return this.ContextID;
		}

		bool IEventContext.DeleteOnEndEvent(SpanEvent Event)
		{
			return false;
		}

		#endregion

		public VehicleContext(string ContextID, string ContextDescription)
		{
			this.ContextID = ContextID;
			this.ContextDescription = ContextDescription;
		}

		public void ConfirmVehicle(string VehicleID)
		{
			CurrentVehicle = Vehicle.Get(VehicleID);

			AppRecording.Save(ContextID, VehicleContext.CurrentVehicleIdKey, VehicleID);

			// E.g. last checked "V1": confirming "V2" sets it to empty, while confirming "V1"
			// keeps it.
			if (VehicleID != LastCheckedVehicleId)
			{
				RecordVehicleChecked(string.Empty);
			}
		}

		public void ConfirmTrailer(string TrailerID)
		{
			this.CurrentTrailer = Trailer.Get(TrailerID);

			AppRecording.Save(ContextID, VehicleContext.CurrentTrailerIdKey, TrailerID);
		}

		public void RecordVehicleChecked(string vehicleId)
		{
			this.LastCheckedVehicleId = vehicleId;

			AppRecording.Save(ContextID, LastCheckedVehicleIdKey, LastCheckedVehicleId);
		}

		public void RecordTrailerChecked(string trailerId)
		{
			this.LastCheckedTrailerId = trailerId;

			AppRecording.Save(ContextID, LastCheckedTrailerIdKey, LastCheckedTrailerId);
		}

		public void DropOffTrailer()
		{
			this.CurrentTrailer = null;
			// Saved as empty, so Recover later calls Trailer.Get with an empty id.
			AppRecording.Save(ContextID, CurrentTrailerIdKey, "");
		}

		public StartAndEndOfInfo GetSpanInfo(SpanEvent spanEvent)
		{
			EventRecording.EventCache spancache = EventRecording.GetEventsFromContext(spanEvent, this);
			// Null when no span start is cached for this context; the end time is passed as
			// cached.
			if (spancache.TimeStart != null)
			{
				return new StartAndEndOfInfo((DateTime)spancache.TimeStart, spancache.TimeEnd);
			}
			return null;
		}

		public void ClearContext()
		{
			// Sets all four values to empty and saves each.
			ConfirmVehicle(string.Empty);
			RecordVehicleChecked(string.Empty);
			ConfirmTrailer(string.Empty);
			RecordTrailerChecked(string.Empty);
		}

		public void Recover()
		{
			string vehicleId;
			// A missing key gives a null vehicle; a stored null id is fetched as empty.
			if (AppRecording.TryLoad(ContextID, VehicleContext.CurrentVehicleIdKey, out vehicleId))
				this.CurrentVehicle = Vehicle.Get(vehicleId ?? string.Empty);
			else
				this.CurrentVehicle = null;

			string trailerId;
			if (AppRecording.TryLoad(ContextID, VehicleContext.CurrentTrailerIdKey, out trailerId))
				this.CurrentTrailer = Trailer.Get(trailerId ?? string.Empty);
			else
				this.CurrentTrailer = null;

			// The TryLoad result is ignored; a missing or null id becomes empty, so the
			// last-checked ids are never null after recovery.
			AppRecording.TryLoad(ContextID, LastCheckedVehicleIdKey, out vehicleId);
			this.LastCheckedVehicleId = vehicleId ?? string.Empty;

			AppRecording.TryLoad(ContextID, LastCheckedTrailerIdKey, out trailerId);
			this.LastCheckedTrailerId = trailerId ?? string.Empty;
		}
	}
}
