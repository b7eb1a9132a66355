/*
 * Sentry step with no condition: every run sets the FunctionNotAvailable message and returns
 * branch 1.
 */
using Evvinia.CEApp.Language;
using Evvinia.CEApp.ProcessControl;

namespace Evvinia.CEApp.MenuScreens.Sentries
{
    public class NotImplementedLogic : SentryLogic
    {
        public override void RunSentry()
        {
            MessageObserver.UserErrorMessage = UserErrorMessages.FunctionNotAvailable;
            WorkflowResult = new WorkflowResults(ProcessResults.Next, 1);
        }
    }
}
