namespace Evvinia.CEApp.Forms.RunActivities
{
	partial class EnterRunIDTaskForm
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.panelLayout = new System.Windows.Forms.Panel();
			this.lstRunDates = new Renvaren.Controls.AdvancedComboBox.AdvancedComboBox();
			this.normalTemplate = new Renvaren.Controls.AdvancedComboBox.ItemTemplate();
			this.textCell1 = new Renvaren.Controls.AdvancedComboBox.TextCell();
			this.selectedTemplate = new Renvaren.Controls.AdvancedComboBox.ItemTemplate();
			this.textCell2 = new Renvaren.Controls.AdvancedComboBox.TextCell();
			this.lblSelectRunDate = new System.Windows.Forms.Label();
			this.txtRunID = new Evvinia.Controls.BarcodeEnabledMaskedTextBox();
			this.lblEnterNewRunID = new System.Windows.Forms.Label();
			this.panelLayout.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelLayout
			// 
			this.panelLayout.BackColor = System.Drawing.Color.White;
			this.panelLayout.Controls.Add(this.lstRunDates);
			this.panelLayout.Controls.Add(this.lblSelectRunDate);
			this.panelLayout.Controls.Add(this.txtRunID);
			this.panelLayout.Controls.Add(this.lblEnterNewRunID);
			this.panelLayout.Location = new System.Drawing.Point(2, 83);
			this.panelLayout.Name = "panelLayout";
			this.panelLayout.Size = new System.Drawing.Size(236, 162);
			// 
			// lstRunDates
			// 
			this.lstRunDates.Location = new System.Drawing.Point(135, 104);
			this.lstRunDates.Name = "lstRunDates";
			this.lstRunDates.SelectedTemplateIndex = 1;
			this.lstRunDates.ShowScrollbar = false;
			this.lstRunDates.Size = new System.Drawing.Size(87, 22);
			this.lstRunDates.TabIndex = 16;
			this.lstRunDates.Templates.Add(this.normalTemplate);
			this.lstRunDates.Templates.Add(this.selectedTemplate);
			this.lstRunDates.SelectedValueChanged += new System.EventHandler(this.lstRunDates_SelectedValueChanged);
			this.lstRunDates.ItemEntered += new Renvaren.Controls.AdvancedComboBox.ItemEnteredEventHandler(this.lstRunDates_ItemEntered);
			// 
			// normalTemplate
			// 
			this.normalTemplate.CellTemplates.Add(this.textCell1);
			this.normalTemplate.Name = "normalTemplate";
			// 
			// textCell1
			// 
			this.textCell1.DesignName = "textCell1";
			this.textCell1.Location = new System.Drawing.Point(0, 0);
			this.textCell1.Size = new System.Drawing.Size(-1, 16);
			this.textCell1.TextFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			// 
			// selectedTemplate
			// 
			this.selectedTemplate.BackColor = System.Drawing.SystemColors.ControlText;
			this.selectedTemplate.CellTemplates.Add(this.textCell2);
			this.selectedTemplate.ForeColor = System.Drawing.SystemColors.ControlLightLight;
			this.selectedTemplate.Name = "selectedTemplate";
			// 
			// textCell2
			// 
			this.textCell2.DesignName = "textCell2";
			this.textCell2.Location = new System.Drawing.Point(0, 0);
			this.textCell2.Size = new System.Drawing.Size(-1, 16);
			this.textCell2.TextFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			// 
			// lblSelectRunDate
			// 
			this.lblSelectRunDate.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
			this.lblSelectRunDate.Location = new System.Drawing.Point(16, 104);
			this.lblSelectRunDate.Name = "lblSelectRunDate";
			this.lblSelectRunDate.Size = new System.Drawing.Size(120, 22);
			this.lblSelectRunDate.Text = "";
			// 
			// txtRunID
			// 
			this.txtRunID.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.txtRunID.BarcodeEnabled = false;
			this.txtRunID.DenyFocusChange = false;
			this.txtRunID.Device = null;
			this.txtRunID.ErrorColour = System.Drawing.Color.Empty;
			this.txtRunID.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.txtRunID.HandleEnter = true;
			this.txtRunID.IdentifierTypes = new string[] {
        "RunID"};
			this.txtRunID.LastInputMethod = Evvinia.Utils.HelperUtils.InputMethod.None;
			this.txtRunID.LastScannedSymbology = "";
			this.txtRunID.Location = new System.Drawing.Point(16, 45);
			this.txtRunID.Manufacturer = null;
			this.txtRunID.MaxFieldLength = 50;
			this.txtRunID.MinFieldLength = 1;
			this.txtRunID.Name = "txtRunID";
			this.txtRunID.PromptChar = '\0';
			this.txtRunID.ScanValidators = null;
			this.txtRunID.Size = new System.Drawing.Size(206, 24);
			this.txtRunID.SuppressScannedText = false;
			this.txtRunID.TabIndex = 12;
			this.txtRunID.TruncateScannedInput = false;
			this.txtRunID.UpperCase = false;
			this.txtRunID.ValidColour = System.Drawing.Color.Empty;
			this.txtRunID.OnScanEvent += new Evvinia.Controls.BarcodeEnabledMaskedTextBox.ScanEvent(this.txtRunID_OnScanEvent);
			this.txtRunID.OnBadScanEvent += new Evvinia.Controls.BarcodeEnabledMaskedTextBox.ScanEvent(this.txtRunID_OnBadScanEvent);
			this.txtRunID.EnterEvent += new Evvinia.Controls.BarcodeEnabledMaskedTextBox.EnteredEvent(this.txtRunID_EnterEvent);
			// 
			// lblEnterNewRunID
			// 
			this.lblEnterNewRunID.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
			this.lblEnterNewRunID.Location = new System.Drawing.Point(16, 20);
			this.lblEnterNewRunID.Name = "lblEnterNewRunID";
			this.lblEnterNewRunID.Size = new System.Drawing.Size(206, 22);
			this.lblEnterNewRunID.Text = "";
			// 
			// EnterRunIDTaskForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.panelLayout);
			this.Name = "EnterRunIDTaskForm";
			this.Load += new System.EventHandler(this.EnterRunIDTaskForm_Load);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.EnterRunIDTaskForm_Closing);
			this.Controls.SetChildIndex(this.panelLayout, 0);
			this.panelLayout.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion

		private System.Windows.Forms.Panel panelLayout;
		private System.Windows.Forms.Label lblEnterNewRunID;
		private Evvinia.Controls.BarcodeEnabledMaskedTextBox txtRunID;
		private Renvaren.Controls.AdvancedComboBox.AdvancedComboBox lstRunDates;
		private System.Windows.Forms.Label lblSelectRunDate;
		private Renvaren.Controls.AdvancedComboBox.ItemTemplate normalTemplate;
		private Renvaren.Controls.AdvancedComboBox.TextCell textCell1;
		private Renvaren.Controls.AdvancedComboBox.ItemTemplate selectedTemplate;
		private Renvaren.Controls.AdvancedComboBox.TextCell textCell2;
	}
}
