/*
 * Shows the current user's name and a translated question asking whether they are logging off,
 * under a header built from the user context. Confirm, from the soft key or Enter, moves the task
 * process on and reports the update to ProcessObserver. Back, from the soft key or the back key,
 * returns to the previous step.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Evvinia.CEApp.ProcessControl;
using Evvinia.CEApp.Processes.UserActivities;
using static Evvinia.CEApp.Processes.UserActivity;

namespace Evvinia.CEApp.Forms.UserActivities
{
    /// <summary>
    /// Asks the logged on user to confirm the log off.
    /// </summary>
    public class ConfirmLogOffForm : TaskProcessForm, ILogoffSource
    {
        public ConfirmLogOffForm()
        {
            InitializeComponent();
            components = new System.ComponentModel.Container();

            // The hardware keys call the same handlers as the soft keys, so both ways of
            // confirming or going back run the same code.
            this.BackKey += new EventHandler(menuBack_Click);
            this.EnterKey += new EventHandler(menuConfirm_Click);
        }

        public override Control InitialContent
        {
            get { return panelLayout; }
        }

        public override LayoutBaseForm.SoftKey LeftSoftKeyAction
        {
            get
            {
                return new LayoutBaseForm.SoftKey("Back", new EventHandler(menuBack_Click), true);
            }
        }

        public override LayoutBaseForm.SoftKey RightSoftKeyAction
        {
            get
            {
                return new LayoutBaseForm.SoftKey("Confirm", new EventHandler(menuConfirm_Click), true);
            }
        }

        private void ConfirmLogOffForm_Load(object sender, EventArgs e)
        {
            ProcessObserver.Loading(this);

            // CurrentUserContext is used without a null check here, so it must already be set when
            // the form loads, or this line throws.
            LayoutBaseForm.LayoutManager.GetScreenHeader(this).Text =
                string.Format(UserStrategy.HeaderTextFormat,
                    UserStrategy.CurrentUserContext.ContextDescription);

            // With no user logged on, the name label is blanked, which replaces the designer's
            // placeholder text.
            if (UserStrategy.CurrentUserContext.CurrentUser != null)
                this.lblUserName.Text = UserStrategy.CurrentUserContext.CurrentUser.UserName;
            else
                this.lblUserName.Text = "";

            this.lblConfirmMessage.Text = this.Translator.Translate("ConfirmLogOff", "Are you logging off now?");
        }

        private void menuConfirm_Click(object sender, EventArgs e)
        {
            // Next runs before the update is reported, so the observer sees the state after the
            // step has moved on.
            this.Next();
            ProcessObserver.Update(this);
        }

        private void menuBack_Click(object sender, EventArgs e)
        {
            this.Back();
        }

        private System.ComponentModel.IContainer components;
        private Panel panelLayout;
        private Label lblUserName;
        private Label lblConfirmMessage;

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
            this.Name = "ConfirmLogOffForm";
            this.Load += new EventHandler(this.ConfirmLogOffForm_Load);
            this.panelLayout.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
