using Evvinia.CEApp.ProcessControl;

namespace Evvinia.CEApp.Processes
{
    /// <summary>
    /// A Workflow logic class for displaying a Alert or Notification notes on the screen when first loaded. The display of which is governed by the configuration. 
    /// </summary>
    public class ShowRunNotesIfRequired : SimpleProcessControlLogic
    {
        public override void Run()
        {
            var vars = new ConfigurationLoader(ConfigurationLoader.GroupName.JobList);

            // in this context, as catch 22 exists for the ui, which is "job set notes", it is handled by an exception
            // to the rule, for time and complexity reasons, to code an extension to the ICJobSetData table.
            if (vars.BoolConfigValue("AutoDisplayRunNotes", false) && !RunActivity.JobSetStrategy.CurrentJobSetNotesRead && !RunActivity.JobSetStrategy.CurrentJobSetNotes.IsEmpty)
            {
                var runNotesProcess = new RunNotesProcess { Alert = true };
                runNotesProcess.ProcessFlow();
                WorkflowResult = runNotesProcess.WorkFlowResult;
            }
            else
            {
                WorkflowResult = new WorkflowResults(ProcessResults.OK);
            }
        }
    }
}
