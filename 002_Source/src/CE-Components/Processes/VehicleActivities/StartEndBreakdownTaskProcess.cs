/*
 * Runs the start/end breakdown span, opened from a StartBreakdownMenuItem with StartBreakdown and
 * EndBreakdown forms, and records it in the vehicle strategy's current VehicleContext.
 */
namespace Evvinia.CEApp.Processes.VehicleActivities
{
	using Evvinia.CEApp.ConcreteMenuItems;
	using Evvinia.CEApp.Forms.VehicleActivities;

	internal class StartEndBreakdownTaskProcess : StartEndSpanTaskProcessBase<StartBreakdown, EndBreakdown>
	{
		#region implemented abstract members of StandardTaskProcessBase

		public override ISpanEventContext EventContext
		{
			get { return VehicleActivity.VehicleStrategy.CurrentVehicleContext; }
		}

		#endregion

		public StartEndBreakdownTaskProcess()
			: base(EPOD.Events.Span.Breakdown, new StartBreakdownMenuItem())
		{
		}
	}
}
