/*
 * Checks whether the logon strategy finds user data for the configured operating site, then sets
 * the workflow result to Next tagged UserOK, or to UserInvalid with an error message.
 */
using Evvinia.CEApp.ProcessControl;
using static Evvinia.CEApp.Processes.UserActivity;
using BraneRio;

namespace Evvinia.CEApp.MenuScreens.Sentries
{
    public class UsersExistForOperatingSite : SentryLogic
    {
        public override void RunSentry()
        {
            if (LogonStrategy.ValidateUserDataForOperatingSite(Program.BaseConfig.ActiveSettings.OperatingSite))
            {
                WorkflowResult = new WorkflowResults(ProcessResults.Next, (int)UserModelResult.UserOK);
            }
            else
            {
                // Both branches return Next, so only the tag and the message show that the check
                // failed.
                MessageObserver.UserErrorMessage =
                  Language.UserErrorMessages.NoUsersExist;
                WorkflowResult =
                    new WorkflowResults(ProcessResults.Next, (int)UserModelResult.UserInvalid);
            }
        }
    }
}
