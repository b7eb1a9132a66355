/*
 * Branches a workflow on whether the observer, cast to IDisclaimerSource, needs a disclaimer: Next
 * with 0 when it does, Next with 1 when not.
 */
using Evvinia.CEApp.ProcessControl;

namespace Evvinia.CEApp.Processes
{
    public class CheckIfDisclaimerRequired : SimpleProcessControlLogic
    {
        public override void Run()
        {
            IDisclaimerSource source = (IDisclaimerSource)this.Observer ;
            this.WorkflowResult = source.IsDisclaimerRequired ?
                new WorkflowResults(ProcessResults.Next, 0):
                new WorkflowResults(ProcessResults.Next, 1);
        }
    }
}
