/*
 * Declares the ePOD instant events and span events as static properties, each created once by its
 * class's static constructor. Each event is given a string name equal to its property name, and
 * private setters keep the objects fixed after creation. The empty Initialise methods exist so
 * startup code can force the static constructors to run early; EntryPoint calls both before
 * loading codes.
 */
using Evvinia.CEApp;
using System;

namespace Evvinia.EPOD.Events
{
    #region Instant Events
    /// <summary>
    /// Has no access modifier, so it is internal to its assembly, unlike the public Span class.
    /// </summary>
    class Instant
    {
        /// <summary>
        /// Private setters mean only the static constructor assigns these, and every property is
        /// non-null once the type is initialised.
        /// </summary>
        public static Evvinia.CEApp.InstantEvent JobSetSelected { get; private set; }
        public static Evvinia.CEApp.InstantEvent JobSetCleared { get; private set; }
        public static Evvinia.CEApp.InstantEvent JobAccepted { get; private set; }
        public static Evvinia.CEApp.InstantEvent JobRejected { get; private set; }
        public static Evvinia.CEApp.InstantEvent JobArrived { get; private set; }
        public static Evvinia.CEApp.InstantEvent JobDataCleared { get; private set; }
        public static Evvinia.CEApp.InstantEvent JobDataChanged { get; private set; }
        public static Evvinia.CEApp.InstantEvent UserMatchesExistingJobSet { get; private set; }
        public static Evvinia.CEApp.InstantEvent JobFailed { get; private set; }
        public static Evvinia.CEApp.InstantEvent JobETARequest { get; private set; }
        public static Evvinia.CEApp.InstantEvent JobTransferRequest { get; private set; }

        /// <summary>
        /// Load, vehicle, fuel, unload and odometer events, created alongside the job events in the
        /// same static constructor.
        /// </summary>
        public static Evvinia.CEApp.InstantEvent LoadCheckStarted { get; private set; }
        public static Evvinia.CEApp.InstantEvent LoadChecked { get; private set; }
        public static Evvinia.CEApp.InstantEvent VehicleCheck { get; private set; }
        public static Evvinia.CEApp.InstantEvent TrailerCheck { get; private set; }
        public static Evvinia.CEApp.InstantEvent FuelTaken { get; private set; }
        public static Evvinia.CEApp.InstantEvent VehicleChange { get; private set; }
        public static Evvinia.CEApp.InstantEvent Unloaded { get; private set; }
        public static Evvinia.CEApp.InstantEvent UnloadStarted { get; private set; }
        public static Evvinia.CEApp.InstantEvent OdometerRead { get; private set; }

        /// <summary>
        /// The C# runtime runs this once, before the first access to any static member, whether
        /// that is an event property or Initialise.
        /// </summary>
        static Instant()
        {
            JobSetSelected = new Evvinia.CEApp.InstantEvent("JobSetSelected");
            JobSetCleared = new Evvinia.CEApp.InstantEvent("JobSetCleared");
            JobAccepted = new Evvinia.CEApp.InstantEvent("JobAccepted");
            JobRejected = new Evvinia.CEApp.InstantEvent("JobRejected");
            JobArrived = new Evvinia.CEApp.InstantEvent("JobArrived");
            JobDataCleared = new Evvinia.CEApp.InstantEvent("JobDataCleared");
            JobDataChanged = new Evvinia.CEApp.InstantEvent("JobDataChanged");
            UserMatchesExistingJobSet = new Evvinia.CEApp.InstantEvent("UserMatchesExistingJobSet");
            JobFailed = new Evvinia.CEApp.InstantEvent("JobFailed");
            JobETARequest = new Evvinia.CEApp.InstantEvent("JobETARequest");
            JobTransferRequest = new Evvinia.CEApp.InstantEvent("JobTransferRequest");

            // Assignment order differs from declaration order, but each property still gets its
            // own named event.
            LoadChecked = new Evvinia.CEApp.InstantEvent("LoadChecked");
            LoadCheckStarted = new Evvinia.CEApp.InstantEvent("LoadCheckStarted");
            VehicleCheck = new Evvinia.CEApp.InstantEvent("VehicleCheck");
            TrailerCheck = new Evvinia.CEApp.InstantEvent("TrailerCheck");
            FuelTaken = new Evvinia.CEApp.InstantEvent("FuelTaken");
            VehicleChange = new Evvinia.CEApp.InstantEvent("VehicleChange");
            Unloaded = new Evvinia.CEApp.InstantEvent("Unloaded");
            UnloadStarted = new Evvinia.CEApp.InstantEvent("UnloadStarted");
            OdometerRead = new Evvinia.CEApp.InstantEvent("OdometerRead");
        }

        /// <summary>
        /// Calling this does nothing itself; it only triggers the static constructor.
        /// </summary>
        public static void Initialise() { }
    }
    #endregion

    #region Span Events

    /// <summary>
    /// Standard span event definitions.
    /// </summary>
    public static class Span
    {
        /// <summary>
        /// Span defining a driving shift.
        /// </summary>
        public static Evvinia.CEApp.SpanEvent DrivingShift { get; private set; }

        /// <summary>
        /// Span defining an epod item handling operation.
        /// </summary>
        public static Evvinia.CEApp.SpanEvent Item { get; private set; }

        /// <summary>
        /// Span defining an epod job.
        /// </summary>
        public static Evvinia.CEApp.SpanEvent Job { get; private set; }

        /// <summary>
        /// Span defining an epod journey.
        /// </summary>
        public static Evvinia.CEApp.SpanEvent Journey { get; private set; }

        /// <summary>
        /// Span defining an epod task.
        /// </summary>
        public static Evvinia.CEApp.SpanEvent Task { get; private set; }

        /// <summary>
        /// Span defining an epod maintenance event.
        /// </summary>
        public static Evvinia.CEApp.SpanEvent Maintenance { get; private set; }

        /// <summary>
        /// Span defining an epod accident event.
        /// </summary>
        public static Evvinia.CEApp.SpanEvent Accident { get; private set; }

        /// <summary>
        /// Span defining an epod breakdown event.
        /// </summary>
        public static Evvinia.CEApp.SpanEvent Breakdown { get; private set; }

        /// <summary>
        /// Like the documented spans above, these two are named after their properties.
        /// </summary>
        public static Evvinia.CEApp.SpanEvent ChangeJobSetSelection { get; private set; }
        public static Evvinia.CEApp.SpanEvent JobPause { get; private set; }

        /// <summary>
        /// Runs once before first use, so every span property is set before any caller reads it.
        /// </summary>
        static Span()
        {
            DrivingShift = new Evvinia.CEApp.SpanEvent("DrivingShift");
            Item = new Evvinia.CEApp.SpanEvent("Item");
            Job = new Evvinia.CEApp.SpanEvent("Job");
            Journey = new Evvinia.CEApp.SpanEvent("Journey");
            Task = new Evvinia.CEApp.SpanEvent("Task");
            Maintenance = new Evvinia.CEApp.SpanEvent("Maintenance");
            Accident = new Evvinia.CEApp.SpanEvent("Accident");
            Breakdown = new Evvinia.CEApp.SpanEvent("Breakdown");
            ChangeJobSetSelection = new Evvinia.CEApp.SpanEvent("ChangeJobSetSelection");
            JobPause = new Evvinia.CEApp.SpanEvent("JobPause");
        }

        /// <summary>
        /// Exists only so callers can trigger the static constructor explicitly.
        /// </summary>
        public static void Initialise() { }
    }
    #endregion
}
