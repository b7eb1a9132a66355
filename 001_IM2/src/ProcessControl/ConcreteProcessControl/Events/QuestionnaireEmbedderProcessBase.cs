/*
 * Base for task processes that embed a questionnaire. Subclasses supply the questionnaire type,
 * version and data sources. The completed answers are held here until a save step stores them and
 * assigns SavedQuestionnaireID. Setting that ID also stamps When with the current UTC time. By
 * default the context is inferred, a missing questionnaire is not skipped, and a
 * missing-questionnaire message is shown.
 */
using System;
using System.Collections.Generic;
using Evvinia.CEApp.DataSources;
using Evvinia.CEApp.Forms.ImageCapture;
using Evvinia.CEApp.Forms.Questionnaire;
using Evvinia.CEApp.ProcessControl;

namespace Evvinia.CEApp.Processes
{
    public abstract class QuestionnaireEmbedderTaskProcessBase : StandardProcessControllerBaseX, IQuestionnaireEmbedder
    {
        public abstract string Type { get; }
        public abstract string Version { get; }
        public abstract IEnumerable<IDataInterchange> DataSources { get; }
        /// <summary>
        /// Null until a save step assigns it. An event that is recorded before then carries a null
        /// ID.
        /// </summary>
        private Guid? savedQuestionnaireID;
        /// <summary>
        /// The answers given to the questions in the questionaire
        /// </summary>
        private Questionnaire completedQuestionnaire;
        /// <summary>
        /// Written only by the SavedQuestionnaireID setter.
        /// </summary>
        private DateTime when;

        public virtual Context GetContext()
        {
            return Context.Inferred;
        }

        public Questionnaire CompletedQuestionnaire
        {
            get { return completedQuestionnaire; }
            set { completedQuestionnaire = value; }
        }

        public DateTime When
        {
            get { return when; }
            private set { when = value; }
        }

        public Guid? SavedQuestionnaireID
        {
            get { return savedQuestionnaireID; }
            // Every assignment, including null, resets When to UTC now. When therefore records
            // when the ID was set, not when the answers were captured.
            set { When = DateTime.UtcNow; savedQuestionnaireID = value; }
        }

        public virtual bool SkipIfNoQuestionnaire
        {
            get { return false; }
        }

        public virtual bool ShowMissingMessage
        {
            get { return true; }
        }
    }
}
