/*
 * Sentry flow that only needs a logged-on user. UserMustBeLoggedOn returning 0 leads to SentryOK.
 * Returning 1, after it has set NoUserLoggedOn, leads to DisplayMessageBoxEx and then
 * SentryFailed.
 */
using Evvinia.CEApp.Process;
using Evvinia.CEApp.ProcessControl;

namespace Evvinia.CEApp.MenuScreens.Sentries
{
    public class UserActivitiesStartEndSentry : SimpleSentryProcessController
    {
        public UserActivitiesStartEndSentry()
        {
            flowControl = new 
                WorkBranches() {
				WorkBranch.Inst<UserMustBeLoggedOn>().When(0).Go<SentryOK>().When(1).Go<DisplayMessageBoxEx>(),
				WorkBranch.Inst<DisplayMessageBoxEx>().Next<SentryFailed>(), 
				WorkBranch.Inst<SentryOK>(),
				WorkBranch.Inst<SentryFailed>() 
            };

        }

        public override string Name
        {
            get
            {
                return "UserActivitiesStartEndSentry";
            }
        }

    }
}
