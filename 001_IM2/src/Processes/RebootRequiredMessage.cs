/*
 * Posts the RebootRequired user error message through MessageObserver, then ends the step by
 * setting WorkflowResult to Next with the value 1.
 */
using Evvinia.CEApp;
using Evvinia.CEApp.Language;
using Evvinia.CEApp.ProcessControl;

namespace Evvinia.CEApp.Processes
{
    class RebootRequiredMessage : SimpleProcessControlLogic
    {
        public override void Run()
        {
            MessageObserver.UserErrorMessage = UserErrorMessages.RebootRequired;
            WorkflowResult = (new WorkflowResults(ProcessResults.Next, 1));
        }
    }
}
