/*
 * Decides, when all tasks are done, whether the job is marked complete, using the integer
 * "SetJobComplete" from the configuration section named by Name ("Tasks"), which defaults to 0. A
 * value of 0 leaves the job as it is and returns Okay. A value of 1 always calls JobDone. A value
 * of 2 asks the user first. When JobDone runs, the flow continues on the WorkFlowBranch of the
 * MenuAction it returns.
 */
using System.Windows.Forms;
using Evvinia.Controls;
using Evvinia.CEApp.ProcessControl.ProcessControllerBases;
using Evvinia.CEApp.ProcessControl;

namespace Evvinia.CEApp.Processes
{
  class AllTasksCompletedProcess : SimpleProcessControlLogic
  {
    ConfigurationLoader configurationLoader;

    protected override string Name
    {
      get { return "Tasks"; }
    }

    public override void Run()
    {
      configurationLoader = new ConfigurationLoader(this.Name);
      // The direct cast runs before the switch, so even value 0 throws InvalidCastException if
      // Observer is not a JobProcessControllerBase.
      JobProcessControllerBase controller = (JobProcessControllerBase)this.Observer;
      switch (configurationLoader.IntConfigValue("SetJobComplete", 0))
      {
        case 0: // leav stuff unchanged and go to tasks screen
          WorkflowResult = new WorkflowResults(ProcessResults.Ok, WorkResult.Okay);
          break;
        case 1:
          MenuAction ma = controller.JobDone();
          WorkflowResult = new WorkflowResults(ProcessResults.Ok, ma.WorkFlowBranch);
          break;
        case 2:
          bool isDone = AskIsJobDone();

          if (isDone)
          {
            MenuAction ma1 = controller.JobDone();
            WorkflowResult = new WorkflowResults(ProcessResults.Ok, ma1.WorkFlowBranch);
          }
          else
          {
            WorkflowResult = new WorkflowResults(ProcessResults.Ok, WorkResult.Okay);
          }
          break;
        // Any value other than 0, 1 or 2 leaves WorkflowResult as Run found it.
        default:
          break;
      }
    }

    private static bool AskIsJobDone()
    {
      Language.UserErrorMessage.SimpleConfirmFormSettings settings = Language.UserErrorMessage.GetSimpleConfirmFormSettings(Language.UserErrorMessages.ConfirmJobComplete);
      DialogResult dr = MessagePanel.Show(settings.ConfirmUIType, settings.ConfirmText, settings.DefaultResult, settings.MenuItems);
      // Any answer other than Yes, including a cancel, counts as not done.
      bool isDone = (dr == DialogResult.Yes);
      return isDone;
    }
  }
}
