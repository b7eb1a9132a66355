/*
 * Opens the job search workflow when either the item-search or the address-search setting in the
 * Search group is on. Otherwise it shows the translated SearchDisabled message. Both paths set the
 * same results, and JobListProcess routes Back to its run-notes step.
 */
using System.Windows.Forms;
using Evvinia.CEApp.Forms;
using Evvinia.CEApp.ProcessControl;
using Evvinia.Controls;
using Evvinia.Utils;

namespace Evvinia.CEApp.Processes
{
    /// <summary>
    /// Executes the job search process when requested from the JobList screen.
    /// </summary>
    class SearchSelectedProcess : SimpleProcessControlLogic
    {
       public override void Run()
        {
            var config = new ConfigurationLoader("Search");
            Cursor.Current = Cursors.Default;
            // Either setting on its own is enough to open the workflow. Unlike MoveJob, these
            // lookups pass no default value.
            if (config.BoolConfigValue("$$$AllowItemSearch") || config.BoolConfigValue("$$$AllowAddressSearch"))
            {
                var workflow = FactoryX.Create<IWorkFlow>("JobSearchController");
                workflow.ProcessFlow();
                // The wait cursor goes back on once the workflow returns, as it does in
                // JobFunctionsSelectedProcess.
                Cursor.Current = Cursors.WaitCursor;
                WorkflowResult = new WorkflowResults(ProcessResults.OK, ProcessResults.Back);
            }
            else
            {
                MessagePanel.ShowOK(MessageBoxIcon.Hand, Translator.Text("SearchDisabled"));
                WorkflowResult = new WorkflowResults(ProcessResults.OK, ProcessResults.Back);
            }
        }
    }
}
