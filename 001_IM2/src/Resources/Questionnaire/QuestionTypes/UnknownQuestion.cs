/*
 * Provides a fallback question type built from the base XML data alone. It has a fixed template,
 * fixed display text of "unknown", no keyboard and help for up/down moves only. When answered it
 * writes just its key.
 */
using System.Windows.Forms;
using System.Xml;

namespace Evvinia.CEApp.Forms.Questionnaire
{ 
    public class UnknownQuestion : QuestionBase
    {

        public static IQuestion XmlRead(XmlReader questionNode, LanguageData language, DefinedDefault defaults)
        {

            UnknownQuestion unknownQuestion = new UnknownQuestion();
            unknownQuestion.ReadXml(questionNode, language, defaults);



            // Set right after reading so the question shows this text in place of an answer.
            unknownQuestion.RecordedDisplay = "unknown";

            return unknownQuestion;
        }


        public override string Template
        {
            get { return "Questionnaire.Unknown"; }
        }

        public override IKeyboardTemplate Keyboard
        {
            // No keyboard is offered, so callers receive null here.
            get { return null; }
        }

        public override HelpOptions Help
        {
            get { return HelpOptions.UpDown; }
        }

        /// <summary>
        /// The "add" element has only a key attribute, because this type never records a value.
        /// </summary>
        public override XmlElement AppendAnswer(XmlElement RootNode)
        {
            XmlElement add = RootNode.OwnerDocument.CreateElement("add");
            add.SetAttribute("key", Key);
            return add;
        }
    }

}
