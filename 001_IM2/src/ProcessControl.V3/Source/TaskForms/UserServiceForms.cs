/*
 * Windows Forms task screens where a user confirms the start or end of a break, a day or a POA,
 * with a clock label that a one-second timer refreshes. Each time-entry form calls
 * ProcessObserver.Loading on Load. On confirmation it calls ProcessObserver.Update and then Next,
 * and Back stops the timer before calling Back. A typed time is parsed as "HH:mm" on today's local
 * date and converted to UTC. It is accepted if it is earlier than now or more than 23 hours ahead,
 * and a time later than now is read as the same clock time yesterday. The POA base leaves its
 * prompt and error text to subclasses through SetMessageText, and the day forms only fill in
 * header, user name and question text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Evvinia.CEApp.ProcessControl;
using static Evvinia.CEApp.ProcessControl.LayoutBaseForm;
using Evvinia.CEApp.Processes.UserActivities;
using static Evvinia.CEApp.Processes.UserActivity;
using static Evvinia.CEApp.ProcessControl.LayoutBase;
using Evvinia.Controls;

namespace Evvinia.CEApp.Forms.UserActivities
{
    /// <summary>
    /// Break screen whose behaviour depends on the observer: it either takes a typed time or shows
    /// minutes elapsed since a start time, and it may or may not allow Back.
    /// </summary>
    public class StartEndBreakTaskForm : TaskProcessForm
    {
        /// <summary>
        /// Set only in Load by casting ProcessObserver, so UpdateCurrentTime and UtcEnteredTime
        /// depend on Load having run first.
        /// </summary>
        IStartEndBreakSource startEndBreakObserver;
        /// <summary>
        /// Used only to seed the text box with the current time in Load.
        /// </summary>
        string timeFormat;

        #region Windows Form Designer generated code

        public StartEndBreakTaskForm()
        {
            InitializeComponent();
            // The timer starts here, before Load; each tick calls UpdateCurrentTime.
            timerCurrentTime.Enabled = true;

            // Add menu handlers
            this.BackKey += new EventHandler(menuBack_Click);
        }
        #region Components

        private System.ComponentModel.IContainer components;
        private Panel panelLayout; 
        private Label lblUserName;
        private Label lblCurrentTime;
        private Timer timerCurrentTime;
        private BarcodeEnabledMaskedTextBox txtTime;
        private Label lblCTime;
        private Label lblEnterTime;
        private Panel pnlTimeSinceStart;
        private Label lblTimeSinceStart;

        #endregion
        #endregion

        #region Data
        /// <summary>
        /// Same value as UtcEnteredTime: either the typed time resolved to UTC or the current UTC
        /// time.
        /// </summary>
        public DateTime EventTime
        {
            get { return UtcEnteredTime; }
        }
        #endregion

        public override Control InitialContent
        {
            get { return panelLayout; }
        }

        public override SoftKey LeftSoftKeyAction
        {
            get
            {
                return new SoftKey("Menu", LeftSoftKeyMenu, true);
            }
        }

        /// <summary>
        /// The menu iterator below reads this lazily on each enumeration, so clearing it in Load
        /// before PositionSoftKeys disables the Back entry.
        /// </summary>
        private bool menuBackEnabled = true; 
        public IEnumerable<SoftKey> LeftSoftKeyMenu
        {
            get
            {
                yield return new SoftKey("Back", false, this.menuBackEnabled, new EventHandler(this.menuBack_Click), true);
            }
        }

        public override SoftKey RightSoftKeyAction
        {
            get
            {
                return new SoftKey("Confirm", new EventHandler(this.menuConfirm_Click), true); 
            }
        }


        private void StartEndBreakTaskForm_Load(object sender, EventArgs e)
        {
            ProcessObserver.Loading(this);
            // The observer must implement IStartEndBreakSource or this cast throws; the
            // time-editing, cancel and message settings below all come from it.
            startEndBreakObserver = (IStartEndBreakSource)ProcessObserver;
            LayoutBaseForm.LayoutManager.GetScreenHeader(this).Text =
                string.Format(UserStrategy.ConfirmBreakHeaderTextFormat,
                    UserStrategy.CurrentUserContext.ContextDescription);

            if (UserStrategy.CurrentUserContext.CurrentUser != null)
                this.lblUserName.Text = UserStrategy.CurrentUserContext.CurrentUser.UserName;
            else
                this.lblUserName.Text = "";

            this.lblEnterTime.Text = startEndBreakObserver.EnterTimeMessage;
            
            string confirmString = this.Translator.Translate("Confirm", "/bENT/b confirm");
            IScreenFooter screenFooter = LayoutBaseForm.LayoutManager.GetScreenFooter(this);
            // When editing is allowed, the footer shows two help items with a 30 spacer. Otherwise
            // the entry box is replaced by the elapsed-minutes panel.
            if (startEndBreakObserver.CanEditTime)
            {
                string keyNewTime = this.Translator.Translate("KeyNewTime", "Key new time");
                screenFooter.HelpText = "";
                screenFooter.HelpElements = new string[] { keyNewTime, confirmString };
                screenFooter.HelpSpacers = new int[] { 0, 30 };
            }
            else
            {
                this.txtTime.Visible = false;
                this.txtTime.Enabled = false;
                this.pnlTimeSinceStart.Visible = true;
                this.TabStop = false;
                screenFooter.HelpText = confirmString;
                // With the text box disabled its EnterEvent cannot confirm, so the form's own
                // Enter key runs LocalNext.
                this.EnterKey += delegate(object o, EventArgs args) { LocalNext(); };
            }
            
            this.timeFormat = "HHmm";
            this.txtTime.Mask = DateFormatting.TimeEntryMask;
            // Seeds the box with the local clock time; it is seeded even when the box is hidden.
            this.txtTime.Text = Clock.Now.ToString(timeFormat);
            this.txtTime.Focus();

            // When cancelling is not allowed, both the Back key and the Back menu entry are
            // disabled, and the soft keys are repositioned so the change shows.
            if (!startEndBreakObserver.CanCancel)
            {
                this.BackKeyIsEnabled = false;
                this.menuBackEnabled = false;
                LayoutBaseForm.LayoutManager.PositionSoftKeys(this);
            }
            this.UpdateCurrentTime();
        }

        /// <summary>
        /// Refreshes the HH:mm clock label. In non-editing mode it also refreshes the
        /// elapsed-minutes label.
        /// </summary>
        public void UpdateCurrentTime()
        {
            this.lblCurrentTime.Text = string.Format("{0:HH:mm}", Clock.Now);
            if (!startEndBreakObserver.CanEditTime)
            {
                TimeSpan timeSinceStart = Clock.Now - startEndBreakObserver.LocalStartTime;
                // Whole minutes are floored, so 12 min 50 s is formatted with 12.
                lblTimeSinceStart.Text = string.Format(startEndBreakObserver.TimeSpanFormat, Math.Floor(timeSinceStart.TotalMinutes));
            }
        }

        #region Event Handlers

        private void timerCurrentTime_Tick(object sender, EventArgs e)
        {
            UpdateCurrentTime();
        }

        private void menuBack_Click(object sender, EventArgs e)
        {
            // The timer is stopped before leaving so ticks no longer update a screen the user has
            // left.
            this.timerCurrentTime.Enabled = false;
            Back();
        }

        private void menuConfirm_Click(object sender, EventArgs e)
        {
            LocalNext();
        }

        /// <summary>
        /// The Confirm soft key, Enter in the text box and, in non-editing mode, the form's Enter
        /// key all run this method. It only calls Update and Next when validation passes, and
        /// otherwise shows the observer's InvalidMessage.
        /// </summary>
        private void LocalNext()
        {
            if (this.ValidBreakData())
            {
                this.timerCurrentTime.Enabled = false;
                ProcessObserver.Update(this);
                Next();
            }
            else
            {
                Evvinia.Controls.MessagePanel.ShowOK(this.startEndBreakObserver.InvalidMessage);
            }

        }
        #endregion

        /// <summary>
        /// Accepts a time earlier than now, or one more than 23 hours ahead. For example, at 00:30
        /// an entry of 23:45 is 23.25 h ahead and is accepted, while at 14:30 an entry of 16:00 is
        /// rejected. Any parse failure returns false.
        /// </summary>
        private bool ValidBreakData()
        {
            try
            {
                DateTime nowUtc = Clock.UtcNow;
                // ParseExact yields today's date at the typed time, with DateTimeKind.Unspecified.
                DateTime giveTime = DateTime.ParseExact(txtTime.Text, "HH:mm", CultureInfo.InvariantCulture);
                // An Unspecified time is treated as local by ToUniversalTime, so the comparison
                // below is done in UTC.
                DateTime giveUtcTime = giveTime.ToUniversalTime();
                if (giveUtcTime < nowUtc)
                    return true;
                TimeSpan difference = giveUtcTime.Subtract(nowUtc);
                return difference.TotalHours > 23; 
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// In editing mode, a typed time later than now is moved back one day. For example, 23:45
        /// typed at 00:30 becomes yesterday's 23:45 in UTC. In non-editing mode the current UTC
        /// time is returned instead.
        /// </summary>
        public DateTime UtcEnteredTime
        {
            get 
            {
                if (startEndBreakObserver.CanEditTime)
                {
                    DateTime nowUtc = Clock.UtcNow;
                    // This parse has no try/catch, so it relies on ValidBreakData having accepted
                    // the same text before Update reads the value.
                    DateTime giveTime = DateTime.ParseExact(txtTime.Text, "HH:mm", CultureInfo.InvariantCulture);
                    DateTime giveUtcTime = giveTime.ToUniversalTime();
                    if (giveUtcTime > nowUtc)
                        return giveUtcTime.AddDays(-1);
                    else
                        return giveUtcTime;
                }
                else
                {
                    return Clock.UtcNow;
                }
            }
        }

        private void txtTime_EnterEvent(object source, MNTextBoxEvent e)
        {
            LocalNext();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.panelLayout = new System.Windows.Forms.Panel();
            this.pnlTimeSinceStart = new System.Windows.Forms.Panel();
            this.lblTimeSinceStart = new System.Windows.Forms.Label();
            this.lblCTime = new System.Windows.Forms.Label();
            this.txtTime = new Evvinia.Controls.BarcodeEnabledMaskedTextBox();
            this.lblEnterTime = new System.Windows.Forms.Label();
            this.lblUserName = new System.Windows.Forms.Label();
            this.lblCurrentTime = new System.Windows.Forms.Label();
            this.timerCurrentTime = new System.Windows.Forms.Timer();
            this.panelLayout.SuspendLayout();
            this.pnlTimeSinceStart.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelLayout
            // 
            this.panelLayout.BackColor = System.Drawing.Color.White;
            this.panelLayout.Controls.Add(this.pnlTimeSinceStart);
            this.panelLayout.Controls.Add(this.lblCTime);
            this.panelLayout.Controls.Add(this.txtTime);
            this.panelLayout.Controls.Add(this.lblEnterTime);
            this.panelLayout.Controls.Add(this.lblUserName);
            this.panelLayout.Controls.Add(this.lblCurrentTime);
            this.panelLayout.Location = new System.Drawing.Point(2, 35);
            this.panelLayout.Name = "panelLayout";
            this.panelLayout.Size = new System.Drawing.Size(236, 210);
            // 
            // pnlTimeSinceStart
            // 
            this.pnlTimeSinceStart.BackColor = System.Drawing.SystemColors.WindowText;
            this.pnlTimeSinceStart.Controls.Add(this.lblTimeSinceStart);
            this.pnlTimeSinceStart.Location = new System.Drawing.Point(17, 120);
            this.pnlTimeSinceStart.Name = "pnlTimeSinceStart";
            this.pnlTimeSinceStart.Size = new System.Drawing.Size(202, 35);
            this.pnlTimeSinceStart.Visible = false;
            // 
            // lblTimeSinceStart
            // 
            this.lblTimeSinceStart.BackColor = System.Drawing.SystemColors.Window;
            this.lblTimeSinceStart.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Bold);
            this.lblTimeSinceStart.Location = new System.Drawing.Point(1, 1);
            this.lblTimeSinceStart.Name = "lblTimeSinceStart";
            this.lblTimeSinceStart.Size = new System.Drawing.Size(200, 33);
            this.lblTimeSinceStart.Text = "{0} Minutes";
            // 
            // lblCTime
            // 
            this.lblCTime.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lblCTime.Location = new System.Drawing.Point(14, 42);
            this.lblCTime.Name = "lblCTime";
            this.lblCTime.Size = new System.Drawing.Size(202, 18);
            this.lblCTime.Text = "Current time:";
            // 
            // txtTime
            // 
            this.txtTime.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.txtTime.BarcodeEnabled = false;
            this.txtTime.DenyFocusChange = false;
            this.txtTime.ErrorColour = System.Drawing.Color.Empty;
            this.txtTime.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Bold);
            this.txtTime.HandleEnter = true;
            this.txtTime.IdentifierTypes = new string[] {"ClockSetDate"};
            this.txtTime.LastInputMethod = Evvinia.Utils.HelperUtils.InputMethod.None;
            this.txtTime.LastScannedSymbology = "";
            this.txtTime.Location = new System.Drawing.Point(77, 120);
            this.txtTime.Mask = "00:00";
            this.txtTime.MaxFieldLength = 20;
            this.txtTime.MinFieldLength = 1;
            this.txtTime.Name = "txtTime";
            this.txtTime.PreventTextEntryWhenNoKeySymbology = false;
            this.txtTime.Size = new System.Drawing.Size(83, 44);
            this.txtTime.SuppressScannedText = false;
            this.txtTime.TabIndex = 11;
            this.txtTime.TruncateScannedInput = false;
            this.txtTime.UpperCase = false;
            this.txtTime.ValidColour = System.Drawing.Color.Empty;
            this.txtTime.EnterEvent += new Evvinia.Controls.BarcodeEnabledMaskedTextBox.EnteredEvent(this.txtTime_EnterEvent);
            // 
            // lblEnterTime
            // 
            this.lblEnterTime.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lblEnterTime.Location = new System.Drawing.Point(14, 99);
            this.lblEnterTime.Name = "lblEnterTime";
            this.lblEnterTime.Size = new System.Drawing.Size(219, 18);
            this.lblEnterTime.Text = "Enter start time of break:";
            // 
            // lblUserName
            // 
            this.lblUserName.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.lblUserName.Location = new System.Drawing.Point(3, 8);
            this.lblUserName.Name = "lblUserName";
            this.lblUserName.Size = new System.Drawing.Size(232, 27);
            this.lblUserName.Text = "...";
            this.lblUserName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblCurrentTime
            // 
            this.lblCurrentTime.Font = new System.Drawing.Font("Tahoma", 20F, System.Drawing.FontStyle.Bold);
            this.lblCurrentTime.Location = new System.Drawing.Point(3, 62);
            this.lblCurrentTime.Name = "lblCurrentTime";
            this.lblCurrentTime.Size = new System.Drawing.Size(230, 30);
            this.lblCurrentTime.Text = "00:00";
            this.lblCurrentTime.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // timerCurrentTime
            // 
            this.timerCurrentTime.Interval = 1000;
            this.timerCurrentTime.Tick += new System.EventHandler(timerCurrentTime_Tick);
            // 
            // StartEndBreakTaskForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackKeyIsEnabled = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.panelLayout);
            this.Name = "StartEndBreakTaskForm";
            this.PhoneKeyIsEnabled = true;
            this.Load += new System.EventHandler(StartEndBreakTaskForm_Load);
            this.panelLayout.ResumeLayout(false);
            this.pnlTimeSinceStart.ResumeLayout(false);
            this.ResumeLayout(false);

        }


    }

    /// <summary>
    /// Sets the header, the user name (empty when there is no current user) and a translated
    /// start-of-day question.
    /// </summary>
    public class StartDayTaskForm : StartEndConfirmBaseForm
    {
        public override void SetMessageText()
        {
            LayoutBaseForm.LayoutManager.GetScreenHeader(this).Text =
                string.Format(UserStrategy.HeaderTextFormat,
                    UserStrategy.CurrentUserContext.ContextDescription);

            if (UserStrategy.CurrentUserContext.CurrentUser != null)
                this.lblUserName.Text = UserStrategy.CurrentUserContext.CurrentUser.UserName;
            else
                this.lblUserName.Text = "";

            this.lblConfirmMessage.Text = this.Translator.Translate("ConfirmStartDay", "Are you starting your day now?");
        }
    }

    /// <summary>
    /// Same as StartDayTaskForm except that the question asks whether the day is ending.
    /// </summary>
    public class EndDayTaskForm : StartEndConfirmBaseForm
    {
        public override void SetMessageText()
        {
            LayoutBaseForm.LayoutManager.GetScreenHeader(this).Text =
                string.Format(UserStrategy.HeaderTextFormat,
                    UserStrategy.CurrentUserContext.ContextDescription);

            if (UserStrategy.CurrentUserContext.CurrentUser != null)
                this.lblUserName.Text = UserStrategy.CurrentUserContext.CurrentUser.UserName;
            else
                this.lblUserName.Text = "";

            this.lblConfirmMessage.Text = this.Translator.Translate("ConfirmEndDay", "Are you ending your day now?");
        }
    }



    /// <summary>
    /// Shared base for the POA start and end screens. It always takes a typed time, always offers
    /// Back, and has subclasses supply the prompt and the error text.
    /// </summary>
    public abstract class StartEndPOATaskForm : TaskProcessForm 
    {

        #region Windows Form Designer generated code

        public StartEndPOATaskForm()
        {
            InitializeComponent();
            // Filled once before the timer starts so the label is not blank for the first second.
            // This version only touches the label.
            UpdateCurrentTime();
            timerCurrentTime.Enabled = true;
            // Add menu handlers
            this.BackKey += new EventHandler(menuBack_Click);
        }

        /// <summary>
        /// Called from Load after the footer is set up. Overrides are expected to set lblEnterTime
        /// and InvalidMessage.
        /// </summary>
        public abstract void SetMessageText();

        #region Components

        private System.ComponentModel.IContainer components;
        private Panel panelLayout;
        private Timer timerCurrentTime;
        private Label lblCTime;
        protected Label lblEnterTime;
        private BarcodeEnabledMaskedTextBox txtTime;
        private Label lblUserName;
        private Label lblCurrentTime;

        #endregion
        #endregion

        public override Control InitialContent
        {
            get { return panelLayout; }
        }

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

        public override SoftKey RightSoftKeyAction
        {
            get
            {
                return new SoftKey("Confirm", new EventHandler(this.menuConfirm_Click), true); 
            }
        }

        /// <summary>
        /// Set by SetMessageText during Load and shown by LocalNext when validation fails.
        /// </summary>
        protected string InvalidMessage; 
        private string TimeFormat;

        private void StartEndPOATaskForm_Load(object sender, EventArgs e)
        {
            ProcessObserver.Loading(this);
            LayoutBaseForm.LayoutManager.GetScreenHeader(this).Text = 
                string.Format(UserStrategy.ConfirmPOAHeaderTextFormat, 
                    UserStrategy.CurrentUserContext.ContextDescription);

            if (UserStrategy.CurrentUserContext.CurrentUser != null)
                this.lblUserName.Text = UserStrategy.CurrentUserContext.CurrentUser.UserName;
            else
                this.lblUserName.Text = "";

            string keyNewTime = this.Translator.Translate("KeyNewTime", "Key new time");
            string confirmString = this.Translator.Translate("Confirm", "/bENT/b confirm");
            LayoutBase.IScreenFooter screenFooter = LayoutBaseForm.LayoutManager.GetScreenFooter(this);
            screenFooter.HelpElements = new string[] { keyNewTime, confirmString };
            screenFooter.HelpSpacers = new int[] { 0, 30 };

            SetMessageText();

            // The seeding format comes from the translator, defaulting to "HHmm", while parsing
            // always uses "HH:mm".
            this.TimeFormat = this.Translator.Translate("TimeFormat", "HHmm");
            this.txtTime.Mask = DateFormatting.TimeEntryMask; 
            this.txtTime.Text = Clock.Now.ToString(TimeFormat);
            this.txtTime.Focus();
        }

        public void UpdateCurrentTime()
        {
            this.lblCurrentTime.Text = string.Format("{0:HH:mm}", Clock.Now);
        }

        #region Event Handlers

        private void timerCurrentTime_Tick(object sender, EventArgs e)
        {
            UpdateCurrentTime();
        }

        private void menuBack_Click(object sender, EventArgs e)
        {
            this.timerCurrentTime.Enabled = false;
            Back();
        }

        private void menuConfirm_Click(object sender, EventArgs e)
        {
            LocalNext(); 
        }

        /// <summary>
        /// Runs ValidPOAData; on success it stops the timer, reports to the observer and advances,
        /// and on failure it shows InvalidMessage.
        /// </summary>
        private void LocalNext()
        {
            if (this.ValidPOAData())
            {
                this.timerCurrentTime.Enabled = false;
                ProcessObserver.Update(this);
                Next();
            }
            else
            {
                Evvinia.Controls.MessagePanel.ShowOK(this.InvalidMessage);
            }

        }
        #endregion

        /// <summary>
        /// Same rule as the break form: a time earlier than now, or more than 23 hours ahead, is
        /// accepted, and unparsable text is rejected.
        /// </summary>
        private bool ValidPOAData()
        {
            try
            {
                DateTime nowUtc = Clock.UtcNow;
                DateTime giveTime = DateTime.ParseExact(txtTime.Text, "HH:mm", CultureInfo.InvariantCulture);
                DateTime giveUtcTime = giveTime.ToUniversalTime();
                if (giveUtcTime < nowUtc)
                    return true;
                TimeSpan difference = giveUtcTime.Subtract(nowUtc);
                return difference.TotalHours > 23; 
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Unlike the break form there is no non-editing branch. A typed time later than now is
        /// read as yesterday, and this parse throws on text that does not match "HH:mm".
        /// </summary>
        public DateTime UtcEnteredTime
        {
            get 
            {
                DateTime nowUtc = Clock.UtcNow;
                DateTime giveTime = DateTime.ParseExact(txtTime.Text, "HH:mm", CultureInfo.InvariantCulture);
                DateTime giveUtcTime = giveTime.ToUniversalTime();
                if (giveUtcTime > nowUtc)
                    return giveUtcTime.AddDays(-1);
                else
                    return giveUtcTime; 
            }
        }

        private void txtTime_EnterEvent(object source, MNTextBoxEvent e)
        {
            LocalNext();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.panelLayout = new System.Windows.Forms.Panel();
            this.lblCTime = new System.Windows.Forms.Label();
            this.txtTime = new Evvinia.Controls.BarcodeEnabledMaskedTextBox();
            this.lblEnterTime = new System.Windows.Forms.Label();
            this.lblUserName = new System.Windows.Forms.Label();
            this.lblCurrentTime = new System.Windows.Forms.Label();
            this.timerCurrentTime = new System.Windows.Forms.Timer();
            this.panelLayout.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelLayout
            // 
            this.panelLayout.BackColor = System.Drawing.Color.White;
            this.panelLayout.Controls.Add(this.lblCTime);
            this.panelLayout.Controls.Add(this.txtTime);
            this.panelLayout.Controls.Add(this.lblEnterTime);
            this.panelLayout.Controls.Add(this.lblUserName);
            this.panelLayout.Controls.Add(this.lblCurrentTime);
            this.panelLayout.Location = new System.Drawing.Point(2, 83);
            this.panelLayout.Name = "panelLayout";
            this.panelLayout.Size = new System.Drawing.Size(236, 162);
            // 
            // lblCTime
            // 
            this.lblCTime.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lblCTime.Location = new System.Drawing.Point(14, 42);
            this.lblCTime.Name = "lblCTime";
            this.lblCTime.Size = new System.Drawing.Size(202, 18);
            this.lblCTime.Text = "Current time:";
            // 
            // txtTime
            // 
            this.txtTime.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.txtTime.BarcodeEnabled = false;
            this.txtTime.DenyFocusChange = false;
            this.txtTime.Device = null;
            this.txtTime.ErrorColour = System.Drawing.Color.Empty;
            this.txtTime.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Bold);
            this.txtTime.HandleEnter = true;
            this.txtTime.IdentifierTypes = new string[] {"ClockSetDate"};
            this.txtTime.LastInputMethod = Evvinia.Utils.HelperUtils.InputMethod.None;
            this.txtTime.LastScannedSymbology = "";
            this.txtTime.Location = new System.Drawing.Point(77, 120);
            this.txtTime.Manufacturer = null;
            this.txtTime.Mask = "00:00";
            this.txtTime.MaxFieldLength = 20;
            this.txtTime.MinFieldLength = 1;
            this.txtTime.Name = "txtTime";
            this.txtTime.ScanValidators = null;
            this.txtTime.Size = new System.Drawing.Size(83, 36);
            this.txtTime.TabIndex = 16;
            this.txtTime.TruncateScannedInput = false;
            this.txtTime.UpperCase = false;
            this.txtTime.ValidColour = System.Drawing.Color.Empty;
            this.txtTime.EnterEvent += new Evvinia.Controls.BarcodeEnabledMaskedTextBox.EnteredEvent(this.txtTime_EnterEvent);
            // 
            // lblEnterTime
            // 
            this.lblEnterTime.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lblEnterTime.Location = new System.Drawing.Point(14, 99);
            this.lblEnterTime.Name = "lblEnterTime";
            this.lblEnterTime.Size = new System.Drawing.Size(219, 18);
            this.lblEnterTime.Text = "Enter start time of break:";
            // 
            // lblUserName
            // 
            this.lblUserName.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.lblUserName.Location = new System.Drawing.Point(3, 8);
            this.lblUserName.Name = "lblUserName";
            this.lblUserName.Size = new System.Drawing.Size(232, 27);
            this.lblUserName.Text = "...";
            this.lblUserName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblCurrentTime
            // 
            this.lblCurrentTime.Font = new System.Drawing.Font("Tahoma", 20F, System.Drawing.FontStyle.Bold);
            this.lblCurrentTime.Location = new System.Drawing.Point(3, 62);
            this.lblCurrentTime.Name = "lblCurrentTime";
            this.lblCurrentTime.Size = new System.Drawing.Size(230, 30);
            this.lblCurrentTime.Text = "00:00";
            this.lblCurrentTime.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // timerCurrentTime
            // 
            this.timerCurrentTime.Interval = 1000;
            this.timerCurrentTime.Tick += new System.EventHandler(timerCurrentTime_Tick);
            // 
            // StartEndPOATaskForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.panelLayout);
            this.Name = "StartEndPOATaskForm";
            this.Load += new System.EventHandler(StartEndPOATaskForm_Load);
            this.Controls.SetChildIndex(this.panelLayout, 0);
            this.panelLayout.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }

    /// <summary>
    /// Exposes the resolved UTC entry as StartedAt through IStartPOASource.
    /// </summary>
    public class StartPOATaskForm : StartEndPOATaskForm, IStartPOASource
    { 

        #region IStartPOASource Members

        public DateTime StartedAt
        {
            get { return this.UtcEnteredTime; }
        }

        #endregion


        /// <summary>
        /// Gives the prompt and the rejection text for a start time later than now.
        /// </summary>
        public override void SetMessageText()
        {
            this.lblEnterTime.Text = this.Translator.Translate("EnterStartTime", "Enter start time of POA:");
            this.InvalidMessage = this.Translator.Translate("InvalidTime", "You cannot set the start time later than the current time");
        }
    }

    /// <summary>
    /// Exposes the resolved UTC entry as EndedAt through IEndPOASource.
    /// </summary>
    public class EndPOATaskForm : StartEndPOATaskForm, IEndPOASource
    {
        #region IEndPOASource Members

        public DateTime EndedAt
        {
            get { return this.UtcEnteredTime; }
        }

        #endregion


        /// <summary>
        /// Shares the "InvalidTime" translation key with the start form but has different default
        /// text.
        /// </summary>
        public override void SetMessageText()
        {
            this.lblEnterTime.Text = this.Translator.Translate("EnterEndTime", "Enter end time of POA:");
            this.InvalidMessage = this.Translator.Translate("InvalidTime", "You cannot set the end time later than the current time");
        }
    }
}
