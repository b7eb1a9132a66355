namespace Evvinia.CEApp.Forms
{
    partial class TaskListForm
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TaskListForm));
            this.imgButtonLeft = new Renvaren.Controls.OutlookControls.ImageButton();
            this.imgButtonRight = new Renvaren.Controls.OutlookControls.ImageButton();
            this.lstTaskItems = new Evvinia.Controls.MNAdvancedList();
            this.HeaderTemplate = new Renvaren.Controls.AdvancedList.RowTemplate();
            this.textCell1 = new Renvaren.Controls.AdvancedList.TextCell();
            this.textCell2 = new Renvaren.Controls.AdvancedList.TextCell();
            ((System.ComponentModel.ISupportInitialize)(this.imgButtonLeft)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgButtonRight)).BeginInit();
            this.SuspendLayout();
            // imgButtonLeft
            this.imgButtonLeft.FocusedBorderColor = System.Drawing.Color.Transparent;
            this.imgButtonLeft.ImageDefault = ((System.Drawing.Image)(resources.GetObject("imgButtonLeft.ImageDefault")));
            this.imgButtonLeft.Location = new System.Drawing.Point(4, 2);
            this.imgButtonLeft.Name = "imgButtonLeft";
            this.imgButtonLeft.PressedBackColor = System.Drawing.Color.Transparent;
            this.imgButtonLeft.PressedBorderColor = System.Drawing.SystemColors.ActiveCaption;
            this.imgButtonLeft.Size = new System.Drawing.Size(25, 25);
            this.imgButtonLeft.StretchImage = true;
            this.imgButtonLeft.TabIndex = 14;
            this.imgButtonLeft.Click += new System.EventHandler(this.imgButtonLeft_Click);
            // imgButtonRight
            this.imgButtonRight.FocusedBorderColor = System.Drawing.Color.Transparent;
            this.imgButtonRight.ImageDefault = ((System.Drawing.Image)(resources.GetObject("imgButtonRight.ImageDefault")));
            this.imgButtonRight.Location = new System.Drawing.Point(211, 2);
            this.imgButtonRight.Name = "imgButtonRight";
            this.imgButtonRight.PressedBackColor = System.Drawing.Color.Transparent;
            this.imgButtonRight.PressedBorderColor = System.Drawing.SystemColors.ActiveCaption;
            this.imgButtonRight.Size = new System.Drawing.Size(25, 25);
            this.imgButtonRight.StretchImage = true;
            this.imgButtonRight.TabIndex = 13;
            this.imgButtonRight.Click += new System.EventHandler(this.imgButtonRight_Click);
            // lstTaskItems
            this.lstTaskItems.DataRows.Clear();
            this.lstTaskItems.FocusOnClick = true;
            this.lstTaskItems.GridColor = System.Drawing.Color.Transparent;
            this.lstTaskItems.HeaderRow = new Renvaren.Controls.AdvancedList.HeaderRow(0, new string[] {
            resources.GetString("lstTaskItems.HeaderRow")});
            this.lstTaskItems.KeyNavigation = true;
            this.lstTaskItems.Location = new System.Drawing.Point(2, 29);
            this.lstTaskItems.Name = "lstTaskItems";
            this.lstTaskItems.ScrollbarOverlap = false;
            this.lstTaskItems.SelectedTemplateIndex = 3;
            this.lstTaskItems.ShowHeader = true;
            this.lstTaskItems.ShowScrollbar = false;
            this.lstTaskItems.Size = new System.Drawing.Size(236, 218);
            this.lstTaskItems.TabIndex = 3;
            this.lstTaskItems.Templates.Add(this.HeaderTemplate);
            this.lstTaskItems.TouchScrolling = true;
            this.lstTaskItems.ValidateData += new Renvaren.Controls.AdvancedList.ValidateDataEventHandler(this.OnValidateData);
            this.lstTaskItems.ToolTipType = Renvaren.Controls.AdvancedList.ToolTipType.WholeTextIfEllipse;
            // HeaderTemplate
            this.HeaderTemplate.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(173)))), ((int)(((byte)(173)))), ((int)(((byte)(173)))));
            this.HeaderTemplate.CellTemplates.Add(this.textCell1);
            this.HeaderTemplate.CellTemplates.Add(this.textCell2);
            this.HeaderTemplate.Height = 18;
            this.HeaderTemplate.Name = "HeaderTemplate";
            // textCell1
            this.textCell1.Alignment = Renvaren.Controls.AdvancedList.Alignment.MiddleCenter;
            this.textCell1.CellSource.ConstantData = "";
            this.textCell1.DesignName = "textCell1";
            this.textCell1.ForeColor = System.Drawing.Color.White;
            this.textCell1.Location = new System.Drawing.Point(0, 0);
            this.textCell1.Name = "TASK";
            this.textCell1.Size = new System.Drawing.Size(65, 18);
            this.textCell1.TextFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            // textCell2
            this.textCell2.Alignment = Renvaren.Controls.AdvancedList.Alignment.MiddleLeft;
            this.textCell2.CellSource.ConstantData = "";
            this.textCell2.DesignName = "textCell2";
            this.textCell2.ForeColor = System.Drawing.Color.White;
            this.textCell2.Location = new System.Drawing.Point(174, 0);
            this.textCell2.Name = "STATUS";
            this.textCell2.Size = new System.Drawing.Size(65, 18);
            this.textCell2.TextFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            // TaskListForm
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.lstTaskItems);
            this.Name = "TaskListForm";
            this.Load += new System.EventHandler(this.TaskListForm_Load);
            this.Controls.SetChildIndex(this.lstTaskItems, 0);
            ((System.ComponentModel.ISupportInitialize)(this.imgButtonLeft)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgButtonRight)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Renvaren.Controls.OutlookControls.ImageButton imgButtonLeft;
        private Renvaren.Controls.OutlookControls.ImageButton imgButtonRight;
        private Evvinia.Controls.MNAdvancedList lstTaskItems;
        private Renvaren.Controls.AdvancedList.RowTemplate HeaderTemplate;
        private Renvaren.Controls.AdvancedList.TextCell textCell1;
        private Renvaren.Controls.AdvancedList.TextCell textCell2;


    }
}
