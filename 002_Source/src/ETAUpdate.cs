using System;
using System.Text;
using System.Windows.Forms;
using Evvinia.CEApp;

namespace Evvinia.CEApp.Forms
{
    /// <summary>
    /// Screen used for updating the ETA on a <see cref="Job"/>.
    /// </summary>
    public class ETAUpdate : Evvinia.CEApp.ProcessControl.JobProcessForm
    {
        /// <summary>
        /// The selected ETA time.  Will be read only once the ETA has been confirmed.
        /// </summary>
        public DateTime SelectedETATime { get; private set; }

        /// <summary>
        /// Gets or sets the job number. Secreted in info bar
        /// </summary>
        /// <value>The job number.</value>
        public string JobNumber { private get; set; }

        /// <summary>
        /// Used to determine if ETA Update action has been entered via "Booking on".
        /// </summary>
        /// <remarks>
        /// 1 = ETA Update
        /// 2 = Booking On
        /// </remarks>
        /// <value>Indicator for ETA Update</value>
        public int ETAUpdateType { get; set; }

        /// <summary>
        /// Gets or sets the current ETA time.
        /// </summary>
        /// <value>The current ETA.</value>
        public DateTime? CurrentETATime { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether saturdays are to be considered as workdays.
        /// The default is true.
        /// </summary>
        /// <value><c>true</c> if [saturday as workday]; otherwise, <c>false</c>.</value>
        public bool SaturdayAsWorkday { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether sundays are to be considered as workdays.
        /// The default is false.
        /// </summary>
        /// <value><c>true</c> if [sunday as workday]; otherwise, <c>false</c>.</value>
        public bool SundayAsWorkday { get; set; }

        /// <summary>
        /// Gets or sets the past ETA day range.
        /// </summary>
        /// <value>The past ETA day range.</value>
        public int ETADayRange { private get; set; }

        /// <summary>
        /// Gets or sets the date format.
        /// </summary>
        /// <value>The date format.</value>
        string DateFormat { get; set; }

        /// <summary>
        /// Gets or sets the time format.
        /// </summary>
        /// <value>The time format.</value>
        string TimeFormat { get; set; }

        /// <summary>
        /// Gets the initial content.
        /// </summary>
        /// <value>The content of the initial.</value>
        public override Control InitialContent
        {
            get { return this.taskProcessPanel; }
        }

        /// <summary>
        /// Gets a value indicating whether [uses info bar].
        /// </summary>
        /// <value><c>true</c> if [uses info bar]; otherwise, <c>false</c>.</value>
        public override bool UsesInfoBar
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Preferreds the menu item.
        /// </summary>
        /// <returns></returns>
        public override Evvinia.CEApp.Menu.MenuItem PreferredMenuItem()
        {
            return new Evvinia.CEApp.ConcreteMenuItems.UpdateETAMenuItem();

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ETAUpdate"/> class.
        /// </summary>
        public ETAUpdate()
        {
            this.InitializeComponent();
            this.components = new System.ComponentModel.Container();
            this.components.Add(this.imageListIcons);
        }

        Renvaren.Controls.AdvancedList.RowTemplate standardTemplate;

        public Renvaren.Controls.AdvancedList.RowTemplate StandardTemplate
        {
            get { return standardTemplate; }
            set { standardTemplate = value; }
        }

        /// <summary>
        /// Default the text boxes.
        /// </summary>
        void DefaultText()
        {
            LayoutManager.GetScreenHeader(this).Text = this.Translator.TranslateWithParent("screenHeader", "Text", "");

            Evvinia.CEApp.ProcessControl.LayoutBase.IScreenFooter sf = LayoutManager.GetScreenFooter(this);
            sf.HelpText = this.Translator.Text("HelpText");
            sf.UpDown = true;
            sf.UpDownText = this.Translator.Text("UpDownText");
       }

        /// <summary>
        /// Handles the Load event of the ETAUpdate control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        void ETAUpdate_Load(object sender, EventArgs e)
        {
            DefaultText();
            this.ProcessObserver.Loading(this);
            LayoutManager.GetInfoBar(this).SubTitle = string.Format(this.Translator.TranslateWithParent("InfoBar", "FunctionHelp", "Job Number: {0}"),
                this.JobNumber
                );

            this.EnterKey += new EventHandler(this.EnterHandler);
            this.RegisterSimpleBack();
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;

            DateItemBoundList dateItems = DateList.GetDatesForList(this.ETADayRange, this.SaturdayAsWorkday, this.SundayAsWorkday);
            this.lstETADates.DataSource = dateItems;
            this.lstETADates.DisplayMember = "Display";
            this.lstETADates.ValueMember = "Value";

            //// Get Time & Date formats from the translation file.
            this.TimeFormat = Translator.Translate("TimeFormat", "HHmm");
            this.DateFormat = Translator.Translate("DateFormat", "ddMMyyyy");

            // Set mask once the Time Format has been set.
            this.txtTime.Mask = Evvinia.CEApp.DateFormatting.TimeEntryMask;
            
            //// Set Current ETA
            this.SetCurrentETA();

            //// Set Current Date and Time
            this.SetCurrentDtTm();
            this.txtTime.Focus();
        }

        /// <summary>
        /// Sets the current date and time to the current system time.
        /// </summary>
        private void SetCurrentDtTm()
        {
            // Just use Time.
            this.txtTime.Text = Evvinia.CEApp.Clock.Now.ToString(TimeFormat);
        }

		/// <summary>
		/// Sets the current ETA
		/// </summary>
        private void SetCurrentETA()
        {
            if (this.CurrentETATime != null)
            {
                DateTime CurrentETALocalTime = CurrentETATime.Value;
                CurrentETALocalTime = CurrentETALocalTime.ToLocalTime();

                if (Evvinia.CEApp.Clock.Now.Date == CurrentETALocalTime.Date)
                {
                    this.lblCurrentDay.Text = string.Format("{0:HH:mm}", this.Translator.Text("Today"));
                }
                else if (Evvinia.CEApp.Clock.Now.Date.AddDays(1) == CurrentETALocalTime.Date)
                {
                    this.lblCurrentDay.Text = this.Translator.Text("Tomorrow");
                }
                else
                {
                    this.lblCurrentDay.Text = (CurrentETALocalTime).ToString("dd/MM/yyyy");
                }
                this.lblCurrentTime.Text = (CurrentETALocalTime).ToString("HH:mm");
            }
            else
            {
                this.lblCurrentDay.Text = "";
                this.lblCurrentTime.Text = "";
            }
        }

        /// <summary>
        /// Enters the handler.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        void EnterHandler(object sender, EventArgs e)
        {
            if (!this.lstETADates.DroppedDown && this.txtTime.Visible)
            {
                this.HandleKey(Keys.Enter);
            }
        }

        /// <summary>
        /// Creates an ETA Date with the specified time.
        /// </summary>
        public bool SendETAChange()
        {
            string timeText = ReformatControlText(this.txtTime.Mask,this.txtTime.Text);
            DateTime dtDateSelected = (DateTime)lstETADates.SelectedValue;
            string ddmmyyyy;

            ddmmyyyy = dtDateSelected.ToString(DateFormat);

            try
            {
                this.SelectedETATime = DateTime.ParseExact(ddmmyyyy + timeText, DateFormat + TimeFormat, null);                
                bool returnValue = SelectedETATime.AddMinutes(1) > System.DateTime.Now;
                if (returnValue == false)
                {
                    Evvinia.Controls.MessagePanel.ShowOK(Translator.Text("ETAInThePast"));
                    this.txtTime.Focus();
                }
                return returnValue;
            }
            catch (System.FormatException)
            {
                Evvinia.Controls.MessagePanel.ShowOK(Translator.Text("InvalidTime"));
                this.txtTime.Focus();
                return false;
            }
        }

        /// <summary>
        /// Catches the Down-Arrow and Up-Arrow keys on the txtTime field and rotates the lstETADates dropdown
        /// in reponse.  This is done because otherwise the arrow keys are consumed as navigation.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.KeyEventArgs"/> instance containing the event data.</param>
        private void txtTime_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Down)
            {
                this.lstETADates.SelectedIndex = this.lstETADates.SelectedIndex < this.lstETADates.Items.Count - 1 ? this.lstETADates.SelectedIndex + 1 : this.lstETADates.Items.Count - 1;
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Up)
            {
                this.lstETADates.SelectedIndex = this.lstETADates.SelectedIndex > 0 ? this.lstETADates.SelectedIndex - 1 : 0;
                e.Handled = true;
            }
        }

        /// <summary>
        /// Used to reformat a string using extra formatting characters.
        /// Any characters that exist in the original but not in the new format
        /// are removed.
        /// </summary>
        /// <param name="inputMask">The input mask.  Digits are returned characters, formatting chars are removed.</param>
        /// <param name="controlText">The control text.</param>
        /// <returns>A reformatted string using the specified inputMask</returns>
        private string ReformatControlText(string inputMask, string controlText)
        {
            StringBuilder returnText = new StringBuilder();
            for (int i = 0; i < inputMask.Length; i++)
            {
                if (inputMask[i] == '0')
                {
                    returnText.Append(controlText[i]);
                }
            }
            return returnText.ToString();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                if (this.imageListIcons != null)
                {
                    this.imageListIcons.Images.Clear();
                }
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }


        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.imageListIcons = new System.Windows.Forms.ImageList();
            this.taskProcessPanel = new System.Windows.Forms.Panel();
            this.lblNewHeader = new System.Windows.Forms.Label();
            this.lblCurrentHeader = new System.Windows.Forms.Label();
            this.lblCurrentDay = new System.Windows.Forms.Label();
            this.lblCurrentTime = new System.Windows.Forms.Label();
            this.txtTime = new Evvinia.Controls.BarcodeEnabledMaskedTextBox();
            this.lstETADates = new Renvaren.Controls.AdvancedComboBox.AdvancedComboBox();
            this.normalTemplate = new Renvaren.Controls.AdvancedComboBox.ItemTemplate();
            this.textCell3 = new Renvaren.Controls.AdvancedComboBox.TextCell();
            this.selectedTemplate = new Renvaren.Controls.AdvancedComboBox.ItemTemplate();
            this.textCell4 = new Renvaren.Controls.AdvancedComboBox.TextCell();
            this.taskProcessPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // imageListIcons
            // 
            this.imageListIcons.ImageSize = new System.Drawing.Size(58, 64);
            // 
            // taskProcessPanel
            // 
            this.taskProcessPanel.Controls.Add(this.lblNewHeader);
            this.taskProcessPanel.Controls.Add(this.lblCurrentHeader);
            this.taskProcessPanel.Controls.Add(this.lblCurrentDay);
            this.taskProcessPanel.Controls.Add(this.lblCurrentTime);
            this.taskProcessPanel.Controls.Add(this.txtTime);
            this.taskProcessPanel.Controls.Add(this.lstETADates);
            this.taskProcessPanel.Location = new System.Drawing.Point(2, 88);
            this.taskProcessPanel.Name = "taskProcessPanel";
            this.taskProcessPanel.Size = new System.Drawing.Size(236, 159);
            // 
            // lblNewHeader
            // 
            this.lblNewHeader.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.lblNewHeader.Location = new System.Drawing.Point(131, 27);
            this.lblNewHeader.Name = "lblNewHeader";
            this.lblNewHeader.Size = new System.Drawing.Size(84, 20);
            this.lblNewHeader.Text = "";
            // 
            // lblCurrentHeader
            // 
            this.lblCurrentHeader.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.lblCurrentHeader.Location = new System.Drawing.Point(25, 27);
            this.lblCurrentHeader.Name = "lblCurrentHeader";
            this.lblCurrentHeader.Size = new System.Drawing.Size(85, 20);
            this.lblCurrentHeader.Text = "";
            // 
            // lblCurrentDay
            // 
            this.lblCurrentDay.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.lblCurrentDay.Location = new System.Drawing.Point(25, 86);
            this.lblCurrentDay.Name = "lblCurrentDay";
            this.lblCurrentDay.Size = new System.Drawing.Size(94, 20);
            this.lblCurrentDay.Text = "";
            // 
            // lblCurrentTime
            // 
            this.lblCurrentTime.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Bold);
            this.lblCurrentTime.Location = new System.Drawing.Point(21, 47);
            this.lblCurrentTime.Name = "lblCurrentTime";
            this.lblCurrentTime.Size = new System.Drawing.Size(105, 36);
            this.lblCurrentTime.Text = "";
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
            this.txtTime.IdentifierTypes = new string[] {
        "ClockSetDate"};
            this.txtTime.LastInputMethod = Evvinia.Utils.HelperUtils.InputMethod.Keyboard;
            this.txtTime.LastScannedSymbology = "";
            this.txtTime.Location = new System.Drawing.Point(132, 47);
            this.txtTime.Manufacturer = null;
            this.txtTime.Mask = "00:00";
            this.txtTime.MaxFieldLength = 20;
            this.txtTime.MinFieldLength = 1;
            this.txtTime.Name = "txtTime";
            this.txtTime.ScanValidators = null;
            this.txtTime.Size = new System.Drawing.Size(83, 36);
            this.txtTime.SuppressScannedText = false;
            this.txtTime.TabIndex = 21;
            this.txtTime.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtTime.TruncateScannedInput = false;
            this.txtTime.UpperCase = false;
            this.txtTime.ValidColour = System.Drawing.Color.Empty;
            this.txtTime.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtTime_KeyDown);
            // 
            // lstETADates
            // 
            this.lstETADates.Location = new System.Drawing.Point(132, 84);
            this.lstETADates.Name = "lstETADates";
            this.lstETADates.SelectedTemplateIndex = 1;
            this.lstETADates.ShowScrollbar = false;
            this.lstETADates.Size = new System.Drawing.Size(83, 22);
            this.lstETADates.TabIndex = 23;
            this.lstETADates.Templates.Add(this.normalTemplate);
            this.lstETADates.Templates.Add(this.selectedTemplate);
            // 
            // normalTemplate
            // 
            this.normalTemplate.CellTemplates.Add(this.textCell3);
            this.normalTemplate.Name = "normalTemplate";
            // 
            // textCell3
            // 
            this.textCell3.DesignName = "textCell3";
            this.textCell3.Location = new System.Drawing.Point(0, 0);
            this.textCell3.Size = new System.Drawing.Size(-1, 16);
            this.textCell3.TextFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            // 
            // selectedTemplate
            // 
            this.selectedTemplate.BackColor = System.Drawing.SystemColors.ControlText;
            this.selectedTemplate.CellTemplates.Add(this.textCell4);
            this.selectedTemplate.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.selectedTemplate.Name = "selectedTemplate";
            // 
            // textCell4
            // 
            this.textCell4.DesignName = "textCell4";
            this.textCell4.Location = new System.Drawing.Point(0, 0);
            this.textCell4.Size = new System.Drawing.Size(-1, 16);
            this.textCell4.TextFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            // 
            // ETAUpdate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.taskProcessPanel);
            this.Name = "ETAUpdate";
            this.Text = "";
            this.Load += new System.EventHandler(this.ETAUpdate_Load);
            this.Controls.SetChildIndex(this.taskProcessPanel, 0);
            this.taskProcessPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ImageList imageListIcons;
        private System.Windows.Forms.Panel taskProcessPanel;
        private Evvinia.Controls.BarcodeEnabledMaskedTextBox txtTime;
        private Renvaren.Controls.AdvancedComboBox.AdvancedComboBox lstETADates;
        private Renvaren.Controls.AdvancedComboBox.ItemTemplate normalTemplate;
        private Renvaren.Controls.AdvancedComboBox.TextCell textCell3;
        private Renvaren.Controls.AdvancedComboBox.ItemTemplate selectedTemplate;
        private Renvaren.Controls.AdvancedComboBox.TextCell textCell4;
        private System.Windows.Forms.Label lblCurrentDay;
        private System.Windows.Forms.Label lblCurrentTime;
        private System.Windows.Forms.Label lblNewHeader;
        private System.Windows.Forms.Label lblCurrentHeader;
    }
}
