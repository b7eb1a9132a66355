/*
 * Process controller whose workflow is the single ConfirmJobReject branch. Its load and update
 * hooks do nothing, it offers no menu item, and it reports its name as RejectJobProcess.
 */
using Evvinia.CEApp.ProcessControl;
using Evvinia.CEApp.Process;
using Evvinia.CEApp.Menu;

namespace Evvinia.CEApp.Processes
{
    class RejectJobProcess : StandardProcessControllerBaseX, IWorkFlow, IProcessObserver
	{
		public RejectJobProcess() 
		{
			this.flowControl = new WorkBranches {
					WorkBranch.Inst<ConfirmJobReject>()
			};
		}

		public override void Loading(IProcessControlUI f) { }
		public override void Update(IProcessControlUI f) { }

		public override MenuItem PreferredMenuItem() { return null; }

		public override string Name { get { return "RejectJobProcess"; } }
	}
}
