/*
 * Task controller for the job start step, whose workflow shows the JobStartTaskForm and which may
 * run while the job is read-only. After a normally completed flow it applies the default done
 * status and the base post-processing. A run with any other outcome skips both, and the menu item
 * carries the job's short description.
 */
using Evvinia.CEApp.Process;
using Evvinia.CEApp.ProcessControl;
using Evvinia.CEApp.Menu;
using Evvinia.CEApp.Forms.Job_Summary;
using Evvinia.CEApp.ConcreteMenuItems;
using EntitySpaces.Interfaces;

namespace Evvinia.CEApp.Processes
{
	public class JobStartTaskProcess : TaskProcessControllerBase
	{
		public override bool ReadOnlyModeSupported { get { return true; } }

		public JobStartTaskProcess() 
		{
			this.flowControl = new WorkBranches {
                WorkBranch.Inst<JobStartTaskForm>()
            };
		}

		protected override void PostProcess()
        {
            if (this.WorkFlowResult == ProcessResults.StandardFlowComplete)
            {
                using (esTransactionScope esTransaction = new esTransactionScope())
                {
                    // The status is set before base.PostProcess inside the same scope, so both
                    // changes are committed together, and only when Complete is reached.
                    this.SetDefaultDoneStatus();
					 
                    base.PostProcess();
                    
                    esTransaction.Complete();
                }
            }
		}

		public override void Update(IProcessControlUI f)
		{
			JobStartTaskForm frm = f as JobStartTaskForm;
		}

		public override void Loading(IProcessControlUI f) { }

		public override MenuItem PreferredMenuItem() 
		{
			return new JobStartMenuItem { 
				SubTitle = this.JobController.JobInfo.JobShortDescription,
			};
		}
	}
}
