using Renvaren.Controls.AdvancedList;

namespace Evvinia.CEApp.Forms
{
    partial class GenericPrintForm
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
            this.panelGenericPrint = new System.Windows.Forms.Panel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.progressBar = new Renvaren.Controls.ProgressBar.ProgressBar();
            this.adlOutputList = new Renvaren.Controls.AdvancedList.AdvancedList();
            this.panelGenericPrint.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelGenericPrint
            // 
            this.panelGenericPrint.BackColor = System.Drawing.Color.White;
            this.panelGenericPrint.Controls.Add(this.pictureBox1);
            this.panelGenericPrint.Controls.Add(this.progressBar);
            this.panelGenericPrint.Controls.Add(this.adlOutputList);
            this.panelGenericPrint.Location = new System.Drawing.Point(3, 100);
            this.panelGenericPrint.Name = "panelGenericPrint";
            this.panelGenericPrint.Size = new System.Drawing.Size(234, 166);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(8)))), ((int)(((byte)(74)))), ((int)(((byte)(8))))); ;
            this.pictureBox1.Location = new System.Drawing.Point(0, 72);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(240, 3);
            // 
            // progressBar
            // 
            this.progressBar.BackColor = System.Drawing.Color.White;
            this.progressBar.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(206)))), ((int)(((byte)(239)))), ((int)(((byte)(206)))));
            this.progressBar.BarColor = System.Drawing.Color.FromArgb(((int)(((byte)(49)))), ((int)(((byte)(214)))), ((int)(((byte)(57)))));
            this.progressBar.BarStyle = Renvaren.Controls.ProgressBar.ProgressBarBarStyle.Marquee;
            this.progressBar.Location = new System.Drawing.Point(16, 28);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(208, 25);
            this.progressBar.TabIndex = 1;
            this.progressBar.Text = "0 %";
            // 
            // adlOutputList
            // 
            this.adlOutputList.BackColor = System.Drawing.SystemColors.Window;
            this.adlOutputList.DataRows.Clear();
            this.adlOutputList.Location = new System.Drawing.Point(0, 83);
            this.adlOutputList.Name = "adlOutputList";
            this.adlOutputList.Size = new System.Drawing.Size(240, 80);
            this.adlOutputList.TabIndex = 0;
            // 
            // GenericPrintForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.panelGenericPrint);
            this.Name = "GenericPrintForm";
            this.Load += new System.EventHandler(this.GenericPrintForm_Load);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.GenericPrintForm_Closing);
            this.Controls.SetChildIndex(this.panelGenericPrint, 0);
            this.panelGenericPrint.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private System.Windows.Forms.Panel panelGenericPrint;
        private Renvaren.Controls.AdvancedList.AdvancedList adlOutputList;
        private Renvaren.Controls.ProgressBar.ProgressBar progressBar;
        private System.Windows.Forms.PictureBox pictureBox1;
    }
}
