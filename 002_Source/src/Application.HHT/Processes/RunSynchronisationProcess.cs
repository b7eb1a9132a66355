/*
 * Replaces the inherited synchronisation flow with three steps: the comms status form, then the
 * synchronisation form, then ShowRunNotesIfRequired, which ends the flow.
 */
using Evvinia.CEApp.Forms;
using Evvinia.CEApp.Process;
using Evvinia.CEApp.Processes;
using Evvinia.CEApp.ProcessControl;
using Evvinia.EPOD.Processes;
using Evvinia.EPOD.Processes.RunActivities;
using Evvinia.CEApp.Forms.Sync;

namespace Evvinia.CEApp.Processes
{
	public class RunSynchronisationProcess:SynchronisationProcess
	{
		public RunSynchronisationProcess()
		{
			flowControl.Clear();
			
			flowControl = new WorkBranches
			(
				WorkBranch.Inst<CommsStatusForm>().Next<SynchronisationForm>(),
				WorkBranch.Inst<SynchronisationForm>().Next<ShowRunNotesIfRequired>(),
				WorkBranch.Inst<ShowRunNotesIfRequired>()
			);
		}
	}
}
