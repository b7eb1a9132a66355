using System.Windows.Forms;
using Evvinia.CEApp.Forms;
using Evvinia.CEApp.ProcessControl;
namespace Evvinia.CEApp.Processes
{
	/// <summary>
	/// Executes the specific instance of a job (JobProcess) selected by the user from the JobList form.
	/// </summary>
	class JobSelectedProcess : JobSelectProcessBase
	{
        public override void Run()
        {
            var obsver = Observer as IJobListProcessObserver;
            if (obsver != null) RunJobProcess(obsver.SelectedRow);
            WorkflowResult = new WorkflowResults(ProcessResults.OK, ProcessResults.Back);
        }
    }
}
