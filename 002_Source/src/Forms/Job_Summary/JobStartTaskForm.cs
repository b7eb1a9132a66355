/*
 * Asks the user to confirm starting a job and shows the current time, refreshed by a 10-second
 * timer. Yes and Enter continue the workflow with a UserInteraction result, while No and Back
 * return to the previous step. When the process observer is read-only, the footer is marked
 * read-only and Yes is disabled for both the soft key and Enter.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Evvinia.CEApp.ProcessControl;
using Evvinia.Utils;

namespace Evvinia.CEApp.Forms.Job_Summary
{
    public class JobStartTaskForm : TaskProcessForm
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel pnlJobStart;
        private System.Windows.Forms.Label lblTime;
        private System.Windows.Forms.Label lblConfirm;

        /// <summary>
        /// Controls both the Yes soft key's enabled state and whether Enter confirms. It is only
        /// cleared in Load for read-only processes.
        /// </summary>
        private bool menuYesEnabled = true;

        public JobStartTaskForm()
        {
            // Required for Windows Form Designer support
            InitializeComponent();
        }

        public override  bool UsesInfoBar
        {
            get 
            {
                return true;
            }
        }

        private void JobStartTaskForm_Load(object sender, EventArgs e)
        {
            ProcessObserver.Loading(this);
      
            // Display a screen title
            LayoutManager.GetScreenHeader(this).Text = "Starting JOB";
            // Display item text in infobar
            LayoutManager.GetInfoBar(this).Title =
                Translator.TranslateWithParent("InfoBar", "FunctionText", "Job Start");

            LayoutBase.IScreenFooter screenFooter =
                LayoutManager.GetScreenFooter(this);
            // The timer is 10 seconds, so the HH:mm display lags a minute change by at most that
            // long.
            screenFooter.ShowHelp = false;

            // Start a timer
            CreateTimer(TimeSpan.FromSeconds(10));

            this.BackKey += menuNoClick;

            this.EnterKey += EnterPressed;
 
            // Read-only runs can still go back, but cannot confirm the start.
            if (ProcessObserver.IsReadOnly)
            {
                screenFooter.ReadOnly = true;
                menuYesEnabled = false;
            }

            // Called once at load, so the label shows the real time at once instead of the "00:00"
            // placeholder until the first tick.
            ShowTime();
        }

        protected override  void TimerHandler(object sender, EventArgs e)
        {
            ShowTime();
        }

        private void ShowTime()
        {
            // HH gives a 24-hour clock, for example 14:05 rather than 02:05.
            lblTime.Text = Clock.Now.ToString("HH:mm");
        }

        public override Control InitialContent
        {
            get
            {
                return this.pnlJobStart;
            }
        }

        public override  LayoutBaseForm.SoftKey LeftSoftKeyAction
        {
            get
            {
                return new LayoutBaseForm.SoftKey("No",
                    new EventHandler(menuNoClick), true);
            }
        }

        public override  LayoutBaseForm.SoftKey RightSoftKeyAction
        {
            get
            {
                // A new soft key is built on each read, so it reflects menuYesEnabled as set
                // during Load.
                return new LayoutBaseForm.SoftKey("Yes",
                    false, menuYesEnabled,
                    new EventHandler(menuYesClick), true);
            }
        }

        private void menuNoClick(object sender, EventArgs e)
        {
            Back();
        }

        private void menuYesClick(object sender, EventArgs e)
        {
            // We are now starting a job
            Next(ProcessResults.UserInteraction);
        }

        /// <summary>
        /// Enter behaves like Yes only while Yes is enabled.
        /// </summary>
        private void EnterPressed(object sender, EventArgs e)
        {
            if (menuYesEnabled)
            {
                this.menuYesClick(sender, e);
            }
        }

        #region Form Methods

        protected override void Dispose( bool disposing )
        {
            if(disposing && components != null)
                components.Dispose();
         
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlJobStart = new System.Windows.Forms.Panel();
            this.lblConfirm = new System.Windows.Forms.Label();
            this.lblTime = new System.Windows.Forms.Label();
            this.pnlJobStart.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlJobStart
            // 
            this.pnlJobStart.Controls.Add(this.lblConfirm);
            this.pnlJobStart.Controls.Add(this.lblTime);
            this.pnlJobStart.Location = new System.Drawing.Point(18, 70);
            this.pnlJobStart.Name = "pnlJobStart";
            this.pnlJobStart.Size = new System.Drawing.Size(207, 142);
            // 
            // lblConfirm
            // 
            this.lblConfirm.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
            this.lblConfirm.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lblConfirm.Location = new System.Drawing.Point(0, 95);
            this.lblConfirm.Name = "lblConfirm";
            this.lblConfirm.Size = new System.Drawing.Size(207, 47);
            this.lblConfirm.Text = "";
            this.lblConfirm.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblTime
            // 
            this.lblTime.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
            this.lblTime.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Bold);
            this.lblTime.Location = new System.Drawing.Point(0, 37);
            this.lblTime.Name = "lblTime";
            this.lblTime.Size = new System.Drawing.Size(207, 28);
            this.lblTime.Text = "00:00";
            this.lblTime.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // JobStartTaskForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.pnlJobStart);
            this.Name = "JobStartTaskForm";
            this.Text = "";
            this.Load += new System.EventHandler(this.JobStartTaskForm_Load);
            this.Controls.SetChildIndex(this.pnlJobStart, 0);
            this.pnlJobStart.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        #endregion

    }
}
