/*
 * A workflow step that registers itself with its observer as the sync control UI and then
 * continues. When called later, it selects the RequestedJobSet sync control and hands it to the
 * UI.
 */
using Evvinia.CEApp.Processes;
using Evvinia.CEApp.ProcessControl;
using Evvinia.CEApp.Synchronisation;
using Evvinia.Synchronization.Client;

namespace Evvinia.EPOD.Processes.RunActivities
{
	public class SetupSyncJobSet : SimpleProcessControlLogic, ISyncControlUI
	{
		public override void Run()
		{
			ISyncControlObserver observer = Observer as ISyncControlObserver;
			observer.SetSyncControlUI(this);
			WorkflowResult = ProcessResults.GO;
		}

		public void SetupSyncControl(ISynchronisationUI ui)
		{
			SynchronisationControl.SetSynchronisationControl("RequestedJobSet");
			ui.SetControl(SynchronisationControl.CurrentSyncControl);
		}
	}
}
