/*
 * Chooses the branch for going forward to the job reject form. Only a job whose calculated
 * acceptance state is AcceptanceRequired gives result 11, and any other state gives 34, the same
 * not-rejectable branch the back check uses.
 */
using System.Windows.Forms;

using Evvinia.Controls;
using Evvinia.CEApp.ProcessControl;
using Evvinia.CEApp.Language;
using BraneRio;

using IM2.EPOD.Resources;

namespace Evvinia.CEApp.Processes
{
	internal class CanShowJobRejectFormFwd : SimpleProcessControlLogic
	{
		public override void Run()
		{
			JobProcessControllerBase jobController = Observer as JobProcessControllerBase;
			UJobData.AcceptanceState jobState = jobController.JobInfo.CalculateAcceptanceState();

			if (jobState == UJobData.AcceptanceState.AcceptanceRequired)
			{
				this.WorkflowResult = new WorkflowResults(ProcessResults.Active, 11);
			}
			else
			{
				// Show mini msgbox "job not rejectable"
				this.WorkflowResult = new WorkflowResults(ProcessResults.Active, 34);
			}
		}
	}
}
