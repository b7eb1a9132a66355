/*
 * Workflow step that runs a standard questionnaire for its observer. When the observer is an
 * IQuestionnaireEmbedder naming a type, a StandardQuestionnaireEmbedderProcess is set up from it
 * and run, and its completed questionnaire and result are copied back; otherwise the step ends as
 * Done with code 99.
 */
using System;
using log4net;
using Evvinia.CEApp.ProcessControl;

namespace Evvinia.CEApp.Processes
{
    public class EmbedStandardQuestionnaireProcess : SimpleProcessControlLogic
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(EmbedStandardQuestionnaireProcess));
        public const int ErrorNoAttribute = 99;
        private bool skipIfNoQuestionnaire;

        #region Properties
        public bool SkipIfNoQuestionnaire { get { return skipIfNoQuestionnaire; } set { skipIfNoQuestionnaire = value; } }
        #endregion
        override public void Run()
        {
            IQuestionnaireEmbedder qe = Observer as IQuestionnaireEmbedder;
            if(qe != null)
            {
                if(!String.IsNullOrEmpty(qe.Type))
                {
                    StandardQuestionnaireEmbedderProcess embed = new StandardQuestionnaireEmbedderProcess();
                    embed.SetupQuestionnaireProcess(qe);
                    // ProcessFlow runs to completion before the results below are read.
                    embed.ProcessFlow();
                    // Get the results....
                    qe.CompletedQuestionnaire = embed.CompletedQuestionnaire;
                    WorkflowResult = embed.WorkFlowResult;
                }
                else
                {
                    Log.ErrorFormat("No embedder type found");
                    WorkflowResult = new WorkflowResults(ProcessResults.Done, ErrorNoAttribute);
                }
            }
            else
            {
                // Same outcome as a missing type, but nothing is logged when the observer is not
                // an embedder.
                WorkflowResult = new WorkflowResults(ProcessResults.Done, ErrorNoAttribute);
            }
        }
    }
}
