/*
 * Fails the sentry while the current user context holds a start-of-day record: it sets the
 * EndDayFirst message and returns branch 1. With no record it returns branch 0.
 */
using Evvinia.CEApp.ProcessControl;
using Evvinia.CEApp.Language;
using static Evvinia.CEApp.Processes.UserActivity;
using System.Diagnostics.CodeAnalysis;
using Evvinia.CEApp.Processes;

namespace Evvinia.CEApp.MenuScreens.Sentries
{
    public class EndOfDayCheck : SentryLogic
    {
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public override void RunSentry()
        {
            StartOfInfo info = UserStrategy.CurrentUserContext.StartOfDayInfo;
            // Any non-null StartOfDayInfo counts as an unfinished day. No end time is looked at
            // here, unlike the break check.
            if (info != null)
            {
                MessageObserver.UserErrorMessage = UserErrorMessages.EndDayFirst;
                WorkflowResult = new WorkflowResults(ProcessResults.Next, 1);
            }
            else
            {
                WorkflowResult = new WorkflowResults(ProcessResults.Next, 0);
            }
        }
    }
}
