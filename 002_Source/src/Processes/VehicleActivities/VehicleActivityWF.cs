/*
 * Result codes for the vehicle activity workflow: defect sheet or completed.
 */
namespace Evvinia.CEApp.Processes.VehicleActivities
{
	using Evvinia.CEApp.Process;

	public class VehicleActivityWF : WF
	{
		public const int NextDoDefectSheet = 1;
		public const int NextCompleted = 0;
	}
}
