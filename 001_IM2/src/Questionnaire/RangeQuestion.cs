/*
 * A numeric question that can check the entered value against a configured min and max and tag the
 * answer with a group name based on the result. XmlRead reads min, max, the confirm message and
 * the two group names, then the shared numeric attributes. Once the base scan handling succeeds,
 * HandleResponse parses the display text. It then accepts the value, asks the user to confirm a
 * value out of range, or clears it. The inRange flag set there decides which group AppendAnswer
 * writes.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using Evvinia.CEApp.DataSources;
using Evvinia.CEApp.Processes;
using Evvinia.Controls;

namespace Evvinia.CEApp.Forms.Questionnaire
{
    public class RangeQuestion : NumericQuestionBase, IQuestionScanResponse, IRecordedGroup
    {
        public double MinValue = 0;
        public double MaxValue = 0;
        public string ConfirmMessage = string.Empty;
        private string validGroup = string.Empty;
        private string invalidGroup = string.Empty;
        /// <summary>
        /// Only the range check sets this flag; it stays false when no check runs, so Group then
        /// gives the out-of-range group.
        /// </summary>
        private bool inRange = false;

        /// <summary>
        /// Up to five digits with an optional decimal part of one or two digits; for example
        /// 12345.67 matches and 123.456 does not.
        /// </summary>
        public override String DefaultRegex { get { return @"^\d{1,5}(?:\.\d{1,2})?$"; } }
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

        public static RangeQuestion XmlRead(
            XmlReader questionNode,
            LanguageData language,
            DefinedDefault defaults,
            Forms.Questionnaire.Questionnaire q)
        {
            RangeQuestion newMe = new RangeQuestion();
            newMe.ConfirmMessage = QuestionBase.ReadLanguage(questionNode.GetAttribute("confirmmessage"), language, null);
            newMe.invalidGroup = questionNode.GetAttribute("outofrangegroup");
            newMe.validGroup  = questionNode.GetAttribute("inrangegroup");
            // A missing or non-numeric min or max is ignored and left at 0.
            try
            {
                newMe.MinValue = Double.Parse(questionNode.GetAttribute("min"));
            }
            catch { }
            try
            {
                newMe.MaxValue = Double.Parse(questionNode.GetAttribute("max"));
            }
            catch { }
            newMe.ReadNumericXml(questionNode, language, defaults, q);
            return newMe;

        }

        #region IRecordedGroup Members

        string IRecordedGroup.Group
        {
            get { return this.inRange ? this.validGroup : this.invalidGroup; }
        }

        #endregion

        #region IQuestionScanResponse Members

        HandlerResult IQuestionScanResponse.HandleResponse(IQuestionnaireForm form, MNTextBoxEvent scanEvent, Forms.Questionnaire.Questionnaire q, IQuestionnaireData Handler)
        {
            HandlerResult result = base.HandleResponse(form, scanEvent, q, Handler);

            // The check runs only when at least one bound is non-zero and max is not below min;
            // with both at 0, for example when neither attribute is given, any value that passes
            // the base handling is accepted.
            if (result == HandlerResult.OK && (this.MinValue!=0 || this.MaxValue!=0) && this.MaxValue >= this.MinValue)
            {
                double value;
                try
                {
                    value = Double.Parse(this.RecordedDisplay);
                }
                catch (FormatException)
                {
                    return HandlerResult.UnexplainedProblem;
                }
                if (String.IsNullOrEmpty(this.RecordedDisplay) || value > this.MaxValue || value < this.MinValue)
                {
                    this.inRange = false;
                    // With a confirm message, an out-of-range value prompts yes/no. For example,
                    // with min 10 and max 20, an entry of 25 prompts. Yes keeps the value and
                    // returns OK with inRange false, so the answer carries the out-of-range group;
                    // No clears it.
                    if (!String.IsNullOrEmpty(this.RecordedDisplay) && !String.IsNullOrEmpty(this.ConfirmMessage))
                    {                        
                            if (MessagePanel.ShowYesNo(ConfirmMessage) == DialogResult.Yes)
                            {
                                return HandlerResult.OK;
                            }
                            else
                            {
                                this.RecordedValue = null;
                                this.RecordedDisplay = null;
                                return HandlerResult.ExplainedProblem;
                            }
                        
                    }
                    else
                    {
                        // Without a confirm message, the value is cleared and the result is
                        // UnexplainedProblem.
                        this.RecordedValue = null;
                        this.RecordedDisplay = null;
                        return HandlerResult.UnexplainedProblem;
                    }
                }
                this.inRange = true;
            }
            return result;
        }

        #endregion


        public override System.Xml.XmlElement AppendAnswer(XmlElement RootNode)
        {
            var node = base.AppendAnswer(RootNode);
            // The group attribute is written only when the selected group name is non-empty.
            string group = ((IRecordedGroup)this).Group;
            if (!string.IsNullOrEmpty(group))
                node.SetAttribute("group", group);
            return node;
        }
    }
}
