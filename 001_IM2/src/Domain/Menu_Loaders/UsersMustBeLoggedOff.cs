/*
 * Lets a menu go ahead only when nobody is logged on. It counts UserAPI.LoggedOn and reports
 * UserOK for zero, otherwise UserInvalid with the users-logged-on message.
 */
using Evvinia.CEApp.ProcessControl;
using static Evvinia.CEApp.Processes.UserActivity;
using BraneRio;

namespace Evvinia.CEApp.MenuScreens.Sentries
{
    public class UsersMustBeLoggedOff : SentryLogic
    {
        public override void RunSentry()
        {
            int count = 0;
            // The loop only counts entries, and the foreach casts each one to User.
            foreach (Evvinia.CEApp.Processes.UserActivities.User loggedOnuser in UserAPI.LoggedOn)
            {
                count++;
            }

            if (count == 0)
            {
                WorkflowResult = new WorkflowResults(ProcessResults.Next, (int)UserModelResult.UserOK);
            }
            else
            {
                MessageObserver.UserErrorMessage =
                  Language.UserErrorMessages.UsersLoggedOn;
                WorkflowResult =
                    new WorkflowResults(ProcessResults.Next, (int)UserModelResult.UserInvalid);
            }
        }
    }
}
