/*
 * Takes a new device date and time from two masked text boxes and stores the parsed result in
 * NewTime before advancing the process. Load fills both boxes from Clock.Now, using the translated
 * formats, and applies the entry masks. ENT in the date box checks the date and moves to the time
 * box. ENT in the time box checks the time and then calls ConfirmPressed, as the Confirm soft key
 * does. ConfirmPressed removes the mask literals through ReformatControlText, parses date and time
 * together, and calls Next and then ProcessObserver.Update. Up and Down switch focus between the
 * two boxes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Evvinia.CEApp.ProcessControl;
using static Evvinia.CEApp.ProcessControl.LayoutBase;
using Evvinia.CEApp.Processes;
using System.Text;
using Evvinia.Controls;
using Evvinia.Utils;

namespace Evvinia.CEApp.Forms
{
	/// <summary>
	/// Allows the user to enter a date and a time
	/// </summary>
	public class ClockSetForm : TaskProcessForm
	{
		#region Controls & Designer

		#region Windows Form Designer generated code

		private IContainer components;
		private Panel panelLayout;
        private Label lblDate;
        private Evvinia.Controls.BarcodeEnabledMaskedTextBox txtDate;
        private Evvinia.Controls.BarcodeEnabledMaskedTextBox txtTime;
        private Label lblTime;
		#endregion

		#endregion

		/// <summary>
		/// Assigned only after a successful parse in ConfirmPressed.
		/// </summary>
		private DateTime newTime;
		public DateTime NewTime { get { return newTime; } set { newTime = value; } }

        /// <summary>
        /// Translated formats, by default ddMMyy and HHmm. Parsing only succeeds when their lengths
        /// match the number of '0' positions in the corresponding mask.
        /// </summary>
        private string dateFormat;
        private string DateFormat { get { return dateFormat; } set { dateFormat = value; } }

        private string timeFormat;
        private string TimeFormat { get { return timeFormat; } set { timeFormat = value; } }

		public ClockSetForm()
		{	
			InitializeComponent();

			BackKey += new EventHandler(menuBack_Click);
		}

		#region Layout Properties/Controls

		public override Control InitialContent { get { return panelLayout; } }

		public override SoftKey LeftSoftKeyAction { get { return new SoftKey("Menu", LeftSoftKeyMenu, true); } }

		public IEnumerable<SoftKey> LeftSoftKeyMenu
		{
			get
			{
				yield return new SoftKey("Back", new EventHandler(menuBack_Click), true);
			}
		}

		public override SoftKey RightSoftKeyAction
		{
			get
			{
				return new SoftKey("Confirm", new EventHandler(menuConfirm_Click), true);
			}
		}


		public override bool UsesInfoBar { get { return true; } }
				
		#endregion

		#region Page Load

		private void ClockSetForm_Load(object sender, EventArgs e)
		{		
			// The observer is told about loading before the key handlers are attached and the
			// boxes are filled.
			ProcessObserver.Loading(this);

			UpKey += new EventHandler(UpPressed);
			DownKey += new EventHandler(DownPressed);
			EnterKey += new EventHandler(EnterPressed);

            // The formats must be set before SetCurrentDtTm and before any parse. The masks
            // assigned next replace the designer's default masks.
            DateFormat = Translator.Translate("DateFormat", "ddMMyy");
            TimeFormat = Translator.Translate("TimeFormat", "HHmm");

            this.txtDate.Mask = Evvinia.CEApp.DateFormatting.DateEntryMask;
            this.txtTime.Mask = Evvinia.CEApp.DateFormatting.TimeEntryMask;

            this.txtDate.Focus();

            IScreenHeader header = LayoutManager.GetScreenHeader(this);
            header.Text = Translator.Translate("ScreenHeader", "Set Current Time");

            IScreenFooter footer = LayoutManager.GetScreenFooter(this);
            footer.UpDown = true;
            footer.UpDownMargin = 10;
            footer.UpDownText = Translator.Translate("Footer_UpDownText", "select day/time");
            footer.HelpText = Translator.Translate("Footer_HelpText", "ENT update clock");
            footer.ShowHelp = true;

          // Runs last, so the text is written after the masks are in place.
          SetCurrentDtTm();
		}

		#endregion

		#region Instance Methods

        private void SetCurrentDtTm()
        {
            this.txtDate.Text = Clock.Now.ToString(DateFormat);
            this.txtTime.Text = Clock.Now.ToString(TimeFormat);
        }

		/// <summary>
		/// For example, date text "25/12/23" with mask "00/00/00" becomes "251223", and time
		/// "09:30" with mask "00:00" becomes "0930". The string "2512230930" parsed with format
		/// "ddMMyyHHmm" gives 25 December 2023, 09:30. A null provider means the current culture is
		/// used. On a FormatException the observer is not updated and focus returns to the date
		/// box.
		/// </summary>
		private void ConfirmPressed()
		{
            string formattedDate = ReformatControlText(this.txtDate.Mask, this.txtDate.Text);
            string formattedTime = ReformatControlText(this.txtTime.Mask, this.txtTime.Text);

            try
            {
                DateTime result = DateTime.ParseExact(formattedDate + formattedTime, DateFormat + TimeFormat, null);
                NewTime = result;
                Next();
            }
            catch (FormatException)
            {
                MessagePanel.ShowOK(Translator.Translate("InvalidDateTime", "An invalid date has been entered"));
                this.txtDate.Focus();
                return;
            }
			
			ProcessObserver.Update(this);
		}

        /// <summary>
        /// Keeps only the characters at positions where the mask has '0', dropping separators. This
        /// assumes the text lines up with the mask character for character and is at least as long
        /// as the last '0' position; a shorter text throws IndexOutOfRangeException.
        /// </summary>
        private string ReformatControlText(string inputMask, string controlText)
        {
            StringBuilder t = new StringBuilder();

            for (int i = 0; i < inputMask.Length; i++)
            {
                if (inputMask[i] == '0')
                {
                    t.Append(controlText[i]);
                }
            }

            return t.ToString(); 
        }

		#endregion

		#region Input Events

        private void DownPressed(object sender, EventArgs e)
        {
            HandleDirectionKey();
        }

        /// <summary>
        /// Each parse result is discarded and only the parse's success matters. If neither box has
        /// focus, the date box gets it.
        /// </summary>
        private void EnterPressed(object sender, EventArgs e)
        {
            if (this.txtDate.Focused)
            {
                string formattedDate = ReformatControlText(this.txtDate.Mask, this.txtDate.Text);

                try
                {
                    DateTime result = DateTime.ParseExact(formattedDate, DateFormat, null);

                    this.txtTime.Focus();
                }
                catch (FormatException)
                {
                    MessagePanel.ShowOK(Translator.Translate("InvalidDate", "An invalid date has been entered"));
                    return;
                }
            }
            else if (this.txtTime.Focused)
            {
                string formattedTime = ReformatControlText(this.txtTime.Mask, this.txtTime.Text);

                try
                {
                    DateTime result = DateTime.ParseExact(formattedTime, TimeFormat, null);

                    ConfirmPressed();
                }
                catch (FormatException)
                {
                    MessagePanel.ShowOK(Translator.Translate("InvalidTime", "An invalid time has been entered"));
                    return;
                }
            }
            else
            {
                this.txtDate.Focus();
            }
        }

        private void UpPressed(object sender, EventArgs e)
        {
            HandleDirectionKey();
        }

        #endregion

		#region Soft Key Events

        private void menuConfirm_Click(object sender, EventArgs e)
        {
            ConfirmPressed();
        }

		private void menuBack_Click(object sender, EventArgs e)
		{
			Back();
		}

        /// <summary>
        /// Any focus other than the date box sends focus to the date box. The caret is reset to the
        /// start of both boxes, so typing begins at the first digit.
        /// </summary>
        private void HandleDirectionKey()
        {
            if (this.txtDate.Focused)
            {
                this.txtDate.SelectionStart = 0;
                this.txtTime.SelectionStart = 0;
                this.txtTime.Focus();
                return;
            }
            else
            {
                this.txtDate.SelectionStart = 0;
                this.txtTime.SelectionStart = 0;
                this.txtDate.Focus();
                return;
            }
        }

        private void txtDate_KeyDown(object sender, KeyEventArgs e)
        {
            // Marks Up and Down as handled so the text box does not act on them. Focus movement
            // comes from the form's UpKey and DownKey handlers.
            if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
            {
                e.Handled = true;
            }
        }

        private void txtTime_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
            {
                e.Handled = true;
            }
        }

        private void txtDate_Validating(object sender, CancelEventArgs e)
        {

        }

        private void txtDate_Validated(object sender, EventArgs e)
        {

        }

        private void txtTime_Validating(object sender, CancelEventArgs e)
        {

        }

        #endregion

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Releases designer components before the base form disposes.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelLayout = new System.Windows.Forms.Panel();
            this.txtTime = new Evvinia.Controls.BarcodeEnabledMaskedTextBox();
            this.lblTime = new System.Windows.Forms.Label();
            this.txtDate = new Evvinia.Controls.BarcodeEnabledMaskedTextBox();
            this.lblDate = new System.Windows.Forms.Label();
            this.panelLayout.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelLayout
            // 
            this.panelLayout.BackColor = System.Drawing.Color.White;
            this.panelLayout.Controls.Add(this.txtTime);
            this.panelLayout.Controls.Add(this.lblTime);
            this.panelLayout.Controls.Add(this.txtDate);
            this.panelLayout.Controls.Add(this.lblDate);
            this.panelLayout.Location = new System.Drawing.Point(0, 59);
            this.panelLayout.Name = "panelLayout";
            this.panelLayout.Size = new System.Drawing.Size(239, 206);
            // 
            // txtTime
            // 
            this.txtTime.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.txtTime.BarcodeEnabled = false;
            this.txtTime.DenyFocusChange = false;
            this.txtTime.ErrorColour = System.Drawing.Color.Empty;
            this.txtTime.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Bold);
            this.txtTime.HandleEnter = false;
            this.txtTime.IdentifierTypes = new string[] {
        "ClockSetDate"};
            this.txtTime.LastInputMethod = Evvinia.Utils.HelperUtils.InputMethod.None;
            this.txtTime.LastScannedSymbology = "";
            this.txtTime.Location = new System.Drawing.Point(82, 100);
            this.txtTime.Mask = "00:00";
            this.txtTime.MaxFieldLength = 20;
            this.txtTime.MinFieldLength = 1;
            this.txtTime.Name = "txtTime";
            this.txtTime.PreventTextEntryWhenNoKeySymbology = false;
            this.txtTime.Size = new System.Drawing.Size(73, 33);
            this.txtTime.SuppressScannedText = false;
            this.txtTime.TabIndex = 9;
            this.txtTime.TruncateScannedInput = false;
            this.txtTime.UpperCase = false;
            this.txtTime.ValidColour = System.Drawing.Color.Empty;
            this.txtTime.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtTime_KeyDown);
            this.txtTime.Validating += new System.ComponentModel.CancelEventHandler(this.txtTime_Validating);
            // 
            // lblTime
            // 
            this.lblTime.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lblTime.Location = new System.Drawing.Point(29, 76);
            this.lblTime.Name = "lblTime";
            this.lblTime.Size = new System.Drawing.Size(174, 28);
            this.lblTime.Text = "Device time:";
            this.lblTime.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // txtDate
            // 
            this.txtDate.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.txtDate.BarcodeEnabled = false;
            this.txtDate.DenyFocusChange = false;
            this.txtDate.ErrorColour = System.Drawing.Color.Empty;
            this.txtDate.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Bold);
            this.txtDate.HandleEnter = false;
            this.txtDate.IdentifierTypes = new string[] {};
            this.txtDate.LastInputMethod = Evvinia.Utils.HelperUtils.InputMethod.None;
            this.txtDate.LastScannedSymbology = "";
            this.txtDate.Location = new System.Drawing.Point(49, 28);
            this.txtDate.Mask = "00/00/00";
            this.txtDate.MaxFieldLength = 20;
            this.txtDate.MinFieldLength = 1;
            this.txtDate.Name = "txtDate";
            this.txtDate.PreventTextEntryWhenNoKeySymbology = false;
            this.txtDate.Size = new System.Drawing.Size(133, 33);
            this.txtDate.SuppressScannedText = false;
            this.txtDate.TabIndex = 7;
            this.txtDate.TruncateScannedInput = false;
            this.txtDate.UpperCase = false;
            this.txtDate.ValidColour = System.Drawing.Color.Empty;
            this.txtDate.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtDate_KeyDown);
            this.txtDate.Validating += new System.ComponentModel.CancelEventHandler(this.txtDate_Validating);
            this.txtDate.Validated += new System.EventHandler(this.txtDate_Validated);
            // 
            // lblDate
            // 
            this.lblDate.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lblDate.Location = new System.Drawing.Point(29, 5);
            this.lblDate.Name = "lblDate";
            this.lblDate.Size = new System.Drawing.Size(174, 28);
            this.lblDate.Text = "Device date:";
            this.lblDate.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // ClockSetForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.panelLayout);
            this.Name = "ClockSetForm";
            this.Load += new System.EventHandler(this.ClockSetForm_Load);
            this.panelLayout.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
