namespace Evvinia.CEApp.Forms
{
    partial class SystemSettingsForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;


        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SystemSettingsForm));
            this.panelLayout = new System.Windows.Forms.Panel();
            this.pnlChangeSetting = new System.Windows.Forms.Panel();
            this.pnlInnerSetting = new System.Windows.Forms.Panel();
            this.cmbList = new Renvaren.Controls.AdvancedComboBox.AdvancedComboBox();
            this.normalTemplete = new Renvaren.Controls.AdvancedComboBox.ItemTemplate();
            this.textCell9 = new Renvaren.Controls.AdvancedComboBox.TextCell();
            this.selectedTemplate = new Renvaren.Controls.AdvancedComboBox.ItemTemplate();
            this.textCell10 = new Renvaren.Controls.AdvancedComboBox.TextCell();
            this.txtSetting = new System.Windows.Forms.TextBox();
            this.lblSettingName = new System.Windows.Forms.Label();
            this.lstSettings = new Renvaren.Controls.AdvancedList.AdvancedList();
            this.rowData = new Renvaren.Controls.AdvancedList.RowTemplate();
            this.textCell2 = new Renvaren.Controls.AdvancedList.TextCell();
            this.textCell3 = new Renvaren.Controls.AdvancedList.TextCell();
            this.rowAlt = new Renvaren.Controls.AdvancedList.RowTemplate();
            this.TextCell1 = new Renvaren.Controls.AdvancedList.TextCell();
            this.TextCell4 = new Renvaren.Controls.AdvancedList.TextCell();
            this.rowDisabled = new Renvaren.Controls.AdvancedList.RowTemplate();
            this.TextCell5 = new Renvaren.Controls.AdvancedList.TextCell();
            this.TextCell6 = new Renvaren.Controls.AdvancedList.TextCell();
            this.rowActive = new Renvaren.Controls.AdvancedList.RowTemplate();
            this.TextCell7 = new Renvaren.Controls.AdvancedList.TextCell();
            this.TextCell8 = new Renvaren.Controls.AdvancedList.TextCell();
            this.imgButtonLeft = new Renvaren.Controls.OutlookControls.ImageButton();
            this.imgButtonRight = new Renvaren.Controls.OutlookControls.ImageButton();
            this.panelLayout.SuspendLayout();
            this.pnlChangeSetting.SuspendLayout();
            this.pnlInnerSetting.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imgButtonLeft)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgButtonRight)).BeginInit();
            this.SuspendLayout();
            // 
            // panelLayout
            // 
            this.panelLayout.BackColor = System.Drawing.Color.White;
            this.panelLayout.Controls.Add(this.pnlChangeSetting);
            this.panelLayout.Controls.Add(this.lstSettings);
            this.panelLayout.Location = new System.Drawing.Point(0, 29);
            this.panelLayout.Name = "panelLayout";
            this.panelLayout.Size = new System.Drawing.Size(239, 236);
            // 
            // pnlChangeSetting
            // 
            this.pnlChangeSetting.BackColor = System.Drawing.Color.Red;
            this.pnlChangeSetting.Controls.Add(this.pnlInnerSetting);
            this.pnlChangeSetting.Location = new System.Drawing.Point(0, 147);
            this.pnlChangeSetting.Name = "pnlChangeSetting";
            this.pnlChangeSetting.Size = new System.Drawing.Size(236, 71);
            this.pnlChangeSetting.Visible = false;
            // 
            // pnlInnerSetting
            // 
            this.pnlInnerSetting.Controls.Add(this.cmbList);
            this.pnlInnerSetting.Controls.Add(this.txtSetting);
            this.pnlInnerSetting.Controls.Add(this.lblSettingName);
            this.pnlInnerSetting.Location = new System.Drawing.Point(2, 2);
            this.pnlInnerSetting.Name = "pnlInnerSetting";
            this.pnlInnerSetting.Size = new System.Drawing.Size(232, 67);
            // 
            // cmbList
            // 
            this.cmbList.ArrowBoxWidth = 32;
            this.cmbList.ListGridLines = true;
            this.cmbList.Location = new System.Drawing.Point(12, 32);
            this.cmbList.MaxListHeight = 113;
            this.cmbList.Name = "cmbList";
            this.cmbList.SelectedTemplateIndex = 1;
            this.cmbList.ShowScrollbar = false;
            this.cmbList.Size = new System.Drawing.Size(215, 22);
            this.cmbList.TabIndex = 14;
            this.cmbList.Templates.Add(this.normalTemplete);
            this.cmbList.Templates.Add(this.selectedTemplate);
            this.cmbList.TouchScrolling = true;
            this.cmbList.Visible = false;
            // 
            // normalTemplete
            // 
            this.normalTemplete.CellTemplates.Add(this.textCell9);
            this.normalTemplete.Height = 22;
            this.normalTemplete.Name = "normalTemplete";
            // 
            // textCell9
            // 
            this.textCell9.Alignment = Renvaren.Controls.AdvancedComboBox.Alignment.MiddleLeft;
            this.textCell9.CellSource.DisplayMember = true;
            this.textCell9.DesignName = "textCell9";
            this.textCell9.Location = new System.Drawing.Point(0, 0);
            this.textCell9.Size = new System.Drawing.Size(-1, 22);
            this.textCell9.TextFont = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            // 
            // selectedTemplate
            // 
            this.selectedTemplate.BackColor = System.Drawing.Color.Transparent;
            this.selectedTemplate.CellTemplates.Add(this.textCell10);
            this.selectedTemplate.GradientBackColor = new Renvaren.Controls.AdvancedComboBox.GradientColor(System.Drawing.SystemColors.Highlight, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.White, Renvaren.Controls.AdvancedComboBox.FillDirection.Vertical);
            this.selectedTemplate.Height = 22;
            this.selectedTemplate.Name = "selectedTemplate";
            this.selectedTemplate.UseGradient = true;
            // 
            // textCell10
            // 
            this.textCell10.Alignment = Renvaren.Controls.AdvancedComboBox.Alignment.MiddleLeft;
            this.textCell10.CellSource.DisplayMember = true;
            this.textCell10.DesignName = "textCell10";
            this.textCell10.Location = new System.Drawing.Point(0, 0);
            this.textCell10.SelectedBackColor = System.Drawing.Color.Transparent;
            this.textCell10.SelectedForeColor = System.Drawing.Color.Transparent;
            this.textCell10.Size = new System.Drawing.Size(-1, 22);
            this.textCell10.TextFont = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            // 
            // txtSetting
            // 
            this.txtSetting.Location = new System.Drawing.Point(9, 31);
            this.txtSetting.Name = "txtSetting";
            this.txtSetting.Size = new System.Drawing.Size(219, 21);
            this.txtSetting.TabIndex = 4;
            // 
            // lblSettingName
            // 
            this.lblSettingName.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.lblSettingName.Location = new System.Drawing.Point(9, 9);
            this.lblSettingName.Name = "lblSettingName";
            this.lblSettingName.Size = new System.Drawing.Size(219, 20);
            this.lblSettingName.Text = "SettingName";
            // 
            // lstSettings
            // 
            this.lstSettings.AlternateTemplateIndex = 1;
            this.lstSettings.DataRows.Clear();
            this.lstSettings.FocusOnClick = true;
            this.lstSettings.GradientBackColor = new Renvaren.Controls.AdvancedList.GradientColor(System.Drawing.Color.White, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.SystemColors.Highlight, Renvaren.Controls.AdvancedList.FillDirection.Vertical);
            this.lstSettings.GridColor = System.Drawing.Color.Transparent;
            this.lstSettings.KeyNavigation = true;
            this.lstSettings.Location = new System.Drawing.Point(1, 0);
            this.lstSettings.Name = "lstSettings";
            this.lstSettings.ScrollbarOverlap = false;
            this.lstSettings.SelectedTemplateIndex = 3;
            this.lstSettings.ShowScrollbar = false;
            this.lstSettings.Size = new System.Drawing.Size(234, 217);
            this.lstSettings.TabIndex = 2;
            this.lstSettings.Templates.Add(this.rowData);
            this.lstSettings.Templates.Add(this.rowAlt);
            this.lstSettings.Templates.Add(this.rowDisabled);
            this.lstSettings.Templates.Add(this.rowActive);
            this.lstSettings.TouchScrolling = true;
            this.lstSettings.LostFocus += new System.EventHandler(this.lstSettings_LostFocus);
            this.lstSettings.CellClick += new Renvaren.Controls.AdvancedList.CellEventHandler(this.lstSettings_CellClick);
            // 
            // rowData
            // 
            this.rowData.CellTemplates.Add(this.textCell2);
            this.rowData.CellTemplates.Add(this.textCell3);
            this.rowData.Height = 45;
            this.rowData.Name = "rowData";
            // 
            // textCell2
            // 
            this.textCell2.Alignment = Renvaren.Controls.AdvancedList.Alignment.MiddleLeft;
            this.textCell2.DesignName = "textCell2";
            this.textCell2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.textCell2.Location = new System.Drawing.Point(0, 0);
            this.textCell2.Size = new System.Drawing.Size(-1, 22);
            this.textCell2.TextFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            // 
            // textCell3
            // 
            this.textCell3.Alignment = Renvaren.Controls.AdvancedList.Alignment.BottomLeft;
            this.textCell3.DesignName = "textCell3";
            this.textCell3.ForeColor = System.Drawing.Color.Silver;
            this.textCell3.Location = new System.Drawing.Point(0, 23);
            this.textCell3.Size = new System.Drawing.Size(-1, 22);
            this.textCell3.TextFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            // 
            // rowAlt
            // 
            this.rowAlt.CellTemplates.Add(this.TextCell1);
            this.rowAlt.CellTemplates.Add(this.TextCell4);
            this.rowAlt.GradientBackColor = new Renvaren.Controls.AdvancedList.GradientColor(System.Drawing.SystemColors.Highlight, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.White, Renvaren.Controls.AdvancedList.FillDirection.Vertical);
            this.rowAlt.Height = 45;
            this.rowAlt.Name = "rowAlt";
            // 
            // TextCell1
            // 
            this.TextCell1.Alignment = Renvaren.Controls.AdvancedList.Alignment.MiddleLeft;
            this.TextCell1.DesignName = "TextCell1";
            this.TextCell1.Location = new System.Drawing.Point(0, 0);
            this.TextCell1.Size = new System.Drawing.Size(-1, 22);
            this.TextCell1.TextFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            // 
            // TextCell4
            // 
            this.TextCell4.Alignment = Renvaren.Controls.AdvancedList.Alignment.BottomLeft;
            this.TextCell4.DesignName = "TextCell4";
            this.TextCell4.ForeColor = System.Drawing.Color.Silver;
            this.TextCell4.Location = new System.Drawing.Point(0, 22);
            this.TextCell4.Size = new System.Drawing.Size(-1, 22);
            this.TextCell4.TextFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            // 
            // rowDisabled
            // 
            this.rowDisabled.CellTemplates.Add(this.TextCell5);
            this.rowDisabled.CellTemplates.Add(this.TextCell6);
            this.rowDisabled.Height = 45;
            this.rowDisabled.Name = "rowDisabled";
            // 
            // TextCell5
            // 
            this.TextCell5.Alignment = Renvaren.Controls.AdvancedList.Alignment.MiddleLeft;
            this.TextCell5.DesignName = "TextCell5";
            this.TextCell5.ForeColor = System.Drawing.Color.Silver;
            this.TextCell5.Location = new System.Drawing.Point(0, 0);
            this.TextCell5.Size = new System.Drawing.Size(-1, 22);
            this.TextCell5.TextFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            // 
            // TextCell6
            // 
            this.TextCell6.Alignment = Renvaren.Controls.AdvancedList.Alignment.BottomLeft;
            this.TextCell6.DesignName = "TextCell6";
            this.TextCell6.ForeColor = System.Drawing.Color.Silver;
            this.TextCell6.Location = new System.Drawing.Point(0, 22);
            this.TextCell6.Size = new System.Drawing.Size(-1, 22);
            this.TextCell6.TextFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            // 
            // rowActive
            // 
            this.rowActive.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
            this.rowActive.CellTemplates.Add(this.TextCell7);
            this.rowActive.CellTemplates.Add(this.TextCell8);
            this.rowActive.Height = 45;
            this.rowActive.Name = "rowActive";
            // 
            // TextCell7
            // 
            this.TextCell7.Alignment = Renvaren.Controls.AdvancedList.Alignment.MiddleLeft;
            this.TextCell7.DesignName = "TextCell7";
            this.TextCell7.ForeColor = System.Drawing.Color.Black;
            this.TextCell7.Location = new System.Drawing.Point(0, 0);
            this.TextCell7.Size = new System.Drawing.Size(-1, 22);
            this.TextCell7.TextFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            // 
            // TextCell8
            // 
            this.TextCell8.Alignment = Renvaren.Controls.AdvancedList.Alignment.BottomLeft;
            this.TextCell8.DesignName = "TextCell8";
            this.TextCell8.ForeColor = System.Drawing.Color.Black;
            this.TextCell8.Location = new System.Drawing.Point(0, 22);
            this.TextCell8.Size = new System.Drawing.Size(-1, 22);
            this.TextCell8.TextFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            // 
            // imgButtonLeft
            // 
            this.imgButtonLeft.FocusedBorderColor = System.Drawing.Color.Transparent;
            this.imgButtonLeft.ImageDefault = ((System.Drawing.Image)(resources.GetObject("imgButtonLeft.ImageDefault")));
            this.imgButtonLeft.Location = new System.Drawing.Point(4, 2);
            this.imgButtonLeft.Name = "imgButtonLeft";
            this.imgButtonLeft.PressedBackColor = System.Drawing.Color.Transparent;
            this.imgButtonLeft.PressedBorderColor = System.Drawing.SystemColors.ActiveCaption;
            this.imgButtonLeft.Size = new System.Drawing.Size(25, 25);
            this.imgButtonLeft.StretchImage = true;
            this.imgButtonLeft.TabIndex = 12;
            this.imgButtonLeft.Click += new System.EventHandler(this.imgButtonLeft_Click);
            // 
            // imgButtonRight
            // 
            this.imgButtonRight.FocusedBorderColor = System.Drawing.Color.Transparent;
            this.imgButtonRight.ImageDefault = ((System.Drawing.Image)(resources.GetObject("imgButtonRight.ImageDefault")));
            this.imgButtonRight.Location = new System.Drawing.Point(211, 2);
            this.imgButtonRight.Name = "imgButtonRight";
            this.imgButtonRight.PressedBackColor = System.Drawing.Color.Transparent;
            this.imgButtonRight.PressedBorderColor = System.Drawing.SystemColors.ActiveCaption;
            this.imgButtonRight.Size = new System.Drawing.Size(25, 25);
            this.imgButtonRight.StretchImage = true;
            this.imgButtonRight.TabIndex = 11;
            this.imgButtonRight.Click += new System.EventHandler(this.imgButtonRight_Click);
            // 
            // SystemSettingsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.panelLayout);
            this.Name = "SystemSettingsForm";
            this.Load += new System.EventHandler(this.SystemSettingsForm_Load);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.SystemSettingsForm_Closing);
            this.Controls.SetChildIndex(this.panelLayout, 0);
            this.panelLayout.ResumeLayout(false);
            this.pnlChangeSetting.ResumeLayout(false);
            this.pnlInnerSetting.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.imgButtonLeft)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgButtonRight)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.Panel panelLayout;
        private Renvaren.Controls.AdvancedList.AdvancedList lstSettings;
        private System.Windows.Forms.Panel pnlChangeSetting;
        private System.Windows.Forms.Panel pnlInnerSetting;
        private System.Windows.Forms.TextBox txtSetting;
        private System.Windows.Forms.Label lblSettingName;
        private Renvaren.Controls.AdvancedList.RowTemplate rowData;
        private Renvaren.Controls.AdvancedList.TextCell textCell2;
        private Renvaren.Controls.AdvancedList.TextCell textCell3;
        private Renvaren.Controls.AdvancedList.RowTemplate rowAlt;
        private Renvaren.Controls.AdvancedList.TextCell TextCell1;
        private Renvaren.Controls.AdvancedList.TextCell TextCell4;
        private Renvaren.Controls.AdvancedList.RowTemplate rowDisabled;
        private Renvaren.Controls.AdvancedList.TextCell TextCell5;
        private Renvaren.Controls.AdvancedList.TextCell TextCell6;
        private Renvaren.Controls.AdvancedList.RowTemplate rowActive;
        private Renvaren.Controls.AdvancedList.TextCell TextCell7;
        private Renvaren.Controls.AdvancedList.TextCell TextCell8;
        private Renvaren.Controls.AdvancedComboBox.AdvancedComboBox cmbList;
        private Renvaren.Controls.AdvancedComboBox.ItemTemplate normalTemplete;
        private Renvaren.Controls.AdvancedComboBox.TextCell textCell9;
        private Renvaren.Controls.AdvancedComboBox.ItemTemplate selectedTemplate;
        private Renvaren.Controls.AdvancedComboBox.TextCell textCell10;
        private Renvaren.Controls.OutlookControls.ImageButton imgButtonLeft;
        private Renvaren.Controls.OutlookControls.ImageButton imgButtonRight;
    }
}
