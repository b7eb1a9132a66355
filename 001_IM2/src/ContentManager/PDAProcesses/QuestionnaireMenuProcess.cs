/*
 * Menu-launched process that runs a questionnaire chosen by its parameters, first embedding it and
 * then saving it, and acts as the shared context both steps read and write. SetParameters must be
 * called before Type or Version are read, since both index into the stored dictionary.
 */
using System;
using System.Collections.Generic;
using Evvinia.CEApp.DataSources;
using Evvinia.CEApp.Process;
using Evvinia.CEApp.ProcessControl;
using Evvinia.CEApp.Forms.Questionnaire;

namespace Evvinia.CEApp.Processes
{
    public class QuestionnaireMenuProcess : StandardProcessControllerBaseX, IQuestionnaireEmbedder, IQuestionnaireData, IQuestionnaireSummary, IContext, IParameterisedProcess
    {
        private Dictionary<string, string> questionnaireParameters;
        private Guid? savedQuestionnaireID;
        private Forms.Questionnaire.Questionnaire completedQuestionnaire;
        private DateTime when;

        #region TimedFormControl Process
        public override void Update(IProcessControlUI f)
        { }

        public override void Loading(IProcessControlUI f)
        { }
        #endregion

        /// <summary>
        /// Keeps the caller's dictionary reference; a missing "ID" or "Version" key makes Type or
        /// Version throw KeyNotFoundException.
        /// </summary>
        public void SetParameters(Dictionary<string,string> menuParams)
        {
            questionnaireParameters = menuParams;
        }

        public QuestionnaireMenuProcess()
        {
            // Two branches: the embed step followed by the save step, and the save step on its
            // own.
            flowControl = new WorkBranches()
            {
                WorkBranch.Inst<EmbedStandardQuestionnaireProcess>().Next<SaveStandardQuestionnaireProcess>(),
                WorkBranch.Inst<SaveStandardQuestionnaireProcess>()
            };
       }

        #region IQuestionnaireEmbedder Members

        public string Type
        {
            get { return questionnaireParameters["ID"]; }
        }

        public string Version
        {
            get { return questionnaireParameters["Version"]; }
        }

        #endregion

        #region IQuestionnaireData Members

        /// <summary>
        /// Iterator that builds fresh User and SystemInformation objects on every enumeration.
        /// </summary>
        public IEnumerable<IDataInterchange> DataSources
        {
            get
            {
                yield return new User();
                yield return new SystemInformation();
            }
        }

        public Forms.Questionnaire.Questionnaire CompletedQuestionnaire
        {
            get { return completedQuestionnaire; }
            set { completedQuestionnaire = value; }
        }

        #endregion

        #region IQuestionnaireSummary Members

        public DateTime When
        {
            get { return when; }
            private set { when = value; }
        }

        public Guid? SavedQuestionnaireID
        {
            get { return savedQuestionnaireID; }
            set
            {
                // Stamps When with the current UTC time on every assignment, including null.
                When = DateTime.UtcNow;
                savedQuestionnaireID = value;
            }
        }

        public bool SkipIfNoQuestionnaire { get { return false; } }
        public bool ShowMissingMessage { get { return true; } }

        #endregion

        #region IContext Members
        public Context GetContext() { return Context.Inferred ; }
        #endregion

        /// <summary>
        /// Returns null, so this process offers no preferred menu item.
        /// </summary>
        public override Menu.MenuItem PreferredMenuItem()
        {
            return null;
        }
    }
}
