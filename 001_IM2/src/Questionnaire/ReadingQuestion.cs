/*
 * A numeric question whose default pattern accepts exactly seven digits, for example 0123456. It
 * reads only the shared numeric XML attributes and shows the numeric keyboard with the standard
 * template.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using Evvinia.CEApp.DataSources;
using Evvinia.CEApp.Processes;
using Evvinia.Controls;

namespace Evvinia.CEApp.Forms.Questionnaire
{
    public class ReadingQuestion : NumericQuestionBase
    {
        public override String DefaultRegex { get { return @"^\d{7}$"; } }

        /// <summary>
        /// Hides the inherited static XmlRead, so the loader's call builds a ReadingQuestion.
        /// </summary>
        public static new ReadingQuestion XmlRead(XmlReader questionNode, LanguageData language, DefinedDefault defaults, Forms.Questionnaire.Questionnaire q)
        {
            ReadingQuestion newMe = new ReadingQuestion();
            newMe.ReadNumericXml(questionNode, language, defaults, q);
            return newMe;
        }

        public override string Template
        {
            get { return "Questionnaire.Standard"; }
        }

        public override Evvinia.CEApp.Forms.Questionnaire.IKeyboardTemplate Keyboard
        {
            get
            {
                return new NumericKeyboard();
            }
        }
    }
}
