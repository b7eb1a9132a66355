/*
 * Abstract time-entry screen for the start or end of a vehicle accident, breakdown or maintenance
 * period. Six subclasses differ only in form name, header text, and the prompt and error text set
 * in SetMessageText. The constructor starts a one-second timer that keeps the current-time label
 * up to date. Load sets the header, footer help and vehicle name, and prefills the time box with
 * local time. Confirm checks the entered time against the current UTC time; on success it stops
 * the timer, notifies ProcessObserver and advances. EventTime then reports the entered time in
 * UTC.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Evvinia.CEApp;
using Evvinia.CEApp.ProcessControl;
using Evvinia.Controls;
using static Evvinia.CEApp.Processes.VehicleActivity;
using static Evvinia.CEApp.ProcessControl.LayoutBase;
using System.Globalization;

namespace Evvinia.CEApp.Forms.VehicleActivities
{
    public abstract class StartEndSpan : TaskProcessForm, IEventTimeSource
    {
        #region Constructors
        /// <summary>
        /// formName replaces the Name set by InitializeComponent. The header text is stored and
        /// applied later, in Load.
        /// </summary>
        protected StartEndSpan(string formName, string screenHeaderText)
        {
            InitializeComponent();
            Name = formName;
            this.screenHeaderText = screenHeaderText;
            BackKey += menuBack_Click;
            EnterKey += menuConfirm_Click;
            
            // Fills the label at once; without this call the designer's "00:00" would show until
            // the first tick a second later.
            UpdateCurrentTime();
            timerCurrentTime.Enabled = true;
        }
        #endregion
        #region IEventTimeSource members
        /// <summary>
        /// Computed from the text box and the clock on every read. Read it only after validation,
        /// because unparseable text makes ParseExact throw here.
        /// </summary>
        public DateTime EventTime
        {
            get { return UtcEnteredTime; }
        }
        #endregion
        #region TaskProcessForm
        public override Control InitialContent
        {
            get { return panelLayout; }
        }

        public override LayoutBaseForm.SoftKey LeftSoftKeyAction
        {
            get { return new LayoutBaseForm.SoftKey("Menu", LeftSoftKeyMenu, true); ; }
        }

        public IEnumerable<LayoutBaseForm.SoftKey> LeftSoftKeyMenu
        {
            get
            {
                yield return new LayoutBaseForm.SoftKey("Back", menuBack_Click, true);
            }
        }

        public override LayoutBaseForm.SoftKey RightSoftKeyAction
        {
            get { return new LayoutBaseForm.SoftKey("Confirm", menuConfirm_Click, true); ; }
        }
        #endregion
        /// <summary>
        /// InvalidMessage is set by each subclass in SetMessageText and shown when the entered time
        /// is rejected.
        /// </summary>
        private readonly string screenHeaderText;
        protected string InvalidMessage;
        private IContainer components;
        private Panel panelLayout;
        private Label lblCTime;
        private BarcodeEnabledMaskedTextBox txtTime;
        protected Label lblEnterTime;
        private Label lblVehicleID;
        private Label lblCurrentTime;
        private System.Windows.Forms.Timer timerCurrentTime;
        /// <summary>
        /// Called from Load after the header and footer are set. Subclasses set the lblEnterTime
        /// prompt and InvalidMessage here.
        /// </summary>
        public abstract void SetMessageText();

        private void StartEndSpan_Load(object sender, EventArgs e)
        {
            LayoutManager.GetScreenHeader(this).Text = screenHeaderText;
            ProcessObserver.Loading(this);
            string help1 = Translator.Translate("KeyNewTime", "Key new time");
            string help2 = Translator.Translate("Confirm", "/bENT/b confirm");
            LayoutManager.GetScreenFooter(this).HelpElements = new[] { help1,help2 };
            LayoutManager.GetScreenFooter(this).HelpSpacers = new[] { 0, 30 };
            
            SetMessageText();
            lblVehicleID.Text = VehicleStrategy.CurrentVehicleContext.CurrentVehicle.VehicleName;
            txtTime.Mask = DateFormatting.TimeEntryMask;
            // Prefilled with the local time as four digits; the mask set on the line above
            // controls how they appear.
            txtTime.Text = Clock.Now.ToString("HHmm");
            txtTime.Focus();
        }
        public void UpdateCurrentTime()
        {
            lblCurrentTime.Text = string.Format("{0:HH:mm}", Clock.Now);
        }

        private void timerCurrentTime_Tick(object sender, EventArgs e)
        {
            UpdateCurrentTime();
        }

        private void menuBack_Click(object sender, EventArgs e)
        {
            // The timer is stopped on leaving the form, either back here or forward in LocalNext,
            // so it no longer updates the label afterwards.
            timerCurrentTime.Enabled = false;
            Back();
        }

        private void menuConfirm_Click(object sender, EventArgs e)
        {
            LocalNext();
        }

        private void LocalNext()
        {
            if (ValidBreakData())
            {
                timerCurrentTime.Enabled = false;
                ProcessObserver.Update(this);
                Next();
            }
            else
            {
                MessagePanel.ShowOK(InvalidMessage);
            }
        }

        /// <summary>
        /// ParseExact with only a time gives today's date, which ToUniversalTime treats as local.
        /// Times earlier than now are accepted. A later time is accepted only if it is more than 23
        /// hours ahead, which is read as yesterday. With local time equal to UTC at 00:10: 23:50 is
        /// 23.67 hours ahead and accepted, 00:40 is rejected, and a time exactly equal to now is
        /// also rejected. Any exception returns false.
        /// </summary>
        private bool ValidBreakData()
        {
            try
            {
                var now = Clock.UtcNow;
                var timeEntered = DateTime.ParseExact(txtTime.Text, "HH:mm",  CultureInfo.InvariantCulture);
                var utcTimeEntered = timeEntered.ToUniversalTime();
                // If we've entered a time thats less than the utc then we can accept it
                if (utcTimeEntered < now) return true;
                // If we've entered a utc that is greater than the current Utc, the user may have entered a time from yesterday
                var shift = utcTimeEntered.Subtract(now);
                return shift.TotalHours > 23;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Uses the same parse as ValidBreakData. A future result is moved back one day, so 23:50
        /// entered at 00:10 becomes 23:50 the previous day.
        /// </summary>
        public DateTime UtcEnteredTime
        {
            get
            {
                var now = Clock.UtcNow;
                var timeEntered = DateTime.ParseExact(txtTime.Text, "HH:mm", CultureInfo.InvariantCulture);
                var utcTimeEntered = timeEntered.ToUniversalTime();
                // if we entered a Utc that is greater than the current Utc, 
                // the user may have entered a time for yesterday
                if (utcTimeEntered > now) return utcTimeEntered.AddDays(-1);
                return utcTimeEntered;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The designer mask "00:00" is replaced in Load by DateFormatting.TimeEntryMask. The timer
        /// ticks every 1000 ms but stays disabled until the constructor enables it. Barcode input
        /// is off for the time box.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelLayout = new System.Windows.Forms.Panel();
            this.lblCTime = new System.Windows.Forms.Label();
            this.txtTime = new Evvinia.Controls.BarcodeEnabledMaskedTextBox();
            this.lblEnterTime = new System.Windows.Forms.Label();
            this.lblVehicleID = new System.Windows.Forms.Label();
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
            this.panelLayout.Controls.Add(this.lblVehicleID);
            this.panelLayout.Controls.Add(this.lblCurrentTime);
            this.panelLayout.Location = new System.Drawing.Point(2, 53);
            this.panelLayout.Name = "panelLayout";
            this.panelLayout.Size = new System.Drawing.Size(236, 162);
            // 
            // lblCTime
            // 
            this.lblCTime.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lblCTime.Location = new System.Drawing.Point(14, 42);
            this.lblCTime.Name = "lblCTime";
            this.lblCTime.Size = new System.Drawing.Size(202, 18);
            this.lblCTime.Text = "";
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
            this.txtTime.IdentifierTypes = new string[] { "ClockSetDate" };
            this.txtTime.LastInputMethod = default(Evvinia.Utils.HelperUtils.InputMethod);
            this.txtTime.LastScannedSymbology = "";
            this.txtTime.Location = new System.Drawing.Point(77, 120);
            this.txtTime.Manufacturer = null;
            this.txtTime.Mask = "00:00";
            this.txtTime.MaxFieldLength = 20;
            this.txtTime.MinFieldLength = 1;
            this.txtTime.Name = "txtTime";
            this.txtTime.ScanValidators = null;
            this.txtTime.Size = new System.Drawing.Size(83, 36);
            this.txtTime.SuppressScannedText = false;
            this.txtTime.TabIndex = 11;
            this.txtTime.TruncateScannedInput = false;
            this.txtTime.UpperCase = false;
            this.txtTime.ValidColour = System.Drawing.Color.Empty;
            // 
            // lblEnterTime
            // 
            this.lblEnterTime.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lblEnterTime.Location = new System.Drawing.Point(14, 99);
            this.lblEnterTime.Name = "lblEnterTime";
            this.lblEnterTime.Size = new System.Drawing.Size(219, 18);
            this.lblEnterTime.Text = "";
            // 
            // lblVehicleID
            // 
            this.lblVehicleID.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.lblVehicleID.Location = new System.Drawing.Point(3, 8);
            this.lblVehicleID.Name = "lblVehicleID";
            this.lblVehicleID.Size = new System.Drawing.Size(232, 27);
            this.lblVehicleID.Text = "";
            this.lblVehicleID.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblCurrentTime
            // 
            this.lblCurrentTime.Font = new System.Drawing.Font("Tahoma", 20F, System.Drawing.FontStyle.Bold);
            this.lblCurrentTime.Location = new System.Drawing.Point(3, 62);
            this.lblCurrentTime.Name = "lblCurrentTime";
            this.lblCurrentTime.Size = new System.Drawing.Size(230, 30);
            this.lblCurrentTime.Text = "00:00";
            this.lblCurrentTime.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // timerCurrentTime
            // 
            this.timerCurrentTime.Interval = 1000;
            this.timerCurrentTime.Tick += new System.EventHandler(this.timerCurrentTime_Tick);
            // 
            // StartEndSpan
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.panelLayout);
            this.Name = "StartEndSpan";
            this.Load += new System.EventHandler(this.StartEndSpan_Load);
            this.Controls.SetChildIndex(this.panelLayout, 0);
            this.panelLayout.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }

    /// <summary>
    /// The Start and End variants of each activity share a form name and header. They differ only
    /// in the prompt and invalid-time text.
    /// </summary>
    public class StartAccident : StartEndSpan
    {
        public StartAccident() : base("StartEndAccident", VehicleStrategy.ConfirmAccidentHeaderTextFormat)
        {
        }

        public override void SetMessageText()
        {
            lblEnterTime.Text = Translator.Text("EnterStartTime");
            InvalidMessage = Translator.Text("InvalidStartTime");
        }
    }

    /// <summary>
    /// Same form name and header as StartAccident; only the end-time texts differ.
    /// </summary>
    public class EndAccident : StartEndSpan
    {
        public EndAccident()
            : base("StartEndAccident", VehicleStrategy.ConfirmAccidentHeaderTextFormat)
        {
        }

        public override void SetMessageText()
        {
            lblEnterTime.Text = Translator.Text("EnterEndTime");
            InvalidMessage = Translator.Text("InvalidEndTime");
        }
    }

    /// <summary>
    /// Breakdown start variant, using the breakdown header format.
    /// </summary>
    public class StartBreakdown : StartEndSpan
    {
        public StartBreakdown()
            : base("StartEndBreakdown", VehicleStrategy.ConfirmBreakDownHeaderTextFormat)
        {
        }

        public override void SetMessageText()
        {
            lblEnterTime.Text = Translator.Text("EnterStartTime");
            InvalidMessage = Translator.Text("InvalidStartTime");
        }
    }

    /// <summary>
    /// Same form name and header as StartBreakdown, with end-time texts.
    /// </summary>
    public class EndBreakdown : StartEndSpan
    {
        public EndBreakdown()
            : base("StartEndBreakdown", VehicleStrategy.ConfirmBreakDownHeaderTextFormat)
        {
        }

        public override void SetMessageText()
        {
            lblEnterTime.Text = Translator.Text("EnterEndTime");
            InvalidMessage = Translator.Text("InvalidEndTime");
        }
    }
    /// <summary>
    /// Maintenance start variant, using the maintenance header format.
    /// </summary>
    public class StartMaintenance : StartEndSpan
    {
        public StartMaintenance()
            : base("StartEndMaintenance", VehicleStrategy.ConfirmMaintenanceHeaderTextFormat)
        {
        }

        public override void SetMessageText()
        {
            lblEnterTime.Text = Translator.Text("EnterStartTime");
            InvalidMessage = Translator.Text("InvalidStartTime");
        }

        
    }

    /// <summary>
    /// Same form name and header as StartMaintenance, with end-time texts.
    /// </summary>
    public class EndMaintenance : StartEndSpan
    {
        public EndMaintenance()
            : base("StartEndMaintenance", VehicleStrategy.ConfirmMaintenanceHeaderTextFormat)
        {

        }

        public override void SetMessageText()
        {
            lblEnterTime.Text = Translator.Text("EnterEndTime");
            InvalidMessage = Translator.Text("InvalidEndTime");
        }
    }
}
