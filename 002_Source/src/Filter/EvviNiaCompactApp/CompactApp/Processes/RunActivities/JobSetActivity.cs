#region File Information
/********************************************************************************
File           : Evvinia.CEApp.Processes.RunActivities.JobSetActivity.cs
Project        : Evvinia.EPOD.WM
********************************************************************************/
#endregion
#region Using directives

using System;

using Evvinia.CEApp.Processes.Events;

#endregion Using directives

/*------------------------------------------------------------------------------

Module      : Evvinia.CEApp.Processes.RunActivities.JobSetActivity
Description : This file contains interfaces and enum types that are used in 
              JobSetActivity process.

------------------------------------------------------------------------------*/

namespace Evvinia.CEApp.Processes.RunActivities
{
    /// <summary>
    /// Contract for the job set in use: its internal ID, its journey state, its notes, its
    /// scheduled vehicle and trailer, and its status. Journey start and end each return a
    /// RecordedEvent, and the questionnaire ID is nullable, so a journey can be started or ended
    /// without a questionnaire.
    /// </summary>
    public interface IJobSetStrategy
    {
        string CurrentInternalJobSetID { get; }
        BraneRio.MJobSetData GetCurrentJobSet();

        bool OnJourney { get; }
        StartAndEndOfInfo JourneyInfo { get; }

        RecordedEvent StartJourney(DateTime startTime, Guid? questionnaireId);
        RecordedEvent EndJourney(DateTime startTime, Guid? questionnaireId);

        void SetInternalJobSetID(string InternalJobSetID);
        void RecoverContext();
        void NukeJobSet();
        void ClearCurrentRun();
        /// <summary>
        /// Takes a status code and a CreationType and returns a nullable Guid, so callers must
        /// handle the case where no record ID comes back.
        /// </summary>
        Guid? CreateCapturedJobsetRecord(Evvinia.CEApp.Code statusCode, CreationType type);
        void HandleAutoJourneyStart();
        void HandleAutoJourneyEnd();

        /// <summary>
        /// This is the only property here with a setter, so callers can mark the current notes as
        /// read.
        /// </summary>
        bool CurrentJobSetNotesRead { get; set; }
        Evvinia.CEApp.ProcessControl.AdditionalInformation CurrentJobSetNotes { get; }
        string ScheduledVehicleId { get; }
        string ScheduledTrailerId { get; }
        string CurrentJobSetStatus { get; }
    }
    /// <summary>
    /// Two read-only flags; nothing in this interface acts on them.
    /// </summary>
    public interface IJobSetEnforcementStrategy
    {
        bool EnforceEndOfJourney { get; }
        bool EnforceClearJobData { get; }
    }
    /// <summary>
    /// RunDate is nullable, so a run ID can be present without a date. SetDefaults takes no
    /// arguments, so any defaults come from the implementer.
    /// </summary>
    public interface IRunIDSource
    {
        string RunID { get; }
        DateTime? RunDate { get; }

        void SetDefaults();
    }
    /// <summary>
    /// DoNothing is the first member and so has the value 0, which makes it the value of any field
    /// of this type that is never assigned.
    /// </summary>
    public enum AvailableJobSetLogonAction
    {
        DoNothing,
        ContinueWithExisting,
        ContinueIfSameDay,
        PromptForDecision,
        AlwaysResync
    }
    /// <summary>
    /// As with the logon actions, DoNothing is the zero value and therefore the default.
    /// </summary>
    public enum AvailableJobSetSyncAction
    {
        DoNothing,
        UpdateInternalJobSetID
    }
    /// <summary>
    /// These values are passed to CreateCapturedJobsetRecord; NoPrevious is the zero value.
    /// </summary>
    public enum CreationType
    {
        NoPrevious,
        DifferPrevious,
        DifferPreviousExists,
        CopyPrevious,
        FromScratch
    }
}
