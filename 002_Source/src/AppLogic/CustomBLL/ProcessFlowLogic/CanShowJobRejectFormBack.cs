/*
 * Chooses the branch for going back to the job reject form from the job's calculated acceptance
 * state. Pending gives result 12, and every other state gives 34, the not-rejectable message
 * branch.
 */
using System.Windows.Forms;
using Evvinia.Controls;
using Evvinia.CEApp.ProcessControl;
using Evvinia.CEApp.Language;
using IM2.EPOD.Resources;
using BraneRio;

namespace Evvinia.CEApp.Processes
{
	internal class CanShowJobRejectFormBack : SimpleProcessControlLogic
	{
		public override void Run()
		{
			JobProcessControllerBase jobController = Observer as JobProcessControllerBase;
			UJobData.AcceptanceState jobState = jobController.JobInfo.CalculateAcceptanceState();

			if (jobState == UJobData.AcceptanceState.Pending)
			{
				this.WorkflowResult = new WorkflowResults(ProcessResults.Active, 12);
			}
			else
			{
				// Show mini msgbox "job not rejectable"
				this.WorkflowResult = new WorkflowResults(ProcessResults.Active, 34);
			}
		}
    }
}
