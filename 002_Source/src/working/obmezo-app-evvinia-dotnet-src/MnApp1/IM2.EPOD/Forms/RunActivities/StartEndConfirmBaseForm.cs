/*
 * Base of yes/no confirmation screens in a task process. Load tells ProcessObserver the screen is
 * loading and then calls the subclass's SetMessageText, which fills the protected labels. Yes,
 * from the soft key or Enter, first asks HandleYes. It then records the current UTC time as
 * EventTime, moves the process on and updates ProcessObserver. No, from the soft key or Back,
 * steps back and records no time.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Evvinia.CEApp.ProcessControl;
using Evvinia.Controls;

namespace Evvinia.CEApp.Forms
{
    /// <summary>
    /// Base of the screens on which the user confirms the start or the end of an activity (day, journey ...).
    /// The time of the confirmation is the event time.
    /// </summary>
    public abstract class StartEndConfirmBaseForm : TaskProcessForm, IEventTimeSource
    {
        /// <summary>
        /// Holds the default DateTime until a yes is accepted; exposed through IEventTimeSource.
        /// </summary>
        private DateTime eventTime;

        protected StartEndConfirmBaseForm()
        {
            InitializeComponent();
            components = new System.ComponentModel.Container();

            this.BackKey += new EventHandler(menuNo_Click);
            this.EnterKey += new EventHandler(menuYes_Click);
        }

        /// <summary>
        /// Sets the header, the user name and the question of the screen.
        /// </summary>
        public abstract void SetMessageText();

        /// <summary>
        /// Called when the user answers yes; returns false to stay on the screen.
        /// </summary>
        public virtual bool HandleYes()
        {
            return true;
        }

        /// <summary>
        /// Asks the user a further yes/no question, the text translated by name.
        /// </summary>
        protected bool Confirm(string name, string defaultText)
        {
            // A null defaultText is replaced by the name itself.
            string message = this.Translator.Translate(name, defaultText ?? name);
            // Only an explicit Yes returns true; any other result, including the No passed in,
            // returns false.
            return MessagePanel.ShowYesNo(MessageBoxIcon.Question, message, DialogResult.No) == DialogResult.Yes;
        }

        #region IEventTimeSource

        public DateTime EventTime
        {
            get { return eventTime; }
        }

        #endregion

        public override Control InitialContent
        {
            get { return panelLayout; }
        }

        public override LayoutBaseForm.SoftKey LeftSoftKeyAction
        {
            get
            {
                return new LayoutBaseForm.SoftKey("No", new EventHandler(menuNo_Click), true);
            }
        }

        public override LayoutBaseForm.SoftKey RightSoftKeyAction
        {
            get
            {
                return new LayoutBaseForm.SoftKey("Yes", new EventHandler(menuYes_Click), true);
            }
        }

        private void StartEndConfirmBaseForm_Load(object sender, EventArgs e)
        {
            ProcessObserver.Loading(this);
            SetMessageText();
        }

        private void menuYes_Click(object sender, EventArgs e)
        {
            if (!HandleYes())
                return;

            // Taken only after HandleYes agrees and before Next. A refused yes leaves the earlier
            // value, and the time is in place when the process moves on.
            eventTime = Clock.UtcNow;
            this.Next();
            ProcessObserver.Update(this);
        }

        private void menuNo_Click(object sender, EventArgs e)
        {
            this.Back();
        }

        private System.ComponentModel.IContainer components;
        private Panel panelLayout;
        /// <summary>
        /// Protected so subclasses can fill them in SetMessageText; the user name starts as "...".
        /// </summary>
        protected Label lblUserName;
        protected Label lblConfirmMessage;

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
            this.panelLayout = new Panel();
            this.lblUserName = new Label();
            this.lblConfirmMessage = new Label();
            this.panelLayout.SuspendLayout();
            this.SuspendLayout();

            this.panelLayout.BackColor = Color.White;
            this.panelLayout.Controls.Add(this.lblUserName);
            this.panelLayout.Controls.Add(this.lblConfirmMessage);
            this.panelLayout.Location = new Point(0, 96);
            this.panelLayout.Name = "panelLayout";
            this.panelLayout.Size = new Size(239, 169);

            this.lblUserName.Font = new Font("Tahoma", 12F, FontStyle.Bold);
            this.lblUserName.Location = new Point(3, 8);
            this.lblUserName.Name = "lblUserName";
            this.lblUserName.Size = new Size(232, 27);
            this.lblUserName.Text = "...";
            this.lblUserName.TextAlign = ContentAlignment.MiddleCenter;

            this.lblConfirmMessage.Font = new Font("Tahoma", 11F, FontStyle.Bold);
            this.lblConfirmMessage.Location = new Point(6, 50);
            this.lblConfirmMessage.Name = "lblConfirmMessage";
            this.lblConfirmMessage.Size = new Size(226, 60);
            this.lblConfirmMessage.TextAlign = ContentAlignment.MiddleCenter;

            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackKeyIsEnabled = true;
            this.ClientSize = new Size(240, 268);
            this.Controls.Add(this.panelLayout);
            this.Name = "StartEndConfirmBaseForm";
            this.Load += new EventHandler(this.StartEndConfirmBaseForm_Load);
            this.panelLayout.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
