/*
 * Builds a sentry flow around NotImplementedLogic. That step only returns 1, so the run goes to
 * DisplayMessageBoxEx and from there to SentryFailed.
 */
using Evvinia.CEApp.ProcessControl;
using Evvinia.CEApp.Process;

namespace Evvinia.CEApp.MenuScreens.Sentries
{
    public class NotImplementedSentry : SimpleSentryProcessController
    {

        public NotImplementedSentry()
        {
            flowControl = new WorkBranches() 
                { 
				WorkBranch.Inst<NotImplementedLogic>().When(0).Go<SentryOK>().When(1).Go<DisplayMessageBoxEx>(),
				WorkBranch.Inst<DisplayMessageBoxEx>().Next<SentryFailed>(), 
				WorkBranch.Inst<SentryOK>(),
				WorkBranch.Inst<SentryFailed>() 
            };
        }


    }
}
