/*
 * A question answered by scanning or typing an identifier into a barcode-enabled text box. XmlRead
 * reads the base attributes, the style and the invalid message, then collects identifier,
 * annotation and setvalue child elements. InitialiseControl passes the allowed identifier types
 * and the identifier source to the control and records whether a scanner is present; ShowSip uses
 * that flag. HandleResponse accepts only validated, non-empty input and stores the whole scan
 * event as the recorded value, and AppendAnswer later writes its identifier type and subtype.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;

using Evvinia.CEApp.DataSources;
using Evvinia.Controls;

using Renvaren.Controls.AdvancedComboBox;
using Renvaren.Controls.OutlookControls;
using Evvinia.CEApp.Processes;

namespace Evvinia.CEApp.Forms.Questionnaire
{
    public class ScanQuestion : QuestionBase, IQuestionIdentifiers, IQuestionScanResponse, IRecordedValue
    {
        public ScanQuestion()
        {
            this.Identifiers = new List<QuestionnaireIdentifier>();
        }

        /// <summary>
        /// Set by ReadStyle with Large as the fallback; it indexes StyleTemplates, which has
        /// entries for Small and Large only.
        /// </summary>
        private QuestionStyle Style;
        /// <summary>
        /// Set by InitialiseControl and false until then, so ShowSip reports true before a control
        /// is attached.
        /// </summary>
        private bool scannerEnabled;

        // stores converted template names so it wouldn't need to be converted every time the property is read
        static Dictionary<QuestionStyle, String> StyleTemplates;

        // Define a static class constructor
        static ScanQuestion()
        {
            StyleTemplates = new Dictionary<QuestionStyle, String>();
            StyleTemplates.Add(QuestionStyle.Small, "Questionnaire.Standard");
            StyleTemplates.Add(QuestionStyle.Large, "Questionnaire.Text");
        }

        public static IQuestion XmlRead(XmlReader questionNode, LanguageData language, DefinedDefault defaults)
        {
            var newMe = new ScanQuestion();
            newMe.ReadXml(questionNode, language, defaults);
            newMe.Style = ReadStyle(questionNode, QuestionStyle.Large);
            newMe.InvalidMessage = QuestionBase.ReadLanguage(questionNode.GetAttribute("invalidmessage"), language, null);
            // The loop keeps reading the same reader past the question's attributes, so it sees
            // every element below the question.
            while (questionNode.Read())
            {
                if (questionNode.NodeType == XmlNodeType.Element)
                    switch (questionNode.Name)
                    {
                        case "identifier":
                            newMe.Identifiers.Add(QuestionnaireIdentifier.ReadXml(questionNode, language));
                            break;
                        case "annotation":
                            QuestionBase.ReadAnnotationFromXml(newMe.Annotations, questionNode);
                            break;
                        case "setvalue":
                            QuestionBase.ReadUpdateFromXml(newMe.SystemUpdates, questionNode);
                            break;
                    }
            }
            return newMe;
        }



        public override string Template
        {
            get { return StyleTemplates[this.Style]; }
        }

        public override Evvinia.CEApp.Forms.Questionnaire.IKeyboardTemplate Keyboard
        {
            get
            {
                return null;
            }
        }
        public override bool ShowSip
        {
            get
            {
                // The on-screen keyboard is offered only when the control has no scanner.
                return !this.scannerEnabled;
            }
        }
        #region IQuestionScanResponse Members

        public HandlerResult HandleResponse(IQuestionnaireForm form, MNTextBoxEvent scanEvent, Forms.Questionnaire.Questionnaire q, IQuestionnaireData Handler)
        {
            // Can't accept scans unless they are validated
            if (!scanEvent.Validated.Validated)
                return HandlerResult.UnexplainedProblem;

            // Input with both the scanned barcode and the typed text empty counts as no answer.
            if (String.IsNullOrEmpty(scanEvent.BarcodeScanned) && String.IsNullOrEmpty(scanEvent.EnteredText))
                return HandlerResult.UnexplainedProblem;

            string extracted = "";
            // When the validated identifier has both a type and a subtype, the first configured
            // identifier of that type supplies the Extract value passed to ExtractRecordedDisplay;
            // otherwise an empty string is passed.
            if (!string.IsNullOrEmpty(scanEvent.Validated.IdentifierType)
                && !string.IsNullOrEmpty(scanEvent.Validated.IdentifierSubType))
            {
                var it = Identifiers.Find(i => i.IdentifierType == scanEvent.Validated.IdentifierType);
                if (it != null)
                    extracted = it.Extract;
            }
            string finalText = ExtractRecordedDisplay(scanEvent, extracted);

            // The whole event is kept, not just its text, so AppendAnswer can read its identifier
            // type and subtype.
            RecordedValue = scanEvent;
            RecordedDisplay = finalText;
            return HandlerResult.OK;
        }

        #endregion











        #region IRecordedValue Members

        string IRecordedValue.RValue
        {
            get { return this.RecordedDisplay; }
        }

        #endregion

        #region IQuestionIdentifiers Members

        public void InitialiseControl(BarcodeEnabledMaskedTextBox scanControl, Forms.Questionnaire.Questionnaire q)
        {
            // Gives the control the type names of every identifier listed for this question.
            String[] idTypes = Identifiers.ConvertAll(s => s.IdentifierType).ToArray();
            scanControl.IdentifierTypes = idTypes;
            IdentifierControlGlue.Glue(q.IdentifierSource, scanControl);
            // An earlier answer is shown again when the control is set up again.
            if (RecordedValue != null)
                scanControl.Text = RecordedDisplay;
            scanControl.KeystrokeReplacements = null;
            // Must run before ShowSip is read for the scanner state to apply.
            this.scannerEnabled = scanControl.ScannerEnabled;
        }

        #endregion

        #region IQuestionIdentifiers Properties

        private List<QuestionnaireIdentifier> identifiers;

        public System.Collections.Generic.List<QuestionnaireIdentifier> Identifiers
        {
            get { return this.identifiers; }
            private set { this.identifiers = value; }
        }

        #endregion

        private string invalidMessage;
        public string InvalidMessage
        {
            get
            {
                return this.invalidMessage;
            }
            private set
            {
                this.invalidMessage = value;
            }
        }
        public override HelpOptions Help
        {
            get
            {
                return HelpOptions.UpDown | HelpOptions.ENTNext | HelpOptions.ScannerImage;
            }
        }
        /// <summary>
        /// identifiertype and identifiersubtype are written only when RecordedValue holds a scan
        /// event, such as the one HandleResponse stores.
        /// </summary>
        public override System.Xml.XmlElement AppendAnswer(XmlElement RootNode)
        {
            XmlNode Node;
            XmlElement Message;
            Node = RootNode.OwnerDocument.CreateElement("add");
            Message = (XmlElement)Node;
            Message.SetAttribute("key", this.Key);
            Message.SetAttribute("value", this.RecordedDisplay);
            var mnEvent = RecordedValue as Evvinia.Controls.MNTextBoxEvent;
            if (mnEvent != null)
            {
                Message.SetAttribute("identifiertype", mnEvent.Validated.IdentifierType);
                Message.SetAttribute("identifiersubtype", mnEvent.Validated.IdentifierSubType);
            }
            return Message;
        }
    }
}
