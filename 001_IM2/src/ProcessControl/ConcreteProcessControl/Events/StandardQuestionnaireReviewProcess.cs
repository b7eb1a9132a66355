/*
 * Opens a nested review of a saved questionnaire. When the observer is a reviewer with a non-empty
 * Type, Run builds a StandardQuestionnaireReviewProcess, sets it up from the observer, runs its
 * whole flow and passes its result on.
 */
using Evvinia.CEApp.DataSources;
using Evvinia.CEApp.Forms.ImageCapture;
using Evvinia.CEApp.Forms.Questionnaire;
using Evvinia.CEApp.ProcessControl;
using BraneRio;
using EntitySpaces.Interfaces;

namespace Evvinia.CEApp.Processes
{
    public class EmbedStandardQuestionnaireReviewProcess : SimpleProcessControlLogic
    {
        public const int ErrorNoAttribute = 99;

        public override void Run()
        {
            var target = Observer as IQuestionnaireReviewer;
            if (target != null && !string.IsNullOrEmpty(target.Type))
            {
                var process = new StandardQuestionnaireReviewProcess();
                process.SetupQuestionnaireProcess(target);
                process.ProcessFlow();
                this.WorkflowResult = process.WorkFlowResult;
            }
            else
            {
                // Done with index 99 can be told apart from a bare Done, which carries index 0.
                WorkflowResult = new WorkflowResults(ProcessResults.Done, ErrorNoAttribute);
            }
        }
    }
}
