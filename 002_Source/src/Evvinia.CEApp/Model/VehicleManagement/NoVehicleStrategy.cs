/*
 * Stands in for the vehicle strategy and vehicle API when no vehicle is involved: each member does
 * nothing or returns a fixed value, so callers get answers without any vehicle state. Lookups of
 * vehicles, trailers, contexts, header formats and event data give null, the "used" and
 * own-vehicle flags give false, and the validation and already-checked queries give true.
 * LatestVehicleCheck and LatestTrailerCheck are the only members that keep a value between calls.
 */
using System;
using Evvinia.CEApp.ConcreteMenuItems;
using Evvinia.EPOD.Events;
using Evvinia.CEApp.Processes.Events;
using EntitySpaces.Interfaces;
using Evvinia.CEApp.DataSources;

namespace Evvinia.CEApp.Processes.VehicleActivities
{
    public class NoVehicleStrategy : IVehicleStrategy, IVehicleAPI
    {
        /// <summary>
        /// Has no context to rebuild, so it returns at once.
        /// </summary>
        public void RecoverContext()
        {
            return;
        }
        #region IVehicleStrategy Members

        public string HeaderTextFormat
        {
            get { return null; }
        }

        public string ConfirmBreakDownHeaderTextFormat
        {
            get { return null; }
        }

        public string ConfirmAccidentHeaderTextFormat
        {
            get { return null; }
        }

        public string ConfirmMaintenanceHeaderTextFormat
        {
            get { return null; }
        }

        public VehicleContext CurrentVehicleContext
        {
            get { return null; }
        }

        /// <summary>
        /// Any source, whatever ID it holds, passes validation.
        /// </summary>
        public bool ValidateVehicleID(INewVehicleSource source)
        {
            return true;
        }

        /// <summary>
        /// Answers true for any argument, null included, so every vehicle counts as already
        /// checked.
        /// </summary>
        public bool VehicleAlreadyChecked(Vehicle vehicle)
        {
            return true;
        }

        public bool TrailerAlreadyChecked(Trailer trailer)
        {
            return true;
        }

        #endregion

        #region IVehicleAPI Members

        /// <summary>
        /// Reads as true whatever was last assigned, because the setter discards its value.
        /// </summary>
        public bool IgnoreAssignedVehicleID { get { return true; } set {} }
        public void ClearCurrentVehicleData()
        {
        }

        /// <summary>
        /// Plain auto-property: holds whatever a caller sets and starts as null; none of the Record
        /// methods here update it.
        /// </summary>
        public DateTime? LatestVehicleCheck { get; set; }

        public DateTime? LatestTrailerCheck { get; set; }

        /// <summary>
        /// The three Record methods ignore their summary, so nothing is stored and the Latest
        /// properties stay unchanged.
        /// </summary>
        public void RecordFuelTaken(Evvinia.CEApp.Processes.IQuestionnaireSummary questionnaireSummary)
        {
        }

        public void RecordVehicleCheck(Evvinia.CEApp.Processes.IQuestionnaireSummary questionnaireSummary)
        {
        }

        public void RecordTrailerCheck(Evvinia.CEApp.Processes.IQuestionnaireSummary questionnaireSummary)
        {
        }

        /// <summary>
        /// Yields null for every event name, so callers see no earlier event and no questionnaire
        /// ID.
        /// </summary>
        public System.DateTime? LatestEventTime(string eventName)
        {
            return null;
        }

        public System.Guid? LatestEventQuestionnaireId(string eventName)
        {
            return null;
        }

        public bool VehiclesUsed
        {
            get { return false; }
        }

        public Vehicle CurrentVehicle
        {
            get { return null;  }
        }

        public Vehicle ScheduledVehicle
        {
            get { return null; }
        }

        public Trailer CurrentTrailer
        {
            get { return null; }
        }

        public Trailer ScheduledTrailer
        {
            get { return null; }
        }

        public Vehicle LastCheckedVehicle
        {
            get { return null; }
        }

        public Trailer LastCheckedTrailer
        {
            get { return null; }
        }

        public string AvailableOwnVehicleId { get { return null; } }

        public bool UsingOwnVehicle { get { return false; } }
        #endregion
    }
}
