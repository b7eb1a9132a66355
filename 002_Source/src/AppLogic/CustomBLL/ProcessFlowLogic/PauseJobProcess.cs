/*
 * Workflow step for pausing a job that makes no checks: Run ignores the observer and the job state
 * and always sets the active result 10, named PauseJobOK.
 */
using System.Windows.Forms;

using Evvinia.CEApp.Menu;
using Evvinia.CEApp.Forms;
using Evvinia.Controls;
using Evvinia.CEApp.Process;

using IM2.EPOD.Resources;
using Evvinia.CEApp.Language;
using BraneRio;
using Evvinia.CEApp.ProcessControl;

namespace Evvinia.CEApp.Processes
{
	internal class PauseJobProcess : SimpleProcessControlLogic
	{
		public override void Run() {
			// Always pause job
			const int PauseJobOK = 10;

			this.WorkflowResult = new WorkflowResults(ProcessResults.Active, PauseJobOK);
		} 
		
	}
}
