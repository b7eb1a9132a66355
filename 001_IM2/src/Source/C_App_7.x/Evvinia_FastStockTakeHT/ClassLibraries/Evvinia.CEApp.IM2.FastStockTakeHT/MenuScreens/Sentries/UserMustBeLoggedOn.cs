/*
 * Sentry step that returns branch 0 when the current user context holds a user. Otherwise it sets
 * the NoUserLoggedOn message and returns branch 1.
 */
using Evvinia.CEApp.ProcessControl;
using Evvinia.CEApp.Language;
using static Evvinia.CEApp.Processes.UserActivity;

namespace Evvinia.CEApp.MenuScreens.Sentries
{
    public class UserMustBeLoggedOn : SentryLogic
    {
        public override void RunSentry()
        {
            if (UserStrategy.CurrentUserContext.CurrentUser != null)
            {
                WorkflowResult = new WorkflowResults(ProcessResults.Next, 0);
            }
            else
            {
                MessageObserver.UserErrorMessage = UserErrorMessages.NoUserLoggedOn;
                WorkflowResult = new WorkflowResults(ProcessResults.Next, 1);
            }
        }
    }
}
