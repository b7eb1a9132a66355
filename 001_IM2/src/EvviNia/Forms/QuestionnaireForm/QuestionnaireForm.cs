/*
 * Runs a questionnaire on a handheld screen. A bound list shows one row per question, and an input
 * control (scan box, text box, drop-down or on-screen key pad) is set over the active row's
 * response cell. SetQuestionnaire must be called before the form loads. Load then aborts, skips
 * on, or moves to the first question whose condition is True. Key, scan and text events pass each
 * answer to the question's HandleResponse; on OK, conditions are recomputed, every row template is
 * refreshed and focus moves to the next available question. Shared validationMessage flags keep
 * the key that closes a message from being taken as an answer.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Renvaren.Controls.AdvancedList;
using Renvaren.Controls.AdvancedComboBox;
using Evvinia.CEApp.DataSources;
using Evvinia.CEApp.HHT;
using Evvinia.CEApp.Language;
using Evvinia.CEApp.Processes;
using Evvinia.CEApp.ProcessControl;
using static Evvinia.CEApp.ProcessControl.LayoutBase;
using static Evvinia.CEApp.ProcessControl.LayoutBaseForm;
using Evvinia.Controls;
using Evvinia.DeviceFactory.Interfaces;
using Evvinia.Utils;
using TextCell = Renvaren.Controls.AdvancedList.TextCell;
using Alignment = Renvaren.Controls.AdvancedList.Alignment;
using Cell = Renvaren.Controls.AdvancedList.Cell;

namespace Evvinia.CEApp.Forms.Questionnaire
{
    /// <summary>
    /// Question handlers receive this form as an argument, so they can call ConfirmQuestionResponse
    /// and GetQuestionnaire while they process an answer.
    /// </summary>
    public class QuestionnaireForm : TaskProcessForm, IQuestionnaireForm
    {
        /// <summary>
        /// Set from the translator in Load; ShowMessage falls back to it when a question supplies
        /// no invalid message.
        /// </summary>
        string DefaultInvalidMessage;
        /// <summary>
        /// True only while ForceScanControlManualSave raises the scan box's enter event; GoNext
        /// then returns false without moving, so the caller decides the row change.
        /// </summary>
        private bool fakeScanKeyPress = false;
        /// <summary>
        /// Stays null until SetQuestionnaire; most members dereference it without a check.
        /// </summary>
        private Questionnaire CurrentQuestionnaire = null;
        private IQuestionnaireData CurrentHandler = null;
        /// <summary>
        /// Follows the list's active row; it is reassigned in questionList_ActiveRowChanged after
        /// the previous question's pending input has been saved.
        /// </summary>
        private IQuestion CurrentQuestion = null;
        /// <summary>
        /// Holds EmptyKeyboard whenever the question has no key pad of its own or takes no input.
        /// </summary>
        private IKeyboardTemplate CurrentKeyboard = null;
        private IKeyboardTemplate EmptyKeyboard;
        /// <summary>
        /// Backing field for SkipIfNoQuestionnaire.
        /// </summary>
        bool act = false;

        /// <summary>
        /// Reads straight through CurrentQuestionnaire, so it needs SetQuestionnaire to have run
        /// first.
        /// </summary>
        public bool IsReadOnly
        {
            get
            {
                return CurrentQuestionnaire.IsReadOnly;
            }
        }

        /// <summary>
        /// When true, Load does not abort if no questionnaire was set.
        /// </summary>
        public bool SkipIfNoQuestionnaire
        {
            get
            {
                return act;
            }
            set
            {
                act = value;
            }
        }
        
        /// <summary>
        /// Clears the designer rows and templates from both lists; question row templates are then
        /// looked up by name in UpdateRowTemplate, and the key pad template is swapped in per
        /// question.
        /// </summary>
        public QuestionnaireForm()
        {
            InitializeComponent();

            questionList.DataRows.Clear();
            questionList.Templates.Clear();
            questionList.GridLines = false;
            // The stylus press and release bracket changingRowIndex the same way programmatic row
            // moves do.
            questionList.MouseDown += new MouseEventHandler(QuestionListOnMouseDown);
            questionList.MouseUp += new MouseEventHandler(QuestionListOnMouseUp);

            EmptyKeyboard = new EmptyKeyboard();
            keyEntryList.Templates.Clear();
            keyEntryList.DataRows.Clear();
            // The key pad list gets a single empty row, which the current keyboard's template
            // draws as its buttons.
            keyEntryList.DataRows.Add(new Row());

            selectControl.Templates.Clear();
            var st = FactoryX.Create<ISelectTemplate>("Standard");
            selectControl.Templates.Add(st.Listed);
            selectControl.Templates.Add(st.Selected);
            // The container is built here so that Dispose also disposes the input panel timer.
            components = new Container();
            components.Add(this.inputPanelTimer);
            // Only 3:4 screens track the soft input panel and resize the layout around it; other
            // screens keep a fixed layout.
            if (Hardware.Instance.Device.ScreenAspectRatio == AspectRatio.Ratio_3_4)
            {
                LayoutManager.InputPanel.AddEnableChangedEvent(inputPanel_EnabledChanged);
            }
            LayoutManager.InputPanel.Enabled = false;

            BackKey += new EventHandler(menuBack_Click);
        }

        private void QuestionListOnMouseUp(object sender, MouseEventArgs e)
        {
            changingRowIndex = false;
        }

        private void QuestionListOnMouseDown(object sender, MouseEventArgs mouseEventArgs)
        {
            changingRowIndex = true;
        }

        /// <summary>
        /// The left soft key opens a menu whose only entry is Back.
        /// </summary>
        public override SoftKey LeftSoftKeyAction
        {
            get
            {
                return new SoftKey("Menu", LeftSoftKeyMenu, true);
            }
        }

        public IEnumerable<SoftKey> LeftSoftKeyMenu
        {
            get
            {
                yield return new SoftKey("Back", new EventHandler(this.menuBack_Click), true);
            }
        }

        /// <summary>
        /// Done is handled by menuDone_Click, which advances first and finishes the task only from
        /// the last available question.
        /// </summary>
        public override SoftKey RightSoftKeyAction
        {
            get
            {
                return new SoftKey("Done", new EventHandler(this.menuDone_Click), true);
            }
        }
        /// <summary>
        /// Load decides whether the form is shown at all, then arranges the footer and selects the
        /// first answerable question.
        /// </summary>
        private void QuestionnaireForm_Load(object sender, EventArgs e)
        {
            ProcessObserver.Loading(this);
            // With no questionnaire the task is aborted unless SkipIfNoQuestionnaire allows it to
            // continue.
            if (CurrentQuestionnaire == null && !SkipIfNoQuestionnaire)
            {
                AbortTask();
                return;
            }

            // Read-only mode gives the key pad's height to the question list: with designer sizes
            // the list grows from 153 to 216, the pad top moves from 204 to 267 and its height
            // becomes 0.
            if (IsReadOnly)
            {
                questionList.Height += keyEntryList.Height;
                keyEntryList.Top += keyEntryList.Height;
                keyEntryList.Height = 0;
            }
            // Kept so inputPanel_EnabledChanged can restore the list after the input panel closes.
            questionListOrigSize = questionList.Size;

            // A questionnaire with nothing visible is reported to the observer and passed over
            // without being shown.
            if (CurrentQuestionnaire == null || !CurrentQuestionnaire.VisibleQuestions)
            {
                ProcessObserver.Update(this);
                Next();
                return;
            }
            DefaultInvalidMessage = Translator.Translate("DefaultInvalidMessage", "Invalid information");
            questionList.Focus();
            IScreenFooter footer = LayoutManager.GetScreenFooter(this);
            // The footer sits just above the key pad; origFooter records this spot for the input
            // panel logic.
            footerPanel.Top = keyEntryList.Top - footerPanel.Height;
            footer.UpDown = true;
            footer.UpDownText = Translator.TextWithDefault("Footer_UpDownText", "move");
            footer.HelpText = Translator.TextWithDefault("Footer_HelpText", "/bENT/b enter");
            footer.UpdateFooterBarcode(false);
            origFooter = this.footerPanel.Top;
            // Starting at -1 lets GoNext check from row 0: the loop increments i to 0 before
            // testing the first condition.
            questionList.ActiveRowIndex = -1;
            GoNext();
        }

        /// <summary>
        /// The order matters: the save calls below still see the previous CurrentQuestion, so
        /// pending scan or text input is stored against the question it was typed for before the
        /// switch.
        /// </summary>
        private void questionList_ActiveRowChanged(object sender, EventArgs e)
        {
            questionList.EnsureVisible(questionList.ActiveRowIndex, false);
            ForceScanControlManualSave();
            ForceTextControlManualSave();
            CurrentQuestion = CurrentQuestionnaire[questionList.ActiveRowIndex];
            // Read-only forms and questions whose condition is not True get no input control and
            // no key pad.
            if (IsReadOnly || CurrentQuestion.CheckCondition(CurrentQuestionnaire) != ConditionResult.True)
            {
                CurrentKeyboard = EmptyKeyboard;
                LayoutManager.InputPanel.Enabled = false;
                HideControls();
            }
            else
            {
                PositionControl(true);
                // A question without its own keyboard uses the empty one, and then the system
                // input panel follows the question's ShowSip setting.
                CurrentKeyboard = CurrentQuestion.Keyboard ?? EmptyKeyboard;
                if (CurrentKeyboard == EmptyKeyboard)
                {
                    LayoutManager.InputPanel.Enabled = CurrentQuestion.ShowSip;
                }
                else
                {
                    LayoutManager.InputPanel.Enabled = false;
                    // With a key pad on screen the input panel is kept off, and the hardware keys
                    // are set to symbol or numeric mode to match the pad.
                    if (CurrentKeyboard.AlphaMode)
                    {
                        Hardware.Instance.Device.Keyboard.SetPreferredKeyboardMode(PreferredKeyboardMode.Symbol);
                    }
                    else
                    {
                        Hardware.Instance.Device.Keyboard.SetPreferredKeyboardMode(PreferredKeyboardMode.Numeric);
                    }
                }
            }
            // The key pad list always shows the current keyboard's template, which may be the
            // empty one.
            keyEntryList.Templates.Clear();
            keyEntryList.Templates.Add(CurrentKeyboard.Template);
        }

        /// <summary>
        /// Returns the response cell's bounds relative to the list. In a ".Selected" row it is the
        /// cell named "control"; otherwise it is cell 1. Callers offset the result by the list's
        /// location.
        /// </summary>
        public Rectangle GetControlCellBounds()
        {
            Row row = questionList.DataRows[questionList.ActiveRowIndex];
            if (row.Template.Name.EndsWith(".Selected"))
            {
                Cell control = row.Template.CellTemplates["control"];
                return questionList.GetCellBounds(row.Index, row.Template.CellTemplates.IndexOf(control));
            }
            else
            {
                return questionList.GetCellBounds(row.Index, 1);
            }
        }

        /// <summary>
        /// Hides and empties all three input controls and resets the footer, so no value from the
        /// previous question is left in them.
        /// </summary>
        void HideControls()
        {
            this.textControl.Visible = false;
            this.textControl.Text = "";
            this.questionList.Focus();
            this.scanControl.Visible = false;
            this.scanControl.Text = "";
            IScreenFooter footer = LayoutManager.GetScreenFooter(this);
            this.selectControl.Visible = false;
            this.selectControl.Items.Clear();
            this.selectControl.SelectedIndex = -1;
            footer.UpdateFooterBarcode(false);
            footer.UpDown = true;
            footer.ShowHelp = false;
            questionList.Focus();
        }

        /// <summary>
        /// Places the input control for CurrentQuestion. Key response is checked first, then scan,
        /// then text, so a question implementing several interfaces is treated as a key question.
        /// With hideFirst false, as on scroll, typed text is kept and only the position is updated.
        /// </summary>
        void PositionControl(bool hideFirst)
        {
            if (hideFirst)
            {
                HideControls();
            }
            IQuestionScanResponse iqsr = CurrentQuestion as IQuestionScanResponse;
            IQuestionTextResponse iqtr = CurrentQuestion as IQuestionTextResponse;
            IQuestionKeyResponse iqkr = CurrentQuestion as IQuestionKeyResponse;
            IScreenFooter footer = LayoutManager.GetScreenFooter(this);
            if (iqkr != null)
            {
                // Footer hints come from the question's Help bit flags: ScannerImage, UpDown and
                // ENTNext each control one hint.
                footer.UpdateFooterBarcode((CurrentQuestion.Help & HelpOptions.ScannerImage) == HelpOptions.ScannerImage);
                footer.UpDown = (CurrentQuestion.Help & HelpOptions.UpDown) == HelpOptions.UpDown;
                footer.ShowHelp = (CurrentQuestion.Help & HelpOptions.ENTNext) == HelpOptions.ENTNext;
                SelectQuestion iqs = CurrentQuestion as SelectQuestion;
                if (iqs != null)
                {
                    // Only SelectQuestion fills the drop-down; other key questions are answered
                    // through the key pad or hardware keys.
                    iqkr.InitialiseControl(this.selectControl, CurrentQuestionnaire);
                }
            }
            else if (iqsr != null)
            {
                Rectangle controlArea = GetControlCellBounds();
                // The cell bounds are list-relative. For example, a cell at (170, 4) sized 80 by
                // 24, in a list at (2, 29), puts the control at (172, 33) with the same size.
                controlArea.Offset(questionList.Left, questionList.Top);
                iqsr.InitialiseControl(this.scanControl, CurrentQuestionnaire);
                scanControl.BorderStyle = BorderStyle.FixedSingle;
                scanControl.Top = controlArea.Top;
                scanControl.Left = controlArea.Left;
                scanControl.Height = controlArea.Height;
                scanControl.Width = controlArea.Width;
                scanControl.BringToFront();
                scanControl.Visible = true;
                scanControl.Focus();
                // The barcode hint also needs the scan box to have barcode input enabled.
                footer.UpdateFooterBarcode(scanControl.BarcodeEnabled && ((CurrentQuestion.Help & HelpOptions.ScannerImage) == HelpOptions.ScannerImage));
                footer.UpDown = (CurrentQuestion.Help & HelpOptions.UpDown) == HelpOptions.UpDown;
                footer.ShowHelp = (CurrentQuestion.Help & HelpOptions.ENTNext) == HelpOptions.ENTNext;
            }
            else if (iqtr != null)
            {
                Rectangle controlArea = GetControlCellBounds();
                controlArea.Offset(questionList.Left, questionList.Top);
                iqtr.InitialiseControl(this.textControl, CurrentQuestionnaire);
                textControl.BorderStyle = BorderStyle.FixedSingle;
                textControl.Top = controlArea.Top;
                textControl.Left = controlArea.Left;
                textControl.Height = controlArea.Height;
                textControl.Width = controlArea.Width;
                textControl.BringToFront();
                textControl.Visible = true;
                textControl.Focus();
                footer.UpdateFooterBarcode((CurrentQuestion.Help & HelpOptions.ScannerImage) == HelpOptions.ScannerImage);
                footer.UpDown = (CurrentQuestion.Help & HelpOptions.UpDown) == HelpOptions.UpDown;
                footer.ShowHelp = (CurrentQuestion.Help & HelpOptions.ENTNext) == HelpOptions.ENTNext;
            }
        }

        /// <summary>
        /// Marks a message as showing and the last answer as not accepted. An empty Message shows
        /// DefaultInvalidMessage instead.
        /// </summary>
        void ShowMessage(string Message)
        {
            validationMessageShown = true;
            validationMessageOK = false;
            if (!string.IsNullOrEmpty(Message))
            {
                MessagePanel.ShowOK(Message);
            }
            else
            {
                MessagePanel.ShowOK(DefaultInvalidMessage);
            }
        }

        /// <summary>
        /// A key pad tap is passed to the current keyboard as the tapped cell's index.
        /// </summary>
        private void keyEntryList_CellClick(object sender, CellEventArgs e)
        {
            CurrentKeyboard.CellPressed(e.CellIndex);
        }

        /// <summary>
        /// Moves to the next row whose condition is True and returns true, or returns false without
        /// moving. It returns false at the last row and while fakeScanKeyPress is set. For example,
        /// with rows 0 to 3, active row 1 and row 2 hidden, it moves to row 3. Setting
        /// ActiveRowIndex raises ActiveRowChanged, which updates CurrentQuestion.
        /// </summary>
        bool GoNext()
        {
            if (!fakeScanKeyPress)
            {
                int i = questionList.ActiveRowIndex;
                if (i != this.questionList.DataRows.Count - 1)
                {
                    while (i < this.questionList.DataRows.Count - 1)
                    {
                        i++;
                        var condition = CurrentQuestionnaire[i].CheckCondition(CurrentQuestionnaire);
                        if (condition == ConditionResult.True)
                        {
                            changingRowIndex = true;
                            questionList.ActiveRowIndex = i;
                            changingRowIndex = false;
                            return true;
                        }
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Moves to the nearest earlier row whose condition is True. If there is none, it plays a
        /// warning and stays. Unlike GoNext it ignores fakeScanKeyPress.
        /// </summary>
        void GoPrevious()
        {
            int i = questionList.ActiveRowIndex;
            while (i > 0)
            {
                i--;
                var condition = CurrentQuestionnaire[i].CheckCondition(CurrentQuestionnaire);
                if (condition == ConditionResult.True)
                {
                    changingRowIndex = true;
                    questionList.ActiveRowIndex = i;
                    changingRowIndex = false;
                    return;
                }
            }
            AppSounds.MinorWarning.Emit();
        }

        /// <summary>
        /// Enter on a question that expects no answer just advances; other keys go to the question
        /// as an answer.
        /// </summary>
        private void questionList_KeyUp(object sender, KeyEventArgs e)
        {
            switch (e.KeyData)
            {
                case Keys.Down:
                    GoNext();
                    break;
                case Keys.Up:
                    GoPrevious();
                    break;
                case Keys.Enter:
                    if (!CurrentQuestion.ExpectingAnswer(CurrentQuestionnaire))
                    {
                        GoNext();
                    }
                    else
                    {
                        HandleListKey(e.KeyData);
                    }
                    break;
                default:
                    HandleListKey(e.KeyData);
                    break;
            }
            // Clearing both flags after every key lets the key that closes a message be swallowed,
            // while later keys are handled normally.
            validationMessageShown = false;
            validationMessageOK = false;
        }

        /// <summary>
        /// Keys are ignored while a message is showing. After the Done prompt sets
        /// validationMessageAnswered, one key only clears that flag.
        /// </summary>
        void HandleListKey(Keys keyData)
        {
            if (validationMessageShown == false)
            {
                if (validationMessageAnswered == false)
                {
                    HandleExpectedKey(keyData);
                }
                else
                {
                    validationMessageAnswered = false;
                }
            }
        }

        void HandleExpectedKey(Keys keyPressed)
        {
            IQuestionKeyResponse iqkr = CurrentQuestion as IQuestionKeyResponse;
            // A question without key handling counts as UnexplainedProblem and gets only the
            // warning sound.
            HandlerResult response = (iqkr == null) ? HandlerResult.UnexplainedProblem : iqkr.HandleResponse(this, CurrentKeyboard, keyPressed);
            switch (response)
            {
                case HandlerResult.OK:
                    CurrentQuestionnaire.UpdateConditions();
                    UpdateQuestionnaireTemplates();
                    GoNext();
                    break;
                default:
                    AppSounds.MinorWarning.Emit();
                    break;
            }
        }

        /// <summary>
        /// Must be called before the form loads. It binds the list to the questionnaire, shows its
        /// title in the header and applies each row's template.
        /// </summary>
        public void SetQuestionnaire(Questionnaire toUse, IQuestionnaireData handler)
        {
            CurrentQuestionnaire = toUse;
            CurrentHandler = handler;
            LayoutManager.GetScreenHeader(this).Text = CurrentQuestionnaire.Title;
            questionList.DataSource = CurrentQuestionnaire;
            UpdateQuestionnaireTemplates();
        }

        public Questionnaire GetQuestionnaire()
        {
            return CurrentQuestionnaire;
        }

        /// <summary>
        /// Lets a question handler ask for confirmation. A non-empty Message replaces the
        /// configured text. Setting the shown flag keeps the key that closes the panel from being
        /// read as an answer.
        /// </summary>
        public DialogResult ConfirmQuestionResponse(string Message)
        {
            UserErrorMessage.SimpleConfirmFormSettings confirmSettings = UserErrorMessage.GetSimpleConfirmFormSettings(UserErrorMessages.QuestionnaireConfirmation);
            if (!string.IsNullOrEmpty(Message))
            {
                confirmSettings.ConfirmText = Message;
            }
            validationMessageShown = true;
            validationMessageOK = false;
            return MessagePanel.Show(confirmSettings.ConfirmUIType, confirmSettings.ConfirmText, confirmSettings.DefaultResult, confirmSettings.MenuItems);
        }

        /// <summary>
        /// Re-templates every row after conditions change, then redraws the list once.
        /// </summary>
        void UpdateQuestionnaireTemplates()
        {
            foreach (BoundRow row in questionList.DataRows)
            {
                UpdateRowTemplate(row);
            }
            this.questionList.Refresh();
        }

        /// <summary>
        /// Builds the template name from the question's Template plus a state suffix. For example,
        /// "Text" with a True condition uses "Text.Listed" for the normal and alternate templates
        /// and "Text.Selected" for the active and selected ones. Any other condition result leaves
        /// the row's templates unchanged.
        /// </summary>
        void UpdateRowTemplate(BoundRow row)
        {
            IQuestion q = row.Data as IQuestion;
            string template = q.Template;
            var condition = q.CheckCondition(CurrentQuestionnaire);
            switch (condition)
            {
                case ConditionResult.True:
                    row.TemplateIndex = row.AlternateTemplateIndex = questionList.GetTemplateIndex(template + ".Listed", TemplateParameters.Empty);
                    row.ActiveTemplateIndex = row.SelectedTemplateIndex = questionList.GetTemplateIndex(template + ".Selected", TemplateParameters.Empty);
                    break;
                case ConditionResult.Hide:
                    row.TemplateIndex = row.AlternateTemplateIndex = row.ActiveTemplateIndex = row.SelectedTemplateIndex = questionList.GetTemplateIndex(template + ".Hidden", TemplateParameters.Empty);
                    break;
                case ConditionResult.Disable:
                    row.TemplateIndex = row.AlternateTemplateIndex = row.ActiveTemplateIndex = row.SelectedTemplateIndex = questionList.GetTemplateIndex(template + ".Disabled", TemplateParameters.Empty);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Rows the list validates get their template chosen from the current condition.
        /// </summary>
        private void questionList_ValidateData(object sender, ValidateDataArgs e)
        {
            UpdateRowTemplate(e.DataRow as BoundRow);
        }

        /// <summary>
        /// Keeps the input control over its cell while the list scrolls, without clearing what was
        /// typed.
        /// </summary>
        private void questionList_Scroll(object sender, EventArgs e)
        {
            if (!IsReadOnly)
            {
                PositionControl(false);
            }
        }

        private void OnScanEvent(object source, MNTextBoxEvent e)
        {
            HandleQuestionInput(e);
        }

        /// <summary>
        /// Blank input on a question that allows it is accepted without calling any handler.
        /// Otherwise the scan handler decides: OK recomputes conditions and advances,
        /// ExplainedProblem means the handler has already told the user, and anything else shows
        /// the question's invalid message.
        /// </summary>
        private void HandleQuestionInput(MNTextBoxEvent e)
        {
            IQuestionScanResponse iqsr = CurrentQuestion as IQuestionScanResponse;
            if (CurrentQuestion.AllowNullOrBlankEntry && string.IsNullOrEmpty(e.EnteredText))
            {
                validationMessageOK = true;
                CurrentQuestionnaire.UpdateConditions();
                UpdateQuestionnaireTemplates();
                GoNext();
                return;
            }
            if (iqsr != null)
            {
                switch (iqsr.HandleResponse(this, e, CurrentQuestionnaire, CurrentHandler))
                {
                    case HandlerResult.OK:
                        validationMessageOK = true;
                        CurrentQuestionnaire.UpdateConditions();
                        UpdateQuestionnaireTemplates();
                        GoNext();
                        break;
                    case HandlerResult.ExplainedProblem:
                        validationMessageShown = true;
                        break;
                    case HandlerResult.UnexplainedProblem:
                    default:
                        ShowMessage(iqsr.InvalidMessage);
                        break;
                }
            }
            else
            {
                AppSounds.MinorWarning.Emit();
            }
        }

        /// <summary>
        /// Rejected scans show the question's invalid message, or only a warning sound when the
        /// question takes no scan.
        /// </summary>
        void OnBadScan(object source, MNTextBoxEvent e)
        {
            IQuestionScanResponse iqsr = CurrentQuestion as IQuestionScanResponse;
            if (iqsr != null)
            {
                ShowMessage(iqsr.InvalidMessage);
            }
            else
            {
                AppSounds.MinorWarning.Emit();
            }
        }

        /// <summary>
        /// Marking the input as Manual means a later ForceScanControlManualSave skips this entry,
        /// because it resubmits only input that is still marked Keyboard.
        /// </summary>
        private void OnEnterEvent(object source, MNTextBoxEvent e)
        {
            this.scanControl.LastInputMethod = HelperUtils.InputMethod.Manual;
            HandleQuestionInput(e);
        }

        /// <summary>
        /// The store action always reports success, so Up and Down always move after any typed scan
        /// input is flushed.
        /// </summary>
        private void scanControl_KeyUp(object sender, KeyEventArgs e)
        {
            HandleControlKey(e, iq => StoreScanControl(this.scanControl.Text, iq));
        }

        /// <summary>
        /// Only Up and Down are handled. The current answer is stored through the given predicate;
        /// on success conditions and templates are refreshed and the row moves, otherwise a warning
        /// plays and focus stays.
        /// </summary>
        void HandleControlKey(KeyEventArgs e, Predicate<IQuestion> StoreCurrentAction)
        {
            switch (e.KeyData)
            {
                case Keys.Up:
                    if (StoreCurrentAction(CurrentQuestion))
                    {
                        CurrentQuestionnaire.UpdateConditions();
                        UpdateQuestionnaireTemplates();
                        GoPrevious();
                        validationMessageOK = false;
                    }
                    else
                    {
                        AppSounds.MinorWarning.Emit();
                    }
                    break;
                case Keys.Down:
                    if (StoreCurrentAction(CurrentQuestion))
                    {
                        CurrentQuestionnaire.UpdateConditions();
                        UpdateQuestionnaireTemplates();
                        GoNext();
                        validationMessageOK = false;
                    }
                    else
                    {
                        AppSounds.MinorWarning.Emit();
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// A carriage return (0x0d) is swallowed so the multiline box never inserts a line break.
        /// </summary>
        private void textControl_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 0x0d)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Enter is handled as Down: store the text, then move to the next question.
        /// </summary>
        private void textControl_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Enter)
            {
                e.Handled = true;
                KeyEventArgs te = new KeyEventArgs(Keys.Down);
                HandleControlKey(te, iq => StoreTextControl(this.textControl.Text, iq));
            }
            else 
            {
                HandleControlKey(e, iq => StoreTextControl(this.textControl.Text, iq));
            }
        }

        /// <summary>
        /// Saves the text box value while it is showing. The result is not checked, so a rejected
        /// value does not stop the row change.
        /// </summary>
        void ForceTextControlManualSave()
        {
            if (this.textControl.Visible)
            {
                StoreTextControl(this.textControl.Text, CurrentQuestion);
            }
        }

        /// <summary>
        /// Returns true only when the question's text handler reports OK; questions without text
        /// handling fail.
        /// </summary>
        bool StoreTextControl(string Value, IQuestion question)
        {
            IQuestionTextResponse iqtr = question as IQuestionTextResponse;
            HandlerResult response = (iqtr == null) ? HandlerResult.UnexplainedProblem : iqtr.HandleResponse(this, Value, CurrentQuestionnaire);
            return (response == HandlerResult.OK);
        }

        /// <summary>
        /// Always reports success without storing anything.
        /// </summary>
        bool DoNotStoreScanControl(IQuestion ignoreThis)
        {
            return true;
        }

        /// <summary>
        /// Value and question are not used here. The flush goes through the scan box's own enter
        /// event, and the result is always true.
        /// </summary>
        bool StoreScanControl(string Value, IQuestion question)
        {
            ForceScanControlManualSave();
            return true;
        }

        /// <summary>
        /// Resubmits typed input by raising the scan box's enter event, which reaches OnEnterEvent
        /// and HandleQuestionInput. fakeScanKeyPress stops that path's GoNext from moving the row
        /// while the caller is already changing it.
        /// </summary>
        void ForceScanControlManualSave()
        {
            if (this.scanControl.Visible && this.scanControl.LastInputMethod == HelperUtils.InputMethod.Keyboard)
            {
                fakeScanKeyPress = true;
                this.scanControl.EnterKeyEvent();
                fakeScanKeyPress = false;
            }
        }

        /// <summary>
        /// Done advances if a later question is available. Only from the last one does it finish:
        /// read-only forms go straight to Next, others flush scan input and then require every
        /// required question to be answered.
        /// </summary>
        private void menuDone_Click(object sender, EventArgs e)
        {
            validationMessageShown = false;
            validationMessageOK = false;
            if (GoNext())
            {
                return;
            }
            if (IsReadOnly)
            {
                Next();
                return;
            }
            else
            {
                ForceScanControlManualSave();
                // The flush may have shown a message. Finishing goes ahead only if no message is
                // showing or the flushed answer was accepted.
                if (!validationMessageShown || validationMessageOK)
                {
                    if (CurrentQuestionnaire.AllRequiredQuestionsAnswered)
                    {
                        ProcessObserver.Update(this);
                        Next();
                    }
                    else
                    {
                        this.ShowMessage(Translator.Text("AnswerAllQuestionsPrompt"));
                        validationMessageAnswered = true;
                        // An index of -1 means there is no required question to jump to.
                        if (CurrentQuestionnaire.RequiredQuestionIndex > -1)
                        {
                            changingRowIndex = true;
                            questionList.ActiveRowIndex = CurrentQuestionnaire.RequiredQuestionIndex;
                            changingRowIndex = false;
                        }
                    }
                }
                validationMessageShown = false;
                validationMessageOK = false;
            }
        }

        private void menuBack_Click(object sender, EventArgs e)
        {
            Back();
        }

        /// <summary>
        /// When the list is closed, Up and Down move between questions. When it is open, they move
        /// the selection within bounds, which raises SelectedIndexChanged and records the choice.
        /// Enter opens the list, or closes it and advances. Other keys go to the question handler
        /// as answers.
        /// </summary>
        private void selectControl_KeyUp(object sender, KeyEventArgs e)
        {
            string originalKey = CurrentQuestion.Key;
            switch (e.KeyCode)
            {
                case Keys.Up:
                    if (!selectControl.DroppedDown)
                    {
                        e.Handled = true;
                        GoPrevious();
                    }
                    else
                    {
                        if (selectControl.SelectedIndex > 0)
                        {
                            selectControl.SelectedIndex -= 1;
                        }
                    }
                    break;
                case Keys.Down:
                    if (!selectControl.DroppedDown)
                    {
                        e.Handled = true;
                        GoNext();
                    }
                    else
                    {
                        if (selectControl.SelectedIndex < selectControl.Items.Count - 1)
                        {
                            selectControl.SelectedIndex += 1;
                        }
                    }
                    break;
                case Keys.Enter:
                    if (selectControl.DroppedDown)
                    {
                        selectControl.DroppedDown = false;
                        questionList.Focus();
                        GoNext();
                    }
                    else
                    {
                        selectControl.DroppedDown = true;
                    }
                    break;
                default:
                    if (validationMessageShown == false)
                    {
                        IQuestionKeyResponse iqkr = CurrentQuestion as IQuestionKeyResponse;
                        HandlerResult response = (iqkr == null) ? HandlerResult.UnexplainedProblem : iqkr.HandleResponse(this, CurrentKeyboard, e.KeyData);
                        switch (response)
                        {
                             case HandlerResult.OK:
                                selectControl.SelectedItem = CurrentQuestion.RecordedValue;
                                selectControl.DroppedDown = false;
                                questionList.Focus();
                                CurrentQuestionnaire.UpdateConditions();
                                UpdateQuestionnaireTemplates();
                                GoNext();
                                // If GoNext did not move, for example on the last question, the
                                // same question stays active and its list is kept closed.
                                if (CurrentQuestion.Key == originalKey)
                                {
                                    selectControl.DroppedDown = false;
                                }
                                break;
                            default:
                                AppSounds.MinorWarning.Emit();
                                break;
                        }
                    }
                    validationMessageShown = false;
                    break;
            }
        }

        /// <summary>
        /// Records the chosen option by giving the handler the first character of the option's
        /// KeyPress as a key code. For example, "1" is character 49, which is Keys.D1. Items that
        /// are not QuestionnaireOption are ignored, and an accepted choice refreshes the row
        /// without moving.
        /// </summary>
        private void selectControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!(selectControl.SelectedItem is QuestionnaireOption))
            {
                return;
            }
            IQuestionKeyResponse iqkr = CurrentQuestion as IQuestionKeyResponse;
            HandlerResult response = (iqkr == null) ? HandlerResult.UnexplainedProblem : iqkr.HandleResponse(this, CurrentKeyboard, (Keys)(selectControl.SelectedItem as QuestionnaireOption).KeyPress[0]);
            switch (response)
            {
                case HandlerResult.OK:
                    questionList.DataRows[questionList.ActiveRowIndex].Update();
                    CurrentQuestionnaire.UpdateConditions();
                    UpdateQuestionnaireTemplates();
                    break;
            }
        }

        /// <summary>
        /// Subscribed only on 3:4 screens. When the input panel opens, the list shrinks and a timer
        /// watches for height changes; when it closes, the sizes saved in Load are restored.
        /// </summary>
        void inputPanel_EnabledChanged(object sender, EventArgs e)
        {
            if (LayoutManager.InputPanel.Enabled)
            {
                AdjustInputPanelLayout();
                inputPanelTimer.Enabled = true;
            }
            else
            {
                if (CurrentQuestion is TextQuestion)
                {
                    // On the last available question no row change will save the text, so changed
                    // text is stored here through a simulated Down.
                    if (IsLastQuestion(questionList.ActiveRowIndex) && CurrentQuestion.RecordedDisplay != textControl.Text)
                    {
                        KeyEventArgs e1 = new KeyEventArgs(Keys.Down);
                        HandleControlKey(e1, iq => StoreTextControl(this.textControl.Text, iq));
                    }
                }
                inputPanelTimer.Enabled = false;
                questionList.Size = questionListOrigSize;
                footerPanel.Top = origFooter;
            }
        }

        /// <summary>
        /// Returns true when no later row that is not a label has a True condition. For example, if
        /// only labels and hidden questions follow row 4, IsLastQuestion(4) is true.
        /// </summary>
        bool IsLastQuestion(int rowIndex)
        {
            rowIndex++;
            while (rowIndex < CurrentQuestionnaire.Count)
            {
                if (!(CurrentQuestionnaire[rowIndex] is QuestionnaireLabel))
                {
                    if (CurrentQuestionnaire[rowIndex].CheckCondition(CurrentQuestionnaire) == ConditionResult.True)
                    {
                        return false;
                    }
                }
                rowIndex++;
            }
            return true;
        }

        /// <summary>
        /// Polls because the input panel height can change while it stays open; the layout is
        /// redone only when the height differs.
        /// </summary>
        void inputPanel_Tick(object sender, EventArgs e)
        {
            if (LayoutManager.InputPanel.Height != inputPanelHeight)
            {
                AdjustInputPanelLayout();
            }
        }

        /// <summary>
        /// The list fills the space from its top down to the input panel, minus the footer. For
        /// example, with the pad bottom at 267, a panel 80 high, a footer 20 high and the list top
        /// at 29, the height becomes 138. The footer then goes directly under the list.
        /// </summary>
        void AdjustInputPanelLayout()
        {
            inputPanelHeight = LayoutManager.InputPanel.Height;
            questionList.Size = new Size(questionList.Size.Width, keyEntryList.Bottom - LayoutManager.InputPanel.Height - footerPanel.Height - questionList.Top);
            footerPanel.Top = questionList.Bottom;
            questionList.EnsureVisible(questionList.ActiveRowIndex);
        }

        Size questionListOrigSize;
        int origFooter;
        int inputPanelHeight;
        /// <summary>
        /// Set around programmatic row changes and while the stylus is pressed on the list.
        /// </summary>
        bool changingRowIndex = false;
        /// <summary>
        /// True while a validation or confirmation message is up; key handlers skip answers while
        /// it is set.
        /// </summary>
        bool validationMessageShown = false;
        /// <summary>
        /// Set when Done shows the answer-all prompt, so HandleListKey consumes the next key.
        /// </summary>
        bool validationMessageAnswered = false;
        /// <summary>
        /// True when the last scan or blank entry was accepted; Done may then finish even though a
        /// message was shown.
        /// </summary>
        bool validationMessageOK = false;

        /// <summary>
        /// Unhooks the input panel handler and turns the panel off, so it does not stay open after
        /// the form closes.
        /// </summary>
        private void QuestionnaireForm_Closing(object sender, CancelEventArgs e)
        {
            LayoutManager.InputPanel.RemoveEnableChangedEvent(inputPanel_EnabledChanged);
            LayoutManager.InputPanel.Enabled = false;
        }

        /// <summary>
        /// components holds the input panel timer, so disposing it stops the timer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The constructor clears the question and key pad templates added here
        /// and replaces them at run time.
        /// </summary>
        private void InitializeComponent()
        {
            this.questionList = new MNAdvancedList();
            this.listedQuestion = new RowTemplate();
            this.listedQuestionCell = new TextCell();
            this.listedResponseCell = new TextCell();
            this.selectedQuestion = new RowTemplate();
            this.selectedQuestionCell = new TextCell();
            this.selectedResponseCell = new TextCell();
            this.textControl = new TextBox();
            this.keyEntryList = new AdvancedList();
            this.prototypeTemplate = new RowTemplate();
            this.prototypeBtn0 = new TextCell();
            this.prototypeBtn1 = new TextCell();
            this.prototypeBtn2 = new TextCell();
            this.prototypeBtn3 = new TextCell();
            this.prototypeBtn4 = new TextCell();
            this.prototypeBtn5 = new TextCell();
            this.prototypeBtn6 = new TextCell();
            this.prototypeBtn7 = new TextCell();
            this.inputPanelTimer = new System.Windows.Forms.Timer();
            this.scanControl = new BarcodeEnabledMaskedTextBox();
            this.selectControl = new AdvancedComboBox();
            this.SuspendLayout();
            // 
            // questionList
            // 
            this.questionList.ActiveTemplateIndex = 1;
            this.questionList.AlternateTemplateIndex = 0;
            this.questionList.AutoSelectRow = true;
            this.questionList.BackgroundImage = null;
            this.questionList.DataSource = null;
            this.questionList.FocusOnClick = true;
            this.questionList.Location = new Point(2, 29);
            this.questionList.Name = "questionList";
            this.questionList.ScrollbarSmallChange = 16;
            this.questionList.SelectedTemplateIndex = 1;
            this.questionList.ShowScrollbar = false;
            this.questionList.Size = new Size(236, 153);
            this.questionList.TabIndex = 1;
            this.questionList.Templates.Add(this.listedQuestion);
            this.questionList.Templates.Add(this.selectedQuestion);
            this.questionList.ToolTipAllCell = false;
            this.questionList.TooltipBackColor = SystemColors.Info;
            this.questionList.TooltipForeColor = SystemColors.InfoText;
            this.questionList.TouchScrolling = true;
            this.questionList.ValidateData += new ValidateDataEventHandler(this.questionList_ValidateData);
            this.questionList.Scroll += new EventHandler(this.questionList_Scroll);
            this.questionList.ActiveRowChanged += new EventHandler(this.questionList_ActiveRowChanged);
            this.questionList.KeyUp += new KeyEventHandler(this.questionList_KeyUp);
            // 
            // listedQuestion
            // 
            this.listedQuestion.BackColor = Color.Gainsboro;
            this.listedQuestion.CellTemplates.Add(this.listedQuestionCell);
            this.listedQuestion.CellTemplates.Add(this.listedResponseCell);
            this.listedQuestion.ForeColor = Color.Black;
            this.listedQuestion.Height = 32;
            this.listedQuestion.Name = "listedQuestion";
            // 
            // listedQuestionCell
            // 
            this.listedQuestionCell.Alignment = (Alignment)2;
            this.listedQuestionCell.BackColor = Color.Gainsboro;
            this.listedQuestionCell.CellSource.ColumnIndex = 0;
            this.listedQuestionCell.DesignName = "listedQuestionCell";
            this.listedQuestionCell.ForeColor = Color.Black;
            this.listedQuestionCell.Location = new Point(0, 0);
            this.listedQuestionCell.SelectedTextCompareOptions = System.Globalization.CompareOptions.IgnoreCase;
            this.listedQuestionCell.Size = new Size(170, 32);
            // 
            // listedResponseCell
            // 
            this.listedResponseCell.Alignment = (Alignment)0;
            this.listedResponseCell.BackColor = Color.Gainsboro;
            this.listedResponseCell.Border = (BorderType)1;
            this.listedResponseCell.DesignName = "listedResponseCell";
            this.listedResponseCell.ForeColor = Color.ForestGreen;
            this.listedResponseCell.Location = new Point(170, 4);
            this.listedResponseCell.SelectedTextCompareOptions = System.Globalization.CompareOptions.IgnoreCase;
            this.listedResponseCell.Size = new Size(80, 24);
            this.listedResponseCell.TextFont = new Font("Tahoma", 9F, FontStyle.Regular);
            // 
            // selectedQuestion
            // 
            this.selectedQuestion.BackColor = Color.DarkSeaGreen;
            this.selectedQuestion.CellTemplates.Add(this.selectedQuestionCell);
            this.selectedQuestion.CellTemplates.Add(this.selectedResponseCell);
            this.selectedQuestion.ForeColor = Color.Black;
            this.selectedQuestion.Height = 32;
            this.selectedQuestion.Name = "selectedQuestion";
            // 
            // selectedQuestionCell
            // 
            this.selectedQuestionCell.Alignment = (Alignment)2;
            this.selectedQuestionCell.BackColor = Color.DarkSeaGreen;
            this.selectedQuestionCell.DesignName = "selectedQuestionCell";
            this.selectedQuestionCell.ForeColor = Color.Black;
            this.selectedQuestionCell.Location = new Point(0, 0);
            this.selectedQuestionCell.SelectedTextCompareOptions = System.Globalization.CompareOptions.IgnoreCase;
            this.selectedQuestionCell.Size = new Size(170, 32);
            // 
            // selectedResponseCell
            // 
            this.selectedResponseCell.Alignment = (Alignment)0;
            this.selectedResponseCell.BackColor = Color.White;
            this.selectedResponseCell.Border = (BorderType)1;
            this.selectedResponseCell.DesignName = "selectedResponseCell";
            this.selectedResponseCell.ForeColor = Color.Black;
            this.selectedResponseCell.Location = new Point(170, 4);
            this.selectedResponseCell.Selectable = true;
            this.selectedResponseCell.SelectedTextCompareOptions = System.Globalization.CompareOptions.IgnoreCase;
            this.selectedResponseCell.Size = new Size(80, 24);
            // 
            // textControl
            // 
            this.textControl.BorderStyle = BorderStyle.None;
            this.textControl.Font = new Font("Tahoma", 10F, FontStyle.Regular);
            this.textControl.Location = new Point(218, 177);
            this.textControl.Name = "textControl";
            this.textControl.Size = new Size(16, 25);
            this.textControl.TabIndex = 2;
            this.textControl.Visible = false;
            this.textControl.KeyPress += new KeyPressEventHandler(this.textControl_KeyPress);
            this.textControl.KeyUp += new KeyEventHandler(this.textControl_KeyUp);
            this.textControl.Multiline = true;
            // 
            // keyEntryList
            // 
            this.keyEntryList.AutoSelectRow = true;
            this.keyEntryList.BackgroundImage = null;
            this.keyEntryList.DataSource = null;
            this.keyEntryList.Location = new Point(0, 204);
            this.keyEntryList.Name = "keyEntryList";
            this.keyEntryList.ScrollbarSmallChange = 16;
            this.keyEntryList.SelectionMode = (Renvaren.Controls.AdvancedList.SelectionMode)2;
            this.keyEntryList.ShowScrollbar = false;
            this.keyEntryList.Size = new Size(240, 63);
            this.keyEntryList.TabIndex = 3;
            this.keyEntryList.Templates.Add(this.prototypeTemplate);
            this.keyEntryList.ToolTipAllCell = false;
            this.keyEntryList.TooltipBackColor = SystemColors.Info;
            this.keyEntryList.TooltipForeColor = SystemColors.InfoText;
            this.keyEntryList.CellClick += new CellEventHandler(this.keyEntryList_CellClick);
            // 
            // inputPanelTimer
            // 
            this.inputPanelTimer.Tick += new EventHandler(this.inputPanel_Tick);
            // 
            // prototypeTemplate
            // 
            this.prototypeTemplate.BackColor = Color.DarkSeaGreen;
            this.prototypeTemplate.CellTemplates.Add(this.prototypeBtn0);
            this.prototypeTemplate.CellTemplates.Add(this.prototypeBtn1);
            this.prototypeTemplate.CellTemplates.Add(this.prototypeBtn2);
            this.prototypeTemplate.CellTemplates.Add(this.prototypeBtn3);
            this.prototypeTemplate.CellTemplates.Add(this.prototypeBtn4);
            this.prototypeTemplate.CellTemplates.Add(this.prototypeBtn5);
            this.prototypeTemplate.CellTemplates.Add(this.prototypeBtn6);
            this.prototypeTemplate.CellTemplates.Add(this.prototypeBtn7);
            this.prototypeTemplate.Height = 63;
            this.prototypeTemplate.Name = "prototypeTemplate";
            // 
            // prototypeBtn0
            // 
            this.prototypeBtn0.Alignment = (Alignment)0;
            this.prototypeBtn0.BackColor = Color.ForestGreen;
            this.prototypeBtn0.Border = (BorderType)1;
            this.prototypeBtn0.CellSource.ConstantData = "0";
            this.prototypeBtn0.DesignName = "prototypeBtn0";
            this.prototypeBtn0.ForeColor = Color.White;
            this.prototypeBtn0.Location = new Point(12, 5);
            this.prototypeBtn0.SelectedBackColor = Color.DarkGreen;
            this.prototypeBtn0.SelectedForeColor = Color.White;
            this.prototypeBtn0.SelectedTextCompareOptions = System.Globalization.CompareOptions.IgnoreCase;
            this.prototypeBtn0.Size = new Size(34, 26);
            this.prototypeBtn0.TextFont = new Font("Tahoma", 8F, FontStyle.Bold);
            // 
            // prototypeBtn1
            // 
            this.prototypeBtn1.Alignment = (Alignment)0;
            this.prototypeBtn1.BackColor = Color.ForestGreen;
            this.prototypeBtn1.Border = (BorderType)1;
            this.prototypeBtn1.CellSource.ConstantData = "1";
            this.prototypeBtn1.DesignName = "prototypeBtn1";
            this.prototypeBtn1.ForeColor = Color.White;
            this.prototypeBtn1.Location = new Point(48, 5);
            this.prototypeBtn1.SelectedBackColor = Color.DarkGreen;
            this.prototypeBtn1.SelectedForeColor = Color.White;
            this.prototypeBtn1.SelectedTextCompareOptions = System.Globalization.CompareOptions.IgnoreCase;
            this.prototypeBtn1.Size = new Size(34, 26);
            this.prototypeBtn1.TextFont = new Font("Tahoma", 8F, FontStyle.Bold);
            // 
            // prototypeBtn2
            // 
            this.prototypeBtn2.Alignment = (Alignment)0;
            this.prototypeBtn2.BackColor = Color.ForestGreen;
            this.prototypeBtn2.Border = (BorderType)1;
            this.prototypeBtn2.CellSource.ConstantData = "2";
            this.prototypeBtn2.DesignName = "prototypeBtn2";
            this.prototypeBtn2.ForeColor = Color.White;
            this.prototypeBtn2.Location = new Point(84, 5);
            this.prototypeBtn2.SelectedBackColor = Color.DarkGreen;
            this.prototypeBtn2.SelectedForeColor = Color.White;
            this.prototypeBtn2.SelectedTextCompareOptions = System.Globalization.CompareOptions.IgnoreCase;
            this.prototypeBtn2.Size = new Size(34, 26);
            this.prototypeBtn2.TextFont = new Font("Tahoma", 8F, FontStyle.Bold);
            // 
            // prototypeBtn3
            // 
            this.prototypeBtn3.Alignment = (Alignment)0;
            this.prototypeBtn3.BackColor = Color.ForestGreen;
            this.prototypeBtn3.Border = (BorderType)1;
            this.prototypeBtn3.CellSource.ConstantData = "3";
            this.prototypeBtn3.DesignName = "prototypeBtn3";
            this.prototypeBtn3.ForeColor = Color.White;
            this.prototypeBtn3.Location = new Point(120, 5);
            this.prototypeBtn3.SelectedBackColor = Color.DarkGreen;
            this.prototypeBtn3.SelectedForeColor = Color.White;
            this.prototypeBtn3.SelectedTextCompareOptions = System.Globalization.CompareOptions.IgnoreCase;
            this.prototypeBtn3.Size = new Size(34, 26);
            this.prototypeBtn3.TextFont = new Font("Tahoma", 8F, FontStyle.Bold);
            // 
            // prototypeBtn4
            // 
            this.prototypeBtn4.Alignment = (Alignment)0;
            this.prototypeBtn4.BackColor = Color.ForestGreen;
            this.prototypeBtn4.Border = (BorderType)1;
            this.prototypeBtn4.CellSource.ConstantData = "4";
            this.prototypeBtn4.DesignName = "prototypeBtn4";
            this.prototypeBtn4.ForeColor = Color.White;
            this.prototypeBtn4.Location = new Point(156, 5);
            this.prototypeBtn4.SelectedTextCompareOptions = System.Globalization.CompareOptions.IgnoreCase;
            this.prototypeBtn4.Size = new Size(34, 26);
            this.prototypeBtn4.TextFont = new Font("Tahoma", 8F, FontStyle.Bold);
            // 
            // prototypeBtn5
            // 
            this.prototypeBtn5.Alignment = (Alignment)0;
            this.prototypeBtn5.BackColor = Color.ForestGreen;
            this.prototypeBtn5.Border = (BorderType)1;
            this.prototypeBtn5.CellSource.ConstantData = "5";
            this.prototypeBtn5.DesignName = "prototypeBtn5";
            this.prototypeBtn5.ForeColor = Color.White;
            this.prototypeBtn5.Location = new Point(12, 33);
            this.prototypeBtn5.SelectedTextCompareOptions = System.Globalization.CompareOptions.IgnoreCase;
            this.prototypeBtn5.Size = new Size(34, 26);
            this.prototypeBtn5.TextFont = new Font("Tahoma", 8F, FontStyle.Bold);
            // 
            // prototypeBtn6
            // 
            this.prototypeBtn6.Alignment = (Alignment)0;
            this.prototypeBtn6.BackColor = Color.ForestGreen;
            this.prototypeBtn6.Border = (BorderType)1;
            this.prototypeBtn6.CellSource.ConstantData = "6";
            this.prototypeBtn6.DesignName = "prototypeBtn6";
            this.prototypeBtn6.ForeColor = Color.White;
            this.prototypeBtn6.Location = new Point(48, 33);
            this.prototypeBtn6.SelectedTextCompareOptions = System.Globalization.CompareOptions.IgnoreCase;
            this.prototypeBtn6.Size = new Size(34, 26);
            this.prototypeBtn6.TextFont = new Font("Tahoma", 8F, FontStyle.Bold);
            // 
            // prototypeBtn7
            // 
            this.prototypeBtn7.Alignment = (Alignment)0;
            this.prototypeBtn7.BackColor = Color.ForestGreen;
            this.prototypeBtn7.Border = (BorderType)1;
            this.prototypeBtn7.CellSource.ConstantData = "<";
            this.prototypeBtn7.DesignName = "prototypeBtn7";
            this.prototypeBtn7.ForeColor = Color.White;
            this.prototypeBtn7.Location = new Point(192, 5);
            this.prototypeBtn7.SelectedTextCompareOptions = System.Globalization.CompareOptions.IgnoreCase;
            this.prototypeBtn7.Size = new Size(34, 26);
            this.prototypeBtn7.TextFont = new Font("Tahoma", 8F, FontStyle.Bold);
            // 
            // scanControl
            // 
            this.scanControl.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.scanControl.AutoScaleMode = AutoScaleMode.None;
            this.scanControl.BarcodeEnabled = false;
            this.scanControl.BorderStyle = BorderStyle.None;
            this.scanControl.DenyFocusChange = false;
            this.scanControl.Device = null;
            this.scanControl.ErrorColour = Color.Red;
            this.scanControl.Font = new Font("Tahoma", 10F, FontStyle.Regular);
            this.scanControl.HandleEnter = true;
            this.scanControl.IdentifierTypes = new string[] { "ValidateLocation" };
            this.scanControl.LastInputMethod = HelperUtils.InputMethod.Manual;
            this.scanControl.LastScannedSymbology = "";
            this.scanControl.Location = new Point(189, 177);
            this.scanControl.Manufacturer = null;
            this.scanControl.MaxFieldLength = 32767;
            this.scanControl.MinFieldLength = 1;
            this.scanControl.Name = "scanControl";
            this.scanControl.ScanValidators = null;
            this.scanControl.Size = new Size(23, 22);
            this.scanControl.SuppressScannedText = false;
            this.scanControl.TabIndex = 4;
            this.scanControl.TruncateScannedInput = false;
            this.scanControl.UpperCase = true;
            this.scanControl.ValidColour = Color.Empty;
            this.scanControl.Visible = false;
            this.scanControl.EnterEvent += new BarcodeEnabledMaskedTextBox.EnteredEvent(this.OnEnterEvent);
            this.scanControl.OnScanEvent += new BarcodeEnabledMaskedTextBox.ScanEvent(this.OnScanEvent);
            this.scanControl.OnBadScanEvent += new BarcodeEnabledMaskedTextBox.ScanEvent(this.OnBadScan);
            this.scanControl.KeyUp += new KeyEventHandler(this.scanControl_KeyUp);
            // 
            // selectControl
            // 
            this.selectControl.ArrowBoxWidth = 32;
            this.selectControl.AutoBinding = true;
            this.selectControl.BackColor = SystemColors.ControlLight;
            this.selectControl.FullScreenList = false;
            this.selectControl.ListGridLines = true;
            this.selectControl.Location = new Point(20, 224);
            this.selectControl.KeyNavigation = false;
            this.selectControl.MaxListHeight = 240;
            this.selectControl.Name = "cmbSelect";
            this.selectControl.ScrollbarWidth = 13;
            this.selectControl.SelectedTemplateIndex = 1;
            this.selectControl.ShowScrollbar = true;
            this.selectControl.Size = new Size(202, 22);
            this.selectControl.TabIndex = 8;
            this.selectControl.TouchScrolling = true;
            this.selectControl.Visible = false;
            this.selectControl.SelectedIndexChanged += new EventHandler(this.selectControl_SelectedIndexChanged);
            this.selectControl.KeyUp += new KeyEventHandler(this.selectControl_KeyUp);
            // 
            // QuestionnaireForm
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackKeyIsEnabled = true;
            this.ClientSize = new Size(240, 268);
            this.Controls.Add(this.selectControl);
            this.Controls.Add(this.keyEntryList);
            this.Controls.Add(this.textControl);
            this.Controls.Add(this.questionList);
            this.Controls.Add(this.scanControl);
            this.Font = new Font("Tahoma", 10F, FontStyle.Regular);
            this.Name = "QuestionnaireForm";
            this.PhoneKeyIsEnabled = true;
            this.Load += new EventHandler(this.QuestionnaireForm_Load);
            this.Closing += new CancelEventHandler(this.QuestionnaireForm_Closing);
            this.Controls.SetChildIndex(this.scanControl, 0);
            this.Controls.SetChildIndex(this.questionList, 0);
            this.Controls.SetChildIndex(this.textControl, 0);
            this.Controls.SetChildIndex(this.keyEntryList, 0);
            this.Controls.SetChildIndex(this.selectControl, 0);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Created in the constructor rather than in InitializeComponent.
        /// </summary>
        private IContainer components;
        /// <summary>
        /// Bound to the questionnaire; each row's Data is an IQuestion, in questionnaire order.
        /// </summary>
        private MNAdvancedList questionList;
        private RowTemplate listedQuestion;
        private TextCell listedQuestionCell;
        private RowTemplate selectedQuestion;
        private TextCell listedResponseCell;
        private TextCell selectedQuestionCell;
        private TextCell selectedResponseCell;
        private TextBox textControl;
        private AdvancedList keyEntryList;
        private RowTemplate prototypeTemplate;
        private TextCell prototypeBtn0;
        private TextCell prototypeBtn1;
        private TextCell prototypeBtn2;
        private TextCell prototypeBtn3;
        private System.Windows.Forms.Timer inputPanelTimer;
        private TextCell prototypeBtn4;
        private TextCell prototypeBtn5;
        private TextCell prototypeBtn6;
        private TextCell prototypeBtn7;
        /// <summary>
        /// Placed over the response cell of scan questions; typed input is flushed through its
        /// enter event.
        /// </summary>
        private BarcodeEnabledMaskedTextBox scanControl;
        private AdvancedComboBox selectControl;
    }
}
