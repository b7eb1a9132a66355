/*
 * Checks that the current user has no break span still open. A span that has started but has no
 * end time sets the EndBreakFirst message and returns branch 1. Otherwise the step returns branch
 * 0.
 */
using Evvinia.CEApp.ProcessControl;
using Evvinia.CEApp.Language;
using static Evvinia.CEApp.Processes.UserActivity;
using System.Diagnostics.CodeAnalysis;
using Evvinia.CEApp.Processes;

namespace Evvinia.CEApp.MenuScreens.Sentries
{
    public class EndOfBreaksCheck : SentryLogic
    {
        public override void RunSentry()
        {
            foreach (var stage in SpanEvent.BreakTypes) {
                StartAndEndOfInfo info = UserStrategy.CurrentUserContext.GetSpanInfo(stage);
                // A null info means that break type never started. The first open span found ends
                // the method, so any later open spans are not reported.
                if (info != null && !info.EndedAt.HasValue) {
                    MessageObserver.UserErrorMessage = UserErrorMessages.EndBreakFirst;
                    WorkflowResult = new WorkflowResults(ProcessResults.Next, 1);
                    return;
                }
            }
            WorkflowResult = new WorkflowResults(ProcessResults.Next, 0);
        }
    }
}
