namespace Evvinia.CEApp.Forms
{
    public partial class JobModification
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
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
            this.jobModifyList = new Evvinia.Controls.MNAdvancedList();
            this.SuspendLayout();
            // 
            // jobModifyList
            // 
            this.jobModifyList.ActiveTemplateIndex = 2;
            this.jobModifyList.BackColor = System.Drawing.Color.White;
            this.jobModifyList.DataRows.Clear();
            this.jobModifyList.FocusOnClick = true;
            this.jobModifyList.GridLines = false;
            this.jobModifyList.HeaderRow = new Renvaren.Controls.AdvancedList.HeaderRow(0, new string[0]);
            this.jobModifyList.KeyNavigation = true;
            this.jobModifyList.Location = new System.Drawing.Point(2, 29);
            this.jobModifyList.Name = "jobModifyList";
            this.jobModifyList.SelectedTemplateIndex = 3;
            this.jobModifyList.ShowHeader = true;
            this.jobModifyList.ShowScrollbar = false;
            this.jobModifyList.Size = new System.Drawing.Size(236, 215);
            this.jobModifyList.TabIndex = 1;
            this.jobModifyList.TemplateIndex = 1;
            this.jobModifyList.ToolTipType = Renvaren.Controls.AdvancedList.ToolTipType.Fixed;
            this.jobModifyList.TouchScrolling = true;
            this.jobModifyList.KeyUp += new System.Windows.Forms.KeyEventHandler(this.jobModifyList_KeyUp);
            this.jobModifyList.ActiveRowChanged += new System.EventHandler(this.jobModifyList_ActiveRowChanged);
            // 
            // JobModification
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.jobModifyList);
            this.Load += new System.EventHandler(this.JobModification_Load);
            this.Name = "JobModification";
            this.Controls.SetChildIndex(this.jobModifyList, 0);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
