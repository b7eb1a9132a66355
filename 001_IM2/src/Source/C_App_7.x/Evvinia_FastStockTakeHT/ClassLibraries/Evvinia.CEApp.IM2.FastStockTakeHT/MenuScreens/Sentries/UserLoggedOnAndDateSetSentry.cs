/*
 * Runs four checks in a fixed chain: reference schema, operating site selected, user logged on,
 * then clock set. The first check that returns 1 jumps to DisplayMessageBoxEx and then
 * SentryFailed, so the checks after it never run. All four returning 0 reach SentryOK.
 */
using Evvinia.CEApp.ProcessControl;
using Evvinia.CEApp.Process;

namespace Evvinia.CEApp.MenuScreens.Sentries
{
    public class UserLoggedOnAndDateSetSentry : SimpleSentryProcessController
    {

        public UserLoggedOnAndDateSetSentry()
        {
            flowControl = new 
                WorkBranches() {
				WorkBranch.Inst<ReferenceSchemaExists>().When(0).Go<OperatingSiteSelected>().When(1).Go<DisplayMessageBoxEx>(),
				WorkBranch.Inst<OperatingSiteSelected>().When(0).Go<UserMustBeLoggedOn>().When(1).Go<DisplayMessageBoxEx>(),
				WorkBranch.Inst<UserMustBeLoggedOn>().When(0).Go<ClockIsSet>().When(1).Go<DisplayMessageBoxEx>(),
				WorkBranch.Inst<ClockIsSet>().When(0).Go<SentryOK>().When(1).Go<DisplayMessageBoxEx>(),
				WorkBranch.Inst<DisplayMessageBoxEx>().Next<SentryFailed>(), 
				WorkBranch.Inst<SentryOK>(),
				WorkBranch.Inst<SentryFailed>() 
            };

        }

        public override string Name
        {
            get
            {
                // This differs from the type name, which the base Name would otherwise return.
                return "UserLoggedOnAndDateSet";
            }
        }
    }
}
