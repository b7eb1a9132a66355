/*
 * Start and end span task for an accident. It passes the Accident span and a start-accident menu
 * item to the generic span base, and uses the current vehicle context as the span's event context.
 */
using System;
using Evvinia.CEApp.ConcreteMenuItems;
using Evvinia.CEApp.Forms.VehicleActivities;
using Evvinia.EPOD.Events;

namespace Evvinia.CEApp.Processes.VehicleActivities
{
    class StartEndAccidentTaskProcess : StartEndSpanTaskProcessBase<StartAccident, EndAccident>
    {
        public override ISpanEventContext EventContext
        {
            get
            {
                return VehicleActivity.VehicleStrategy.CurrentVehicleContext;
            }
        }

        public StartEndAccidentTaskProcess()
            : base(Span.Accident, new StartAccidentMenuItem())
        { }
    }
}
