/*
 * Lets the user set the device clock through one form. When the form returns with Next, Update
 * copies the form's new time into Clock.Now and marks the process Done. Any other result leaves
 * the clock unchanged. The process reports that read-only mode is not supported, and its
 * post-processing and loading steps do nothing.
 */
using Evvinia.CEApp.ProcessControl;
using Evvinia.CEApp.Forms;
using Evvinia.Resources;
using Evvinia.CEApp.Processes.UserActivities;
using Evvinia.CEApp.Menu;
using Evvinia.CEApp.Process;
using Evvinia.CEApp.ConcreteMenuItems;

namespace Evvinia.CEApp.Processes
{
    /// <summary>
    /// Do an update of the clock when the user wants to do so
    /// </summary>
    public class ClockSetProcess : StandardProcessControllerBaseX
    {
        #region override methods
        
        public override bool ReadOnlyModeSupported
        {
            get { return false; }
        }

        protected override void PostProcess()
        {
        }

        public override void Update(IProcessControlUI f)
        {
            ClockSetForm csf = f as ClockSetForm;
            if (csf != null && ((ProcessResults)csf.WorkflowResult == ProcessResults.Next))
            {
                // The time is applied only on the Next path, so a cancelled form never touches the
                // clock.
                Clock.Now = csf.NewTime;

                csf.WorkflowResult = (WorkflowResults)ProcessResults.Done;
            }
        }

        public override void Loading(IProcessControlUI f)
        {
        }

        #endregion

        public override MenuItem PreferredMenuItem()
        {
            return new ClockSetMenuItem();
        }

        public ClockSetProcess()
        {
            flowControl = new WorkBranches()
            {
                WorkBranch.Inst<ClockSetForm>(),
            };
        }
    }
}
