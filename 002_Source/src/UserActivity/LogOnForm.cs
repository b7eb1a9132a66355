/*
 * Log on screen of a task process: the user keys a user id and, when the logon strategy enables
 * it, a password. Load translates the labels, tells ProcessObserver the screen is loading, and
 * shows or hides the password from the strategy. The operating site is set through
 * SetOperatingSiteID. Log on, from Enter or the right soft key, works in order: it checks the
 * trimmed user id, asks the strategy whether the site has user data, asks whether the credentials
 * it reads from this form are valid, and only then moves on and updates ProcessObserver.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Evvinia.CEApp.ProcessControl;
using Evvinia.CEApp.Processes.UserActivities;
using static Evvinia.CEApp.Processes.UserActivity;
using Evvinia.Controls;

namespace Evvinia.CEApp.Forms.UserActivities
{
    /// <summary>
    /// Log on screen: the user keys a user id and, where the logon strategy asks for one, a password.
    /// </summary>
    public class LogOnForm : TaskProcessForm, ILogonSource, ILogonUI
    {
        /// <summary>
        /// Null until SetOperatingSiteID is called; it is the site passed to the strategy's site
        /// check on log on.
        /// </summary>
        private string operatingSiteID;

        public LogOnForm()
        {
            InitializeComponent();
            components = new System.ComponentModel.Container();

            // The hardware Back and Enter keys reach the same handlers as the soft keys, so both
            // paths behave alike.
            this.BackKey += new EventHandler(menuBack_Click);
            this.EnterKey += new EventHandler(EnterPressed);
        }

        /// <summary>
        /// Example: with focus in the user id and the password shown and empty, Enter moves focus
        /// to the password. With a password already keyed, or the password hidden, Enter logs on at
        /// once.
        /// </summary>
        private void EnterPressed(object sender, EventArgs e)
        {
            // From the user id, enter moves on to the password when one is asked for
            if (txtUserID.Focused && txtPassword.Visible && txtPassword.Text.Length == 0)
            {
                txtPassword.Focus();
                return;
            }
            menuLogOn_Click(sender, e);
        }

        #region ILogonSource

        public string UserID
        {
            // Trimmed, so an id of spaces only reads as empty and is refused on log on; the
            // password is returned exactly as keyed.
            get { return txtUserID.Text.Trim(); }
        }

        public string Password
        {
            get { return txtPassword.Text; }
        }

        public string OperatingSiteID
        {
            get { return operatingSiteID; }
        }

        #endregion

        #region ILogonUI

        public void SetOperatingSiteID(string OperatingSiteID)
        {
            operatingSiteID = OperatingSiteID;
            lblOperatingSite.Text = OperatingSiteID;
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
                return new LayoutBaseForm.SoftKey("Back", new EventHandler(menuBack_Click), true);
            }
        }

        public override LayoutBaseForm.SoftKey RightSoftKeyAction
        {
            get
            {
                return new LayoutBaseForm.SoftKey("Log On", new EventHandler(menuLogOn_Click), true);
            }
        }

        private void LogOnForm_Load(object sender, EventArgs e)
        {
            TaskProcessForm.LayoutManager.GetScreenHeader(this).Text = this.Translator.Translate("Header", "Log On");
            lblUserID.Text = this.Translator.Translate("UserID", "User ID:");
            lblPassword.Text = this.Translator.Translate("Password", "Password:");

            ProcessObserver.Loading(this);

            // With no strategy the password counts as disabled. It is hidden and also disabled, so
            // it can't take focus, and masking with '*' applies only when it is shown.
            bool passwordEnabled = LogonStrategy != null && LogonStrategy.PasswordEnabled;
            lblPassword.Visible = passwordEnabled;
            txtPassword.Visible = passwordEnabled;
            txtPassword.Enabled = passwordEnabled;
            if (passwordEnabled && LogonStrategy.PasswordMasked)
            {
                txtPassword.PasswordChar = '*';
            }

            txtUserID.Focus();
        }

        private void menuLogOn_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(UserID))
            {
                MessagePanel.ShowOK(MessageBoxIcon.Exclamation, this.Translator.Translate("UserIDRequired", "Please enter your user id."));
                txtUserID.Focus();
                return;
            }

            // The site check comes before the credential check, so a site with no user data gets
            // its own message without the credentials being tried.
            if (!LogonStrategy.ValidateUserDataForOperatingSite(OperatingSiteID))
            {
                MessagePanel.ShowOK(MessageBoxIcon.Exclamation, this.Translator.Translate("NoUsersForSite", "No users are available for this operating site."));
                return;
            }

            // The strategy reads UserID, Password and OperatingSiteID back from this form. A null
            // result means the logon failed, and the password is cleared so it must be keyed
            // again.
            if (LogonStrategy.ValidateUserCredentials(this) == null)
            {
                MessagePanel.ShowOK(MessageBoxIcon.Exclamation, this.Translator.Translate("InvalidLogon", "The user id or password is not correct."));
                txtPassword.Text = string.Empty;
                txtUserID.Focus();
                return;
            }

            this.Next();
            ProcessObserver.Update(this);
        }

        private void menuBack_Click(object sender, EventArgs e)
        {
            this.Back();
        }

        private System.ComponentModel.IContainer components;
        private Panel panelLayout;
        private Label lblOperatingSite;
        private Label lblUserID;
        private TextBox txtUserID;
        private Label lblPassword;
        private TextBox txtPassword;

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
            this.lblOperatingSite = new Label();
            this.lblUserID = new Label();
            this.txtUserID = new TextBox();
            this.lblPassword = new Label();
            this.txtPassword = new TextBox();
            this.panelLayout.SuspendLayout();
            this.SuspendLayout();

            this.panelLayout.BackColor = Color.White;
            this.panelLayout.Controls.Add(this.lblOperatingSite);
            this.panelLayout.Controls.Add(this.lblUserID);
            this.panelLayout.Controls.Add(this.txtUserID);
            this.panelLayout.Controls.Add(this.lblPassword);
            this.panelLayout.Controls.Add(this.txtPassword);
            this.panelLayout.Location = new Point(0, 96);
            this.panelLayout.Name = "panelLayout";
            this.panelLayout.Size = new Size(239, 169);

            this.lblOperatingSite.Font = new Font("Tahoma", 10F, FontStyle.Bold);
            this.lblOperatingSite.Location = new Point(6, 6);
            this.lblOperatingSite.Name = "lblOperatingSite";
            this.lblOperatingSite.Size = new Size(226, 20);
            this.lblOperatingSite.TextAlign = ContentAlignment.MiddleCenter;

            this.lblUserID.Font = new Font("Tahoma", 10F, FontStyle.Bold);
            this.lblUserID.Location = new Point(6, 36);
            this.lblUserID.Name = "lblUserID";
            this.lblUserID.Size = new Size(226, 20);

            this.txtUserID.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            this.txtUserID.Location = new Point(6, 58);
            this.txtUserID.Name = "txtUserID";
            this.txtUserID.Size = new Size(226, 26);
            this.txtUserID.TabIndex = 0;

            this.lblPassword.Font = new Font("Tahoma", 10F, FontStyle.Bold);
            this.lblPassword.Location = new Point(6, 92);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new Size(226, 20);

            this.txtPassword.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            this.txtPassword.Location = new Point(6, 114);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.Size = new Size(226, 26);
            this.txtPassword.TabIndex = 1;

            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackKeyIsEnabled = true;
            this.ClientSize = new Size(240, 268);
            this.Controls.Add(this.panelLayout);
            this.Name = "LogOnForm";
            this.Load += new EventHandler(this.LogOnForm_Load);
            this.panelLayout.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
