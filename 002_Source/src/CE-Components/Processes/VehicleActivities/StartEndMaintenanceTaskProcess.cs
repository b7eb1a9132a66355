/*
 * Runs the start/end maintenance span, opened from a StartMaintenanceMenuItem with
 * StartMaintenance and EndMaintenance forms, and records it in the vehicle strategy's current
 * VehicleContext.
 */
namespace Evvinia.CEApp.Processes.VehicleActivities
{
	using Evvinia.CEApp.ConcreteMenuItems;
	using Evvinia.CEApp.Forms.VehicleActivities;

	internal class StartEndMaintenanceTaskProcess : StartEndSpanTaskProcessBase<StartMaintenance, EndMaintenance>
	{
		#region implemented abstract members of StandardTaskProcessBase

		public override ISpanEventContext EventContext
		{
			get { return VehicleActivity.VehicleStrategy.CurrentVehicleContext; }
		}

		#endregion

		public StartEndMaintenanceTaskProcess()
			: base(EPOD.Events.Span.Maintenance, new StartMaintenanceMenuItem())
		{
		}
	}
}
