/*
 * A load-check process whose constructor builds its flow control starting at LoadCheckStartup.
 */
namespace Evvinia.CEApp.Processes.LoadCheck
{
	using Evvinia.CEApp.Processes.ItemIdentification;

	public class LoadCheckProcess : ItemScanningProcess
	{
		public LoadCheckProcess()
		{
			flowControl = BuildFlowControl<LoadCheckStartup>();
		}
	}
}
