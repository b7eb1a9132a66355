/*
 * Turns a typed date into a recorded answer. HandleResponse parses it in the current culture and
 * keeps an invariant yyyy-MM-dd value plus a short-date display; InitialiseControl puts the
 * display back into the text box, and AppendAnswer writes the value out as an add element.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using System.Xml;
using Evvinia.CEApp.DataSources;

namespace Evvinia.CEApp.Forms.Questionnaire
{
    /// <summary>
    /// A question answered with a date, typed in the device's date format; recorded as yyyy-MM-dd.
    /// </summary>
    public class DateQuestion : QuestionBase, IQuestionTextResponse
    {
        public static DateQuestion XmlRead(XmlReader questionNode, LanguageData language, DefinedDefault defaults)
        {
            DateQuestion dateQuestion = new DateQuestion();
            dateQuestion.ReadXml(questionNode, language, defaults);
            return dateQuestion;
        }

        public HandlerResult HandleResponse(IQuestionnaireForm Form, string Value, Questionnaire q)
        {
            DateTime date;
            // If parsing fails, nothing recorded changes and the question reports
            // UnexplainedProblem.
            if (!DateTime.TryParse(Value, CultureInfo.CurrentCulture, DateTimeStyles.AllowWhiteSpaces, out date))
                return HandlerResult.UnexplainedProblem;

            RecordedValue = date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
            // The display keeps the culture's short date, so the text box shows it the way the
            // user would type it.
            RecordedDisplay = date.ToString("d", CultureInfo.CurrentCulture);
            return HandlerResult.OK;
        }

        public void InitialiseControl(TextBox TextControl, Questionnaire q)
        {
            if (RecordedValue != null)
            {
                TextControl.Text = RecordedDisplay;
                TextControl.SelectionLength = 0;
                // The caret goes to the end with nothing selected, so typing continues the
                // previous answer.
                TextControl.SelectionStart = TextControl.Text.Length;
            }
        }

        public override string Template
        {
            get { return "Questionnaire.Standard"; }
        }

        public override IKeyboardTemplate Keyboard
        {
            get { return new AlphaKeyboard(); }
        }

        public override HelpOptions Help
        {
            get { return HelpOptions.UpDown | HelpOptions.ENTNext; }
        }

        public override XmlElement AppendAnswer(XmlElement RootNode)
        {
            // The element is created in RootNode's document and returned, not inserted.
            XmlElement add = RootNode.OwnerDocument.CreateElement("add");
            add.SetAttribute("key", Key);
            add.SetAttribute("value", (string)RecordedValue);
            return add;
        }
    }
}
