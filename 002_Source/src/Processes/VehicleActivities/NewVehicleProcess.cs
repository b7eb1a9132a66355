/*
 * Handles a change of vehicle. A startup check compares the current vehicle ID with the scheduled
 * vehicle ID and with any available own-vehicle ID. Any mismatch sends the workflow to
 * ConfirmVehicle; otherwise it goes to NewVehicle, where an ID is entered. ConfirmVehicle can
 * still divert to NewVehicle. When a form supplies a vehicle ID, Update confirms it in the vehicle
 * context, rebuilds the context, creates a jobset record copied from the previous one, and adds a
 * VehicleChange event to this process's RecordedEvents.
 */
using System;
using Evvinia.CEApp.Forms.VehicleActivities;
using Evvinia.CEApp.ProcessControl;
using Evvinia.CEApp.Process;
using Evvinia.CEApp.Processes.RunActivities;
using Evvinia.CEApp.Menu;
using Evvinia.CEApp.Processes.Events;
using System.Collections.Generic;
using Evvinia.EPOD.Events;
using Evvinia.CEApp.ConcreteMenuItems;

namespace Evvinia.CEApp.Processes.VehicleActivities
{
    public class NewVehicleWF : WF
    {
        /// <summary>
        /// Branch codes put into WorkflowResults by the startup check and by ConfirmVehicle; the
        /// constructor's When clauses route on them.
        /// </summary>
        public const int EnterNewVehicle = 3;
        public const int ChooseVehicle = 4;
    }

    /// <summary>
    ///  A composite process for: ConfirmVehicle, NewVehicle
    /// </summary>
    public class NewVehicleTaskProcess : StandardProcessControllerBaseX, IEventCollector
    {
        #region members

        /// <summary>
        /// Only Update adds to this list, one VehicleChange event for each accepted vehicle ID; the
        /// getter exposes the same instance.
        /// </summary>
        private readonly List<RecordedEvent> recordedEvents = new List<RecordedEvent>();

        #endregion
        #region Constructor
        public NewVehicleTaskProcess()
        {
            this.flowControl = new WorkBranches
            {
                WorkBranch.Inst<NewVehicleStartupChecks>()
                        .When(NewVehicleWF.EnterNewVehicle).Go<NewVehicle>()
                        .When(NewVehicleWF.ChooseVehicle).Go<ConfirmVehicle>(),
                WorkBranch.Inst<NewVehicle>(),
                WorkBranch.Inst<ConfirmVehicle>().When(NewVehicleWF.EnterNewVehicle).Go<NewVehicle>()
            };
        }

        public List<RecordedEvent> RecordedEvents
        {
            get { return recordedEvents; }
        }

        #endregion

        public override void Update(IProcessControlUI f)
        {
            // Unlike the trailer process, any form that implements INewVehicleSource is accepted,
            // and an empty or null ID changes nothing.
            INewVehicleSource uivehicle = f as INewVehicleSource;
            if (uivehicle != null && !string.IsNullOrEmpty(uivehicle.VehicleID))
            {
                VehicleActivity.VehicleStrategy.CurrentVehicleContext.ConfirmVehicle(uivehicle.VehicleID);
                VehicleActivity.VehicleStrategy.RecoverContext();
                RunActivity.JobSetStrategy.CreateCapturedJobsetRecord(null, CreationType.CopyPrevious);

                // The event carries the entered vehicle ID plus an empty string; if EventRecording
                // returns null, no event is stored.
                RecordedEvent recordedEvent = EventRecording.Instant(Instant.VehicleChange, new EventData(uivehicle.VehicleID, string.Empty), Context.Inferred);
                if (recordedEvent != null)
                {
                    RecordedEvents.Add(recordedEvent);
                }
            }
        }

        public override void Loading(IProcessControlUI f)
        {
        }

        public override MenuItem PreferredMenuItem()
        {
            return new NewVehicleMenuItem();
        }

        #region Sub-processes

        public class NewVehicleStartupChecks : SimpleProcessControlLogic
        {
            public override void Run()
            {
                // A missing current or scheduled vehicle becomes a null ID rather than an error.
                string currentVehicleID = (VehicleActivity.VehicleStrategy.CurrentVehicleContext.CurrentVehicle == null) ? null :
                    VehicleActivity.VehicleStrategy.CurrentVehicleContext.CurrentVehicle.VehicleID;
                string scheduledVehicleID = (VehicleActivity.VehicleAPI.ScheduledVehicle == null) ? null :
                    VehicleActivity.VehicleAPI.ScheduledVehicle.VehicleID;

                // Because of the |= below, one mismatch against either ID is enough to set this
                // flag.
                bool mustOverride = false;

                if (scheduledVehicleID != null)
                {
                    // The comparison ignores case. A current "ab12" against a scheduled "AB12" is
                    // a match, while no current vehicle against "AB12" is a mismatch.
                    mustOverride |= !string.Equals(currentVehicleID, scheduledVehicleID, StringComparison.OrdinalIgnoreCase);
                }
                string availableOwnVehicleId = VehicleActivity.VehicleAPI.AvailableOwnVehicleId;
                if (availableOwnVehicleId != null)
                {
                    mustOverride |= !string.Equals(currentVehicleID, availableOwnVehicleId, StringComparison.OrdinalIgnoreCase);
                }
                
                // With no scheduled and no own-vehicle ID the flag stays false, so the driver goes
                // straight to entering a new vehicle.
                WorkflowResult = mustOverride ? new WorkflowResults(ProcessResults.Next, NewVehicleWF.ChooseVehicle) :
                    new WorkflowResults(ProcessResults.Next, NewVehicleWF.EnterNewVehicle);

            }


        }
        #endregion
    }





 
}
