/*
 * A task controller whose flow has a single branch, FailWholeTaskReasonProcess. It does no UI work
 * in Update or Loading, and it offers no preferred menu item, because PreferredMenuItem returns
 * null.
 */
using Evvinia.CEApp.Processes;
using Evvinia.CEApp.Process;
using Evvinia.CEApp.Forms;
using System.Windows.Forms;
using Evvinia.CEApp.Menu;
using Evvinia.Controls;
using Evvinia.CEApp.Language;
using Evvinia.CEApp.ProcessControl;

namespace Evvinia.CEApp.Processes
{
  class FailWholeTaskProcess : TaskProcessControllerBase
  {
    #region ProcessControllerBase Members

    public override string Name
    {
      get { return "FailWholeTaskProcess"; }
    }

    public FailWholeTaskProcess()
    {
      flowControl = new WorkBranches().Add(WorkBranch.Inst<FailWholeTaskReasonProcess>());
    }

    public override void Update(IProcessControlUI f)
    {
    }

    public override void Loading(IProcessControlUI f)
    {
    }
    public override Menu.MenuItem PreferredMenuItem()
    {
      return null;
    }
    #endregion
  }
}
