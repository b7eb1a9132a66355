/*
 * Represents a question answered by choosing one option from a list read from XML. XmlRead builds
 * it from the base question data, a style and the option and annotation elements that follow.
 * HandleResponse maps a key press to an option, either by the option's first key code or by
 * translating the key through a button keyboard, and stores the match in RecordedValue and in
 * recordedOption. The RValue and Group interface members and AppendAnswer report that choice. More
 * than four options switches both Keyboard and InitialiseControl from buttons to a combo box.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Linq;
using Renvaren.Controls.AdvancedComboBox;
using System.Windows.Forms;
using log4net;

namespace Evvinia.CEApp.Forms.Questionnaire
{
    public class SelectQuestion : QuestionBase, IQuestionOptions, IQuestionKeyResponse, IRecordedValue, IRecordedGroup
    {
        /// <summary>
        /// Set by XmlRead, with Small as the default. It picks the template name and whether
        /// Keyboard returns the short or the long button template.
        /// </summary>
        QuestionStyle Style;

        /// <summary>
        /// Filled once by the static constructor. Because Template indexes this dictionary
        /// directly, a style with no entry raises KeyNotFoundException.
        /// </summary>
        static Dictionary<QuestionStyle, string> StyleTemplates = new Dictionary<QuestionStyle, string>();

        #region Log
        static readonly ILog Log = LogManager.GetLogger(typeof(SelectQuestion));
        #endregion

        static SelectQuestion()
        {
            StyleTemplates.Add(QuestionStyle.Small, "Questionnaire.Standard");
            StyleTemplates.Add(QuestionStyle.Large, "Questionnaire.Text");
        }

        /// <summary>
        /// Holds the same option as RecordedValue whenever HandleResponse sets an answer. RValue
        /// and Group read from this field, not from RecordedValue.
        /// </summary>
        private QuestionnaireOption recordedOption;

        private List<QuestionnaireOption> options;
        public List<QuestionnaireOption> Options
        {
            get { return this.options; }
            private set { this.options = value; }
        }


        public static IQuestion XmlRead(XmlReader questionNode, LanguageData language, DefinedDefault defaults)
        {
            SelectQuestion selectQuestion = new SelectQuestion();
            selectQuestion.ReadXml(questionNode, language, defaults);
            selectQuestion.Style = QuestionBase.ReadStyle(questionNode, QuestionStyle.Small);
            // Reads every following node until the reader has no more. Only option and annotation
            // elements are acted on, and options are added in document order.
            while (questionNode.Read())
            {
                if (questionNode.NodeType == XmlNodeType.Element)
                {
                    switch (questionNode.Name)
                    {
                        case "option":
                            selectQuestion.AddOption(QuestionnaireOption.ReadXml(questionNode, language));
                            break;
                        case "annotation":
                            QuestionBase.ReadAnnotationFromXml(selectQuestion.Annotations, questionNode);
                            break;
                    }
                }
            }
            return selectQuestion;
        }
        /// <summary>
        /// Finds the first option whose key equals the stored answer and passes that option's
        /// display text to the base. For example, an option keyed "1" and displayed "Yes" turns "1"
        /// into "Yes". If no option matches, the display is left unchanged.
        /// </summary>
        public override void SetRecordedDisplayFromAnswerValue(string answer)
        {
            string display = Options
                .Where(o => o.Key == answer)
                .Select(o => o.Display)
                .FirstOrDefault();
            if (display != null)
                base.SetRecordedDisplayFromAnswerValue(display);
        }

        public SelectQuestion()
        {
            Options = new List<QuestionnaireOption>();
        }

        public void AddOption(QuestionnaireOption option)
        {
            Options.Add(option);
        }

        public override string Template
        {
            get
            {
                return StyleTemplates[Style];
            }
        }

        public DataSources.HandlerResult HandleResponse(IQuestionnaireForm Form, IKeyboardTemplate KeyboardUsed, Keys KeyPressed)
        {
            QuestionnaireOption item;

            if (KeyboardUsed is EmptyKeyboard)
            {
                // With no button keyboard, the key's numeric code is compared with the first entry
                // of each option's KeyPress.
                if( ( item=Options.Find(o=>o.KeyPress[0]==(ushort)KeyPressed))!=null)
                {
                    RecordedValue=recordedOption=item;
                    RecordedDisplay = item.Display;
                    return DataSources.HandlerResult.OK;
                }
            }
            else if (KeyboardUsed.ExpectedKeys.Contains(KeyPressed))
            {
                // A button keyboard first translates the key, and the result is compared with the
                // option's whole KeyPress value.
                var keypress=KeyboardUsed.CalculateResponse(KeyPressed);
                QuestionnaireOption o;

                if ((o = Options.Find(q => q.KeyPress==keypress)) != null)
                 {
                     RecordedValue = recordedOption =o;
                     RecordedDisplay = o.Display;
                     return DataSources.HandlerResult.OK;
                 }
            }
            else if (KeyPressed != Keys.Enter)
            {
                RecordedValue = recordedOption = null;
                RecordedDisplay = null;
            }

            // Reached when no option matched, when the keyboard did not expect the key, or after a
            // clear.
            return DataSources.HandlerResult.UnexplainedProblem;
        }

        public override IKeyboardTemplate Keyboard
        {
            get
            {
                // Five options give EmptyKeyboard, so the combo box is used. Three options give
                // OptionButtonTemplate under Small style and LongOptionButtonTemplate under Large
                // style.
                if (Options.Count > 4)
                    return new EmptyKeyboard();
                else if( Style==QuestionStyle.Small)
                    return new OptionButtonTemplate(Options);
                else
                    return new LongOptionButtonTemplate(Options);
            }
        }

        public void InitialiseControl(AdvancedComboBox selectControl, Questionnaire q)
        {            
            if (Options.Count > 4)
            {
                // The answer is captured before the data source is bound.
                var answer = RecordedValue;
                try
                {
                    selectControl.DataSource = Options;
                }
                catch (NullReferenceException e)
                {
                    // A NullReferenceException from binding is logged only at debug level, and the
                    // control is still shown.
                    Log.Debug("Questionnaire renvaren null error", e);
                }
                
                selectControl.Visible = true;
                // An existing answer is selected in the list. With no answer, the list is dropped
                // open for a first choice.
                if (answer != null)
                {
                    if (selectControl.SelectedItem != answer)
                        selectControl.SelectedItem = answer;
                }
                else
                    selectControl.DroppedDown = true;
                selectControl.Focus();
            }
        }

        public override HelpOptions Help
        {
            get { return HelpOptions.UpDown; }
        }


        #region IRecordedValue and IRecordedGroup Members

        string IRecordedValue.RValue
        {
            // Null when no option has been recorded.
            get { return recordedOption == null ? (string)null : recordedOption.Key; }
        }

        string IRecordedGroup.Group
        {
            get { return recordedOption == null ? (string)null : recordedOption.Group; }
        }

        #endregion

        /// <summary>
        /// The key attribute is always written. Value and group are added only when RecordedValue
        /// holds an option.
        /// </summary>
        public override XmlElement AppendAnswer(XmlElement RootNode)
        {
            XmlElement add = RootNode.OwnerDocument.CreateElement("add");
            add.SetAttribute("key", Key);

            QuestionnaireOption o = RecordedValue as QuestionnaireOption;
            if (o != null)
            {
                add.SetAttribute("value", o.Key);
                add.SetAttribute("group", o.Group);
            }
            return add;
        }
    }
}
