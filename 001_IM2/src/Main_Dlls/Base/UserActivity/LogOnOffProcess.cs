using System.Collections.Generic;
using Evvinia.CEApp.ProcessControl;
using Evvinia.CEApp.Forms;
using Evvinia.CEApp.Process;
using IM2.MAIN;
using Evvinia.CEApp.Forms.UserActivities;
using Evvinia.CEApp.Process.Procedures;
using Evvinia.CEApp.Menu;
using System.Linq;
using Evvinia.CEApp.ConcreteMenuItems;

namespace Evvinia.CEApp.Processes.UserActivities
{
    /// <summary>
    /// All the pre-reqs for this process are done in the work flow configuration
    /// via the standard prereq procedure
    /// </summary>
    public class LogOnOffProcess : StandardProcessControllerBaseX
    {
        #region override methods

        public override string Name
        {
            get
            {
                return @"LogOnOffProcess";
            }
        }

        public override void Update(IProcessControlUI f)
        {
            StandardLogOnOffProcess.Update(f);
        }



        public override void Loading(IProcessControlUI f)
        {
            StandardLogOnOffProcess.Loading(f);
        }

        #endregion

        public override MenuItem PreferredMenuItem()
        {
            return new LogOnOffMenuItem();
        }


        public LogOnOffProcess()
        {
            // Note: This process doesn't not need a FlowControl Stack() because it was not called from anywhere else
            // in the code so we are free to jump around this process all we want.

            flowControl = new WorkBranches()
            {
                WorkBranch.Inst<StandardLogOnStartupChecks>().When(StandardLogOnStartupChecks.LogOnFlow).Go<StandardLogOnDisclaimerChecks>().When(StandardLogOnStartupChecks.LogOffFlow).Go<ConfirmLogOffForm>(),
                WorkBranch.Inst<ConfirmLogOffForm>().Next<StandardPostLogOffScreenLock>(),
                WorkBranch.Inst<StandardLogOnDisclaimerChecks>().When(StandardLogOnDisclaimerChecks.ShowDisclaimer).Go<DisclaimerTaskForm>().When(StandardLogOnDisclaimerChecks.NoDisclaimer).Go<LogOnForm>(),
                WorkBranch.Inst<DisclaimerTaskForm>().Next<LogOnForm>(), // next file in logon sequence after disclaimer page or starting point if not required
                WorkBranch.Inst<LogOnForm>().Next<StandardPostLogonUpdateHhtTable>(), // next in the file sequence after the LogonForm
                WorkBranch.Inst<StandardPostLogonUpdateHhtTable>().Next<StandardNewUserLoggedOnActions>(), // next file in the file sequence after StandardPostLogonUpdateHhtTable
                WorkBranch.Inst<StandardPostLogOffScreenLock>(),
                WorkBranch.Inst<StandardNewUserLoggedOnActions>(), // next file in sequence after a user is logon in.
             };
        }


    }
}
