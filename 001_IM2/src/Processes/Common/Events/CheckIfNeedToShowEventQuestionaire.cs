using Evvinia.CEApp.ProcessControl;

namespace Evvinia.CEApp.Processes.Events
{
    /// <summary>
    /// This process will check whether the process that asks for an event started before
    /// contains an embedded Questionaire or not. Based on the presence or absence of this
    /// questionaire, an appropriate result will be returned.
    /// </summary>
    public class CheckIfNeedToShowEventQuestionaire : SimpleProcessControlLogic
    {
        public override void Run()
        {
            var formInstance = (IQuestionnaireEmbedder)Observer;
            WorkflowResult = string.IsNullOrEmpty(formInstance.Type)
                ? new WorkflowResults(ProcessResults.Next, Constants.WorkFlowResultQuestionNotPresent)
                : new WorkflowResults(ProcessResults.Next, Constants.WorkFlowResultNext);
        }
    }
}
