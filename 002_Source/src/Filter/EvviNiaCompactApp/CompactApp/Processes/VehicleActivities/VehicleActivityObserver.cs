/*
 * Declares the vehicle contracts. A source supplies a new vehicle ID. An API exposes the current
 * and scheduled vehicles and trailers, and records checks and fuel from questionnaire summaries. A
 * strategy validates IDs, reports earlier checks and clears vehicle data.
 */
using System;

using Evvinia.CEApp;
using Evvinia.CEApp.Processes;
using Evvinia.CEApp.Processes.Events;
using Evvinia.CEApp.ProcessControl;

using IM2.EPOD.Resources;
using BraneRio;

using DAL = BraneRio;

namespace Evvinia.CEApp.Processes.VehicleActivities
{
    public interface INewVehicleSource
    {
        string VehicleID { get; }
    }
    public interface IVehicleAPI
    {
        bool VehiclesUsed { get; }

        Vehicle CurrentVehicle { get; }
        Vehicle ScheduledVehicle { get; }

        Trailer CurrentTrailer { get; }
        Trailer ScheduledTrailer { get; }

        string AvailableOwnVehicleId { get; }
        bool UsingOwnVehicle { get; }

        void RecordVehicleCheck(IQuestionnaireSummary questionnaireSummary);
        void RecordTrailerCheck(IQuestionnaireSummary questionnaireSummary);

        /// <summary>
        /// Both check times are nullable and settable, so a missing check time reads as null.
        /// </summary>
        DateTime? LatestVehicleCheck { get; set; }
        DateTime? LatestTrailerCheck { get; set; }

        void RecordFuelTaken(IQuestionnaireSummary questionnaireSummary);

        /// <summary>
        /// Both lookups are keyed by event name and return nullable results, so callers must handle
        /// an event that has no time or no questionnaire.
        /// </summary>
        DateTime? LatestEventTime(string eventName);
        Guid? LatestEventQuestionnaireId(string eventName);
    }
    public interface IVehicleStrategy
    {
        void RecoverContext();

        string HeaderTextFormat { get; }
        string ConfirmBreakDownHeaderTextFormat { get; }
        string ConfirmAccidentHeaderTextFormat { get; }
        string ConfirmMaintenanceHeaderTextFormat { get; }

        VehicleContext CurrentVehicleContext { get; }

        /// <summary>
        /// Validation takes an INewVehicleSource rather than a raw string, so any type that exposes
        /// VehicleID can be checked.
        /// </summary>
        bool ValidateVehicleID(INewVehicleSource source);
        bool VehicleAlreadyChecked(Vehicle vehicle);
        bool TrailerAlreadyChecked(Trailer trailer);

        bool IgnoreAssignedVehicleID { get; set; }

        void ClearCurrentVehicleData();
    }
}
