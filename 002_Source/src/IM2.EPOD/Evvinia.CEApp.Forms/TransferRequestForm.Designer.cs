namespace Evvinia.CEApp.Forms
{
    partial class TransferRequestForm
    {
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this.taskProcessPanel = new System.Windows.Forms.Panel();
            this.cmbTransferType = new Renvaren.Controls.AdvancedComboBox.AdvancedComboBox();
            this.Normal = new Renvaren.Controls.AdvancedComboBox.ItemTemplate();
            this.textCell1 = new Renvaren.Controls.AdvancedComboBox.TextCell();
            this.Selected = new Renvaren.Controls.AdvancedComboBox.ItemTemplate();
            this.textCell2 = new Renvaren.Controls.AdvancedComboBox.TextCell();
            this.lblTransferTime = new System.Windows.Forms.Label();
            this.lblTransferType = new System.Windows.Forms.Label();
            this.txtTime = new Evvinia.Controls.BarcodeEnabledMaskedTextBox();
            this.lblSelectedTransferType = new System.Windows.Forms.Label();
            this.lstRunDates = new Renvaren.Controls.AdvancedComboBox.AdvancedComboBox();
            this.normalTemplate = new Renvaren.Controls.AdvancedComboBox.ItemTemplate();
            this.textCell3 = new Renvaren.Controls.AdvancedComboBox.TextCell();
            this.selectedTemplate = new Renvaren.Controls.AdvancedComboBox.ItemTemplate();
            this.textCell4 = new Renvaren.Controls.AdvancedComboBox.TextCell();
            this.imageListIcons = new System.Windows.Forms.ImageList();
            this.taskProcessPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // taskProcessPanel
            // 
            this.taskProcessPanel.Controls.Add(this.cmbTransferType);
            this.taskProcessPanel.Controls.Add(this.lblTransferTime);
            this.taskProcessPanel.Controls.Add(this.lblTransferType);
            this.taskProcessPanel.Controls.Add(this.txtTime);
            this.taskProcessPanel.Controls.Add(this.lblSelectedTransferType);
            this.taskProcessPanel.Controls.Add(this.lstRunDates);
            this.taskProcessPanel.Location = new System.Drawing.Point(2, 87);
            this.taskProcessPanel.Name = "taskProcessPanel";
            this.taskProcessPanel.Size = new System.Drawing.Size(236, 163);
            // 
            // cmbTransferType
            // 
            this.cmbTransferType.ArrowBoxWidth = 32;
            this.cmbTransferType.ListGridLines = true;
            this.cmbTransferType.ListHeight = 120;
            this.cmbTransferType.Location = new System.Drawing.Point(20, 43);
            this.cmbTransferType.MaxListHeight = 113;
            this.cmbTransferType.Name = "cmbTransferType";
            this.cmbTransferType.SelectedTemplateIndex = 1;
            this.cmbTransferType.ShowScrollbar = false;
            this.cmbTransferType.Size = new System.Drawing.Size(193, 22);
            this.cmbTransferType.TabIndex = 18;
            this.cmbTransferType.Templates.Add(this.Normal);
            this.cmbTransferType.Templates.Add(this.Selected);
            this.cmbTransferType.TextBoxTemplateIndex = 1;
            this.cmbTransferType.TouchScrolling = true;
            this.cmbTransferType.LostFocus += new System.EventHandler(this.cmbTransferType_LostFocus);
            // 
            // Normal
            // 
            this.Normal.BackColor = System.Drawing.Color.White;
            this.Normal.CellTemplates.Add(this.textCell1);
            this.Normal.Height = 22;
            this.Normal.Name = "Normal";
            // 
            // textCell1
            // 
            this.textCell1.Alignment = Renvaren.Controls.AdvancedComboBox.Alignment.TopRight;
            this.textCell1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.textCell1.CellSource.DisplayMember = true;
            this.textCell1.DesignName = "textCell1";
            this.textCell1.Location = new System.Drawing.Point(0, 0);
            this.textCell1.Name = null;
            this.textCell1.Size = new System.Drawing.Size(201, 22);
            this.textCell1.TextFont = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            // 
            // Selected
            // 
            this.Selected.BackColor = System.Drawing.Color.White;
            this.Selected.CellTemplates.Add(this.textCell2);
            this.Selected.GradientBackColor = new Renvaren.Controls.AdvancedComboBox.GradientColor(System.Drawing.Color.FromArgb(200, 232, 200), System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.White, Renvaren.Controls.AdvancedComboBox.FillDirection.Horizontal);
            this.Selected.Height = 22;
            this.Selected.Name = "Selected";
            this.Selected.UseGradient = true;
            // 
            // textCell2
            // 
            this.textCell2.Alignment = Renvaren.Controls.AdvancedComboBox.Alignment.TopRight;
            this.textCell2.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.textCell2.CellSource.DisplayMember = true;
            this.textCell2.DesignName = "textCell2";
            this.textCell2.Location = new System.Drawing.Point(0, 0);
            this.textCell2.Name = null;
            this.textCell2.Size = new System.Drawing.Size(201, 22);
            this.textCell2.TextFont = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            // 
            // lblTransferTime
            // 
            this.lblTransferTime.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.lblTransferTime.Location = new System.Drawing.Point(20, 78);
            this.lblTransferTime.Name = "lblTransferTime";
            this.lblTransferTime.Size = new System.Drawing.Size(110, 20);
            this.lblTransferTime.Text = "";
            // 
            // lblTransferType
            // 
            this.lblTransferType.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.lblTransferType.Location = new System.Drawing.Point(20, 23);
            this.lblTransferType.Name = "lblTransferType";
            this.lblTransferType.Size = new System.Drawing.Size(112, 20);
            this.lblTransferType.Text = "";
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
            this.txtTime.LastInputMethod = Evvinia.Utils.HelperUtils.InputMethod.Keyboard;
            this.txtTime.LastScannedSymbology = "";
            this.txtTime.Location = new System.Drawing.Point(132, 73);
            this.txtTime.Manufacturer = null;
            this.txtTime.Mask = "00:00";
            this.txtTime.MaxFieldLength = 20;
            this.txtTime.MinFieldLength = 1;
            this.txtTime.Name = "txtTime";
            this.txtTime.ScanValidators = null;
            this.txtTime.Size = new System.Drawing.Size(83, 36);
            this.txtTime.SuppressScannedText = false;
            this.txtTime.TabIndex = 21;
            this.txtTime.TruncateScannedInput = false;
            this.txtTime.UpperCase = false;
            this.txtTime.ValidColour = System.Drawing.Color.Empty;
            this.txtTime.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtTime_KeyDown);
            // 
            // lblSelectedTransferType
            // 
            this.lblSelectedTransferType.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.lblSelectedTransferType.Location = new System.Drawing.Point(22, 43);
            this.lblSelectedTransferType.Name = "lblSelectedTransferType";
            this.lblSelectedTransferType.Size = new System.Drawing.Size(193, 22);
            this.lblSelectedTransferType.Text = "";
            this.lblSelectedTransferType.Visible = false;
            // 
            // lstRunDates
            // 
            this.lstRunDates.Location = new System.Drawing.Point(132, 110);
            this.lstRunDates.Name = "lstRunDates";
            this.lstRunDates.SelectedTemplateIndex = 1;
            this.lstRunDates.ShowScrollbar = false;
            this.lstRunDates.Size = new System.Drawing.Size(83, 22);
            this.lstRunDates.TabIndex = 23;
            this.lstRunDates.Templates.Add(this.normalTemplate);
            this.lstRunDates.Templates.Add(this.selectedTemplate);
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
            // imageListIcons
            // 
            this.imageListIcons.ImageSize = new System.Drawing.Size(58, 64);
            // 
            // TransferRequestForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.taskProcessPanel);
            this.EscapeKeyIsEnabled = true;
            this.Name = "TransferRequestForm";
            this.Text = "";
            this.Load += new System.EventHandler(this.TransferRequestForm_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TransferRequestForm_KeyDown);
            this.Controls.SetChildIndex(this.taskProcessPanel, 0);
            this.taskProcessPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel taskProcessPanel;
        private Renvaren.Controls.AdvancedComboBox.AdvancedComboBox cmbTransferType;
        private Renvaren.Controls.AdvancedComboBox.ItemTemplate Normal;
        private Renvaren.Controls.AdvancedComboBox.TextCell textCell1;
        private Renvaren.Controls.AdvancedComboBox.ItemTemplate Selected;
        private Renvaren.Controls.AdvancedComboBox.TextCell textCell2;
        private System.Windows.Forms.Label lblTransferType;
        private System.Windows.Forms.Label lblTransferTime;
        private Evvinia.Controls.BarcodeEnabledMaskedTextBox txtTime;
        private System.Windows.Forms.Label lblSelectedTransferType;
        private Renvaren.Controls.AdvancedComboBox.AdvancedComboBox lstRunDates;
        private Renvaren.Controls.AdvancedComboBox.ItemTemplate normalTemplate;
        private Renvaren.Controls.AdvancedComboBox.TextCell textCell3;
        private Renvaren.Controls.AdvancedComboBox.ItemTemplate selectedTemplate;
        private Renvaren.Controls.AdvancedComboBox.TextCell textCell4;
        private System.Windows.Forms.ImageList imageListIcons;
    }
}
