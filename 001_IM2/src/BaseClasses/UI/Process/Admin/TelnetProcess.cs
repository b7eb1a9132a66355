/*
 * Process controller whose flow has the single step RunTelnet. It offers no preferred menu item
 * and does nothing on Loading or Update.
 */
using Evvinia.CEApp.Process;
using Evvinia.CEApp.ProcessControl;

namespace Evvinia.CEApp.Processes
{
  internal class TelnetProcess : StandardProcessControllerBaseX
  {
    public override string Name
    {
      get { return "TelnetProcess"; }
    }

    public override void Loading(IProcessControlUI f)
    {
    }

    public override void Update(IProcessControlUI f)
    {
    }

    public override Menu.MenuItem PreferredMenuItem()
    {
      return null;
    }

    public TelnetProcess()
    {
      flowControl = new WorkBranches
                      {
                        WorkBranch.Inst<RunTelnet>(),
                      };
    }
  }
}
