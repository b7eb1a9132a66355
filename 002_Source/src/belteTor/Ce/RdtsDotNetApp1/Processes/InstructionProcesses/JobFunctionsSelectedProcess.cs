/*
 * Runs the job-modification workflow from the job list when the MoveJob setting in the
 * Instructions group is on, which is the default when the setting is missing. Either way it
 * reports the same result pair, and JobListProcess routes its Back to the run-notes step.
 */
using System.Windows.Forms;
using Evvinia.CEApp.ProcessControl;
using Evvinia.EPOD.Forms;
using Evvinia.Utils;

namespace Evvinia.CEApp.Processes
{
    /// <summary>
    /// Processes the selection of instructions from the job screen
    /// </summary>
    class JobFunctionsSelectedProcess : SimpleProcessControlLogic
    {
        public override void Run()
        {
            // Switches off the wait cursor that JobListProcess turns on, before any screens of the
            // workflow appear.
            Cursor.Current = Cursors.Default;
            var vars = new ConfigurationLoader(ConfigurationLoader.GroupName.Instructions);
            if (vars.BoolConfigValue("MoveJob", true))
            {
                var workflow = FactoryX.Create<IWorkFlow>("JobModificationProcess");
                workflow.ProcessFlow();
                Cursor.Current = Cursors.WaitCursor;
            }
            // This result is set whether or not the workflow ran.
            WorkflowResult = new WorkflowResults(ProcessResults.OK, ProcessResults.Back);
        }
    }
}
