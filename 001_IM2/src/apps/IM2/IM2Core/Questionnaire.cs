/*
 * Keeps a questionnaire's questions as a bindable list alongside named conditions, parameters and
 * event requests, and decides which questions and events are active. UpdateConditions calls Update
 * on every condition. CheckCondition and EventsToFire read each condition's CurrentState as last
 * left. RetrieveAnswerDocument serialises active questions and all parameters into an answers XML
 * document and can push values into the embedder's data sources. RetrievePhotos gathers captured
 * images per image group.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Linq;
using Evvinia.CEApp.Forms.ImageCapture;
using Evvinia.CEApp.Processes;
using Evvinia.CEApp.DataSources;
using System.ComponentModel;
using Evvinia.Utils;

namespace Evvinia.CEApp.Forms.Questionnaire
{
    public class Questionnaire : BindingList<IQuestion>
    {
        public Dictionary<string, Condition> Conditions { get; private set; }
        public Dictionary<string, Parameter> Parameters { get; private set; }
        public List<QuestionnaireEventRequest> Events { get; private set; }
        public DefinedDefault CurrentDefault { get; set; }
        public string ChosenLanguageId { get; set; }
        /// <summary>
        /// Set only by AllRequiredQuestionsAnswered to the index of the first question still
        /// needing an answer, or -1 when none does. It stays 0 until that getter is first read.
        /// </summary>
        private int requiredQuestionIndex = 0;

        public QuestionnaireIdentifiersSource IdentifierSource { get; private set; }

        public string Title { get; set; }
        public string Type { get; set; }
        public string Version { get; set; }
        public bool IsReadOnly { get; set; }

        public Questionnaire()
        {
            Conditions = new Dictionary<string, Condition>();
            Parameters = new Dictionary<string, Parameter>();
            CurrentDefault = DefinedDefault.Empty;
            IdentifierSource = new QuestionnaireIdentifiersSource();
            Events = new List<QuestionnaireEventRequest>();
        }




        public bool VisibleQuestions
        {
            get
            {
                return this.Any(question => question.CheckCondition(this) != ConditionResult.Hide);
            }
        }

        /// <summary>
        /// Only questions whose condition result is exactly True. These are the ones serialised and
        /// searched for photos.
        /// </summary>
        public IEnumerable<IQuestion> ActiveQuestions
        {
            get
            {
                return this.Where(q => q.CheckCondition(this) == ConditionResult.True);
            }
        }

        /// <summary>
        /// Returns the first question with a matching key, or null when none matches. Parameters
        /// are not searched.
        /// </summary>
        public IQuestion this[string Key]
        {
            get
            {
                return Items.FirstOrDefault(question => question.Key == Key);
            }
        }

        public IEnumerable<QuestionnaireEventRequest> EventsToFire
        {
            get
            {
                return Events.Where(CheckCondition);
            }
        }

        public void UpdateConditions()
        {
            foreach (var con in Conditions)
            {
                con.Value.Update(this);
            }
        }

        /// <summary>
        /// Passes when the conditional names no condition, names one not defined here, or names one
        /// whose CurrentState is true.
        /// </summary>
        public bool CheckCondition(IConditional conditional)
        {
            return string.IsNullOrEmpty(conditional.Condition) || !Conditions.ContainsKey(conditional.Condition) || Conditions[conditional.Condition].CurrentState;
        }


        /// <summary>
        /// Reading this has a side effect: it records the first question whose RequiresAnswer is
        /// true, so RequiredQuestionIndex is current only after this getter runs. For example, if
        /// the third question needs an answer, the index becomes 2 and false is returned.
        /// </summary>
        public bool AllRequiredQuestionsAnswered
        {
            get
            {
                int i = 0;
                foreach (IQuestion q in this)
                {
                    if (q.RequiresAnswer(this))
                    {
                        requiredQuestionIndex = i;
                        return false;
                    }
                    ++i;
                }
                requiredQuestionIndex = -1;
                return true;
            }
        }

        public int RequiredQuestionIndex
        {
            get { return requiredQuestionIndex; }
        }

        public XmlDocument RetrieveAnswerDocument(bool updateSystem, IQuestionnaireEmbedder handler)
        {
            XmlDocument answerDoc = new XmlDocument();
            XmlElement root = answerDoc.CreateElement("answers");
            root.SetAttribute("id", Type);
            root.SetAttribute("version", Version);
            root.SetAttribute("language", ChosenLanguageId);
            answerDoc.AppendChild(root);
            foreach (IQuestion q in this.ActiveQuestions)
            {
                var sibling = q.AppendAnswer(root);
                if (sibling != null)
                {
                    root.AppendChild(sibling);
                    if (updateSystem)
                    {
                        // Each pair gives a data source type name (First) and a target (Second).
                        // Every data source with that TypeName receives the question's recorded
                        // value. The handler is used only here.
                        foreach (Pair<string, string> sysUpdate in q.SystemUpdates)
                        {
                            foreach (var dataSource in handler.DataSources)
                            {
                                if (dataSource.TypeName == sysUpdate.First)
                                {
                                    dataSource.SetValue(sysUpdate.Second, string.Empty, q.RecordedValue);
                                }
                            }
                        }
                    }
                }
            }
            // Parameters come after all question answers, as "add" elements built by
            // Parameter.AnswerNode.
            if (Parameters.Count > 0)
            {
                foreach (Parameter param in Parameters.Values)
                {

                    root.AppendChild(param.AnswerNode(root));
                }
            }
            return answerDoc;
        }

        /// <summary>
        /// Questions with no group ID or no images are left out. ToDictionary throws
        /// ArgumentException if two active photo questions share an ImageGroupID.
        /// </summary>
        public Dictionary<Guid, List<CapturedImage>> RetrievePhotos()
        {
            return ActiveQuestions.OfType<IPhotoQuestion>().Where(q => q.ImageGroupID != null && q.Images.Any()).ToDictionary(q => q.ImageGroupID.Value, q => q.Images);
        }
    }
}
