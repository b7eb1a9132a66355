/*
 * Handles a free-text question. XmlRead reads the base data and a style, with Small as the
 * default. HandleResponse stores the typed text as both value and display. InitialiseControl
 * restores earlier text into a text box, and AppendAnswer writes the key and the display text into
 * an "add" element. The style picks the template name, and the keyboard is always alphabetic.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;

namespace Evvinia.CEApp.Forms.Questionnaire
{ 
    public class TextQuestion : QuestionBase, IQuestionTextResponse
    {
        QuestionStyle style;
        static Dictionary<QuestionStyle, string> StyleTemplates = new Dictionary<QuestionStyle, string>
            {{QuestionStyle.Small, "Questionnaire.Standard"},
             {QuestionStyle.Large, "Questionnaire.Text"}

            };
        public static TextQuestion XmlRead(XmlReader questionNode, LanguageData language, DefinedDefault defaults, Questionnaire q)
        {
            TextQuestion textQuestion = new TextQuestion();
            textQuestion.ReadXml(questionNode, language, defaults);
            textQuestion.style = QuestionBase.ReadStyle(questionNode, QuestionStyle.Small);
            return textQuestion;
        }

        public DataSources.HandlerResult HandleResponse(IQuestionnaireForm Form, string Value, Questionnaire q)
        {
            // Any string, including an empty one, is accepted and reported as OK.
            RecordedValue = Value;
            RecordedDisplay = Value;
            return DataSources.HandlerResult.OK;
        }

        public void InitialiseControl(TextBox TextControl, Questionnaire q)
        {
           
            // With nothing recorded, the text box is left as it was.
            if (RecordedValue != null)
            {
                TextControl.Text = RecordedDisplay;
                // A zero-length selection starting at the text length puts the caret after the
                // last character. For "abc" that is position 3, so further typing appends to the
                // text instead of replacing it.
                TextControl.SelectionLength = 0;
                TextControl.SelectionStart = TextControl.Text.Length;
            }
        }


        public override string Template
        {
            get { return StyleTemplates[style]; }
        }

        public override IKeyboardTemplate Keyboard
        {
            get
            {
                return new AlphaKeyboard();
            }
        }

        public override HelpOptions Help
        {
            get
            {
                return HelpOptions.UpDown | HelpOptions.ENTNext;
            }
        }
        public override XmlElement AppendAnswer(XmlElement RootNode)
        {
            XmlElement add = RootNode.OwnerDocument.CreateElement("add");
            add.SetAttribute("key",Key);
            // Writes the display text, which HandleResponse sets to the same string as the value.
            add.SetAttribute("value",RecordedDisplay);
            return add;
        }
    }

}
