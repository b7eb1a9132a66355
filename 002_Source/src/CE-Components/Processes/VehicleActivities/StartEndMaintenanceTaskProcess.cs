namespace Evvinia.CEApp.Processes.VehicleActivities
{
	using Evvinia.CEApp.ConcreteMenuItems;
	using Evvinia.CEApp.Forms.VehicleActivities;
	using Evvinia.CEApp.Processing;
	using Evvinia.CEApp.Processing.Tasks;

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
