namespace Evvinia.CEApp.Forms
{
    partial class ConnectivityForm
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel panelConnectivity;
        private Renvaren.Controls.AdvancedList.AdvancedList lstRadioData;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Timer tmrData;
        private Renvaren.Controls.AdvancedComboBox.AdvancedComboBox cmbProfiles;
        private Renvaren.Controls.AdvancedComboBox.ItemTemplate normalTemplete;
        private Renvaren.Controls.AdvancedComboBox.TextCell textCell1;
        private Renvaren.Controls.AdvancedComboBox.ItemTemplate selectedTemplate;
        private Renvaren.Controls.AdvancedComboBox.TextCell textCell4;
        private Renvaren.Controls.AdvancedList.RowTemplate rowData;
        private Renvaren.Controls.AdvancedList.TextCell radioDataNameCell;
        private Renvaren.Controls.AdvancedList.TextCell radioDataStatusCell;
        private Renvaren.Controls.AdvancedList.RowTemplate rowHeader;
        private Renvaren.Controls.AdvancedList.TextCell hdr1;
        private Renvaren.Controls.AdvancedList.TextCell hdr2;

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConnectivityForm));
            this.panelConnectivity = new System.Windows.Forms.Panel();
            this.cmbProfiles = new Renvaren.Controls.AdvancedComboBox.AdvancedComboBox();
            this.normalTemplete = new Renvaren.Controls.AdvancedComboBox.ItemTemplate();
            this.textCell1 = new Renvaren.Controls.AdvancedComboBox.TextCell();
            this.selectedTemplate = new Renvaren.Controls.AdvancedComboBox.ItemTemplate();
            this.textCell4 = new Renvaren.Controls.AdvancedComboBox.TextCell();
            this.lstRadioData = new Renvaren.Controls.AdvancedList.AdvancedList();
            this.rowData = new Renvaren.Controls.AdvancedList.RowTemplate();
            this.radioDataNameCell = new Renvaren.Controls.AdvancedList.TextCell();
            this.radioDataStatusCell = new Renvaren.Controls.AdvancedList.TextCell();
            this.rowHeader = new Renvaren.Controls.AdvancedList.RowTemplate();
            this.hdr1 = new Renvaren.Controls.AdvancedList.TextCell();
            this.hdr2 = new Renvaren.Controls.AdvancedList.TextCell();
            this.label1 = new System.Windows.Forms.Label();
            this.tmrData = new System.Windows.Forms.Timer();
            this.panelConnectivity.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelConnectivity
            // 
            this.panelConnectivity.BackColor = System.Drawing.Color.White;
            this.panelConnectivity.Controls.Add(this.cmbProfiles);
            this.panelConnectivity.Controls.Add(this.lstRadioData);
            this.panelConnectivity.Controls.Add(this.label1);
            this.panelConnectivity.Location = new System.Drawing.Point(0, 59);
            this.panelConnectivity.Name = "panelConnectivity";
            this.panelConnectivity.Size = new System.Drawing.Size(239, 206);
            // 
            // cmbProfiles
            // 
            this.cmbProfiles.ArrowBoxWidth = 32;
            this.cmbProfiles.ListGridLines = true;
            this.cmbProfiles.Location = new System.Drawing.Point(15, 26);
            this.cmbProfiles.MaxListHeight = 113;
            this.cmbProfiles.Name = "cmbProfiles";
            this.cmbProfiles.SelectedTemplateIndex = 1;
            this.cmbProfiles.ShowScrollbar = false;
            this.cmbProfiles.Size = new System.Drawing.Size(202, 22);
            this.cmbProfiles.TabIndex = 8;
            this.cmbProfiles.Templates.Add(this.normalTemplete);
            this.cmbProfiles.Templates.Add(this.selectedTemplate);
            this.cmbProfiles.TouchScrolling = true;
            this.cmbProfiles.SelectedIndexChanged += new System.EventHandler(this.cmbProfiles_SelectedIndexChanged);
            this.cmbProfiles.LostFocus += new System.EventHandler(this.cmbProfiles_LostFocus);
            // 
            // normalTemplete
            // 
            this.normalTemplete.CellTemplates.Add(this.textCell1);
            this.normalTemplete.Height = 22;
            this.normalTemplete.Name = "normalTemplete";
            // 
            // textCell1
            // 
            this.textCell1.Alignment = Renvaren.Controls.AdvancedComboBox.Alignment.MiddleLeft;
            this.textCell1.CellSource.DisplayMember = true;
            this.textCell1.DesignName = "textCell1";
            this.textCell1.Location = new System.Drawing.Point(0, 0);
            this.textCell1.Size = new System.Drawing.Size(-1, 22);
            this.textCell1.TextFont = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            // 
            // selectedTemplate
            // 
            this.selectedTemplate.BackColor = System.Drawing.Color.Transparent;
            this.selectedTemplate.CellTemplates.Add(this.textCell4);
            this.selectedTemplate.GradientBackColor = new Renvaren.Controls.AdvancedComboBox.GradientColor(System.Drawing.SystemColors.Highlight, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.White, Renvaren.Controls.AdvancedComboBox.FillDirection.Horizontal);
            this.selectedTemplate.Height = 22;
            this.selectedTemplate.Name = "selectedTemplate";
            this.selectedTemplate.UseGradient = true;
            // 
            // textCell4
            // 
            this.textCell4.Alignment = Renvaren.Controls.AdvancedComboBox.Alignment.MiddleLeft;
            this.textCell4.CellSource.DisplayMember = true;
            this.textCell4.DesignName = "textCell4";
            this.textCell4.Location = new System.Drawing.Point(0, 0);
            this.textCell4.SelectedBackColor = System.Drawing.Color.Transparent;
            this.textCell4.SelectedForeColor = System.Drawing.Color.Transparent;
            this.textCell4.Size = new System.Drawing.Size(-1, 22);
            this.textCell4.TextFont = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            // 
            // lstRadioData
            // 
            this.lstRadioData.BackColor = System.Drawing.Color.Transparent;
            this.lstRadioData.DataRows.Clear();
            this.lstRadioData.GradientBackColor = new Renvaren.Controls.AdvancedList.GradientColor(System.Drawing.Color.Maroon, System.Drawing.Color.Maroon, System.Drawing.Color.Maroon, System.Drawing.Color.Maroon, Renvaren.Controls.AdvancedList.FillDirection.Horizontal);
            this.lstRadioData.Location = new System.Drawing.Point(0, 79);
            this.lstRadioData.Name = "lstRadioData";
            this.lstRadioData.ScrollbarOverlap = false;
            this.lstRadioData.SelectionMode = Renvaren.Controls.AdvancedList.SelectionMode.NoSelect;
            this.lstRadioData.ShowHeader = true;
            this.lstRadioData.ShowScrollbar = false;
            this.lstRadioData.Size = new System.Drawing.Size(236, 98);
            this.lstRadioData.TabIndex = 2;
            this.lstRadioData.Templates.Add(this.rowData);
            this.lstRadioData.Templates.Add(this.rowHeader);
            this.lstRadioData.TouchScrolling = true;
            // 
            // rowData
            // 
            this.rowData.CellTemplates.Add(this.radioDataNameCell);
            this.rowData.CellTemplates.Add(this.radioDataStatusCell);
            this.rowData.Height = 20;
            this.rowData.Name = "rowData";
            // 
            // radioDataNameCell
            // 
            this.radioDataNameCell.Alignment = Renvaren.Controls.AdvancedList.Alignment.MiddleLeft;
            this.radioDataNameCell.DesignName = "textCell2";
            this.radioDataNameCell.ForeColor = System.Drawing.Color.Green;
            this.radioDataNameCell.Location = new System.Drawing.Point(0, 0);
            this.radioDataNameCell.Size = new System.Drawing.Size(170, 20);
            this.radioDataNameCell.TextFont = new System.Drawing.Font("Tahoma", 8.5F, System.Drawing.FontStyle.Bold);
            // 
            // radioDataStatusCell
            // 
            this.radioDataStatusCell.Alignment = Renvaren.Controls.AdvancedList.Alignment.MiddleRight;
            this.radioDataStatusCell.DesignName = "textCell3";
            this.radioDataStatusCell.ForeColor = System.Drawing.Color.FromArgb(255, 128, 0);
            this.radioDataStatusCell.Location = new System.Drawing.Point(173, 0);
            this.radioDataStatusCell.Size = new System.Drawing.Size(61, 20);
            // 
            // rowHeader
            // 
            this.rowHeader.BackColor = System.Drawing.Color.FromArgb(173, 173, 173);
            this.rowHeader.CellTemplates.Add(this.hdr1);
            this.rowHeader.CellTemplates.Add(this.hdr2);
            this.rowHeader.ForeColor = System.Drawing.Color.White;
            this.rowHeader.Height = 20;
            this.rowHeader.Name = "rowHeader";
            // 
            // hdr1
            // 
            this.hdr1.Alignment = Renvaren.Controls.AdvancedList.Alignment.MiddleLeft;
            this.hdr1.DesignName = "hdr1";
            this.hdr1.Location = new System.Drawing.Point(2, 0);
            this.hdr1.Size = new System.Drawing.Size(115, 20);
            this.hdr1.TextFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            // 
            // hdr2
            // 
            this.hdr2.Alignment = Renvaren.Controls.AdvancedList.Alignment.MiddleRight;
            this.hdr2.DesignName = "hdr2";
            this.hdr2.Location = new System.Drawing.Point(142, 0);
            this.hdr2.Size = new System.Drawing.Size(91, 20);
            this.hdr2.TextFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.label1.Location = new System.Drawing.Point(16, 3);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(212, 20);
            this.label1.Text = "Select required profile:";
            // 
            // tmrData
            // 
            this.tmrData.Interval = 2000;
            this.tmrData.Tick += new System.EventHandler(this.tmrData_Tick);
            // 
            // ConnectivityForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.panelConnectivity);
            this.Name = "ConnectivityForm";
            this.Load += new System.EventHandler(this.ConnectivityForm_Load);
            this.Controls.SetChildIndex(this.panelConnectivity, 0);
            this.panelConnectivity.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
