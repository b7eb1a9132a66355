/*
 * Chooses the POA branch: start a new POA when none is recorded or the last one has an end time,
 * otherwise end the open one.
 */
using Evvinia.CEApp.ProcessControl;

namespace Evvinia.CEApp.Processes.UserActivities
{
    public class StartEndPOAStartupChecks : SimpleProcessControlLogic
    {
        public override void Run()
        {
            StartAndEndOfInfo detail = UserActivity.UserStrategy.CurrentUserContext.GetSpanInfo(IM2.MAIN.Events.Span.POA);

            if (detail == null || detail.UtcEndedAt != null)
            {
                WorkflowResult = new WorkflowResults(ProcessResults.Next, StartEndPOAWF.NextStartPOA);
            }
            else
            {
                WorkflowResult = new WorkflowResults(ProcessResults.Next, StartEndPOAWF.NextEndPOA);
            }
        }
    }
}
