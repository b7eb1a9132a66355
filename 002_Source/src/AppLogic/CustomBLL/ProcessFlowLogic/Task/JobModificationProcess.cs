/*
 * Process controller that runs a single JobModification branch. It has empty load and update hooks
 * and no preferred menu item.
 */
using BraneRio;
using Evvinia.CEApp.ProcessControl;
using Evvinia.CEApp.Process;
using Evvinia.CEApp.Menu;
using Evvinia.CEApp.Forms;

namespace Evvinia.CEApp.Processes
{
	public class JobModificationProcess : StandardProcessControllerBaseX
	{
		public override void Update(IProcessControlUI f) { }

		public override void Loading(IProcessControlUI f) { }

		public override MenuItem PreferredMenuItem() { return null; }

		public JobModificationProcess() 
		{
			this.flowControl = new WorkBranches {
				WorkBranch.Inst<JobModification>()
			};
		}
	}
}
