/*
 * Passes the single logged-on check to the chaining base constructor, which adds the OK and
 * failure branches itself.
 */
using Evvinia.CEApp.Process;
using Evvinia.CEApp.ProcessControl;
namespace Evvinia.CEApp.MenuScreens.Sentries
{
    public class UserActivitiesUserLoggedOnSentry : SimpleSentryProcessController
    {
        public UserActivitiesUserLoggedOnSentry()
            : base(WorkBranch.Inst<UserMustBeLoggedOn>())
        {
        }

    }
}
