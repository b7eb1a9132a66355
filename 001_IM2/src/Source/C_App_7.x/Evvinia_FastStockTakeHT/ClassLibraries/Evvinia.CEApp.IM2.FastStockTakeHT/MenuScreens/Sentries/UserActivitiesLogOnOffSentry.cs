/*
 * Sentry flow for log on and log off. With no user logged on, UserMustBeLoggedOn returns 1 and the
 * flow goes straight to SentryOK. With a user, it needs the day ended and then every break ended.
 * A failure in either check goes to DisplayMessageBoxEx and then SentryFailed.
 */
using Evvinia.CEApp.Process;
using Evvinia.CEApp.ProcessControl;

namespace Evvinia.CEApp.MenuScreens.Sentries
{
    public class UserActivitiesLogOnOffSentry : SimpleSentryProcessController
    {

        public UserActivitiesLogOnOffSentry()
        {
            flowControl = new 
                WorkBranches() {
				WorkBranch.Inst<UserMustBeLoggedOn>().When(0).Go<EndOfDayCheck>().When(1).Go<SentryOK>(),
				WorkBranch.Inst<EndOfDayCheck>().When(0).Go<EndOfBreaksCheck>().When(1).Go<DisplayMessageBoxEx>(),
				WorkBranch.Inst<EndOfBreaksCheck>().When(0).Go<SentryOK>().When(1).Go<DisplayMessageBoxEx>(),
				WorkBranch.Inst<DisplayMessageBoxEx>().Next<SentryFailed>(), 
				WorkBranch.Inst<SentryOK>(),
				WorkBranch.Inst<SentryFailed>() 
            };

        }

        public override string Name
        {
            get
            {
                return "UserActivitiesLogOnOffSentry";
            }
        }

    }
}
