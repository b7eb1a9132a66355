/*
 * Base for processes that review a questionnaire which is already saved. Type and Version come
 * from SavedQuestionnaire and are null until one is assigned. The base supplies no data sources,
 * no preferred menu item and an empty Update. It never skips a missing questionnaire and always
 * shows the missing-questionnaire message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evvinia.CEApp.DataSources;
using Evvinia.CEApp.Forms.ImageCapture;
using Evvinia.CEApp.Forms.Questionnaire;
using Evvinia.CEApp.ProcessControl;
using BraneRio;
using Evvinia.CEApp.Menu;

namespace Evvinia.CEApp.Processes
{
    public abstract class QuestionnaireReviewerProcessBase : StandardProcessControllerBaseX, IQuestionnaireReviewer
    {
        private CQuestionnaire savedQuestionnaire;

        public string Type
        {
            get
            {
                // A null Type causes EmbedStandardQuestionnaireReviewProcess to end with its
                // ErrorNoAttribute index instead of opening a review.
                if (SavedQuestionnaire != null)
                    return SavedQuestionnaire.QuestionnaireID;
                
                return null;
            }
        }

        public string Version
        {
            get {
                if (SavedQuestionnaire != null)
                    return SavedQuestionnaire.QuestionnaireVersion;
                
                return null;
            }
        }

        public IEnumerable<IDataInterchange> DataSources
        {
            // A fresh empty sequence on every read, never null.
            get { return Enumerable.Empty<IDataInterchange>(); }
        }

        public CQuestionnaire SavedQuestionnaire
        {
            get { return savedQuestionnaire; }
            set { savedQuestionnaire = value; }
        }

        public override MenuItem PreferredMenuItem()
        {
            return null;
        }

        /// <summary>
        /// Nothing is read back from the form after it closes.
        /// </summary>
        public override void Update(IProcessControlUI f)
        {
        }

        public bool SkipIfNoQuestionnaire
        {
            get { return false; }
        }

        public bool ShowMissingMessage
        {
            get { return true; }
        }
    }
}
