/*
 * Gates a task step behind a password: the text typed into txtPassword is compared with
 * TodaysPassword, which the caller sets before the user confirms. Pressing Enter in the box and
 * choosing the Authorise soft key both run Authorise. On a match it reports to ProcessObserver and
 * moves on with Next; on a mismatch it shows a translated error. The Back key and the Back item
 * under the Menu soft key both call Back, and Load sets up the header, footer, focus and error
 * text.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Evvinia.CEApp.ProcessControl;
using LayoutBaseForm = Evvinia.CEApp.ProcessControl.LayoutBaseForm;
using Evvinia.Utils;
using Evvinia.Controls;

namespace Evvinia.CEApp.Forms
{
    public partial class PasswordProtect : TaskProcessForm
    {
        private string _todaysPassword;
        private string _invalidPassword;

        /// <summary>
        /// Expected password, which the form never sets itself; whatever the caller assigns is
        /// compared exactly against the typed text.
        /// </summary>
        public string TodaysPassword
        {
            get { return _todaysPassword; }
            set { _todaysPassword = value; }
        }

        private string InvalidPassword
        {
            get { return _invalidPassword; }
            set { _invalidPassword = value; }
        }

        public PasswordProtect() : base()
        {
            InitializeComponent();
            BackKey += menuBack_Click;
        }

        public override Control InitialContent
        {
            get { return panelPasswordProt; }
        }

        public override LayoutBaseForm.SoftKey LeftSoftKeyAction
        {
            get
            {
                // The Menu soft key opens the list built by LeftSoftKeyMenu, whose only entry is
                // Back.
                return new LayoutBaseForm.SoftKey( "Menu", LeftSoftKeyMenu, true );
            }
        }

        public IEnumerable<LayoutBaseForm.SoftKey> LeftSoftKeyMenu
        {
            get
            {
                yield return new LayoutBaseForm.SoftKey( "Back", menuBack_Click, true );
            }
        }

        public override LayoutBaseForm.SoftKey RightSoftKeyAction
        {
            get
            {
                return new LayoutBaseForm.SoftKey( "Authorise", menuAuthoriseClick, true );
            }
        }

        public override bool UsesInfoBar
        {
            get { return true; }
        }


        private void PasswordProtect_Load(object sender, EventArgs e)
        {
            LayoutBaseForm.LayoutManager.GetScreenHeader( this ).Text = "Authorisation Required";

            // Configure the footer
            var footer = LayoutBaseForm.LayoutManager.GetScreenFooter( this );
            footer.HelpMargin = 10;
            footer.HelpText = "/bENT/b authorise";
            footer.ShowHelp = true;

            ProcessObserver.Loading( this );

            txtPassword.Focus();
            // The error text is looked up once here and kept for Authorise to show on each
            // mismatch.
            InvalidPassword = Translator.Translate( "PasswordError", "The password is incorrect, please ensure the password has been entered correctly" );
            lblHint.Visible = false;
            formInfoBar.PadLock = true;
        }

        #region Events

        private void menuBack_Click(object sender, EventArgs e)
        {
            Back(); 
        }

        private void menuAuthoriseClick(object sender, EventArgs e)
        {
            Authorise();
        }

        private void OnEnter(object source, MNTextBoxEvent e)
        {
            Authorise();
        }

        private bool IsPasswordValid()
        {
            // Plain string equality, which is ordinal and case-sensitive, so "abc" does not match
            // "ABC".
            return (txtPassword.Text == TodaysPassword);
        }

        private void Authorise()
        {
            if (IsPasswordValid())
            {
                // On a match the form is reported to ProcessObserver before Next leaves it.
                ProcessObserver.Update(this);
                Next();
            }
            else
            {
                // Empty input is ignored, so Enter on a blank box shows no error and stays on the
                // form.
                if (txtPassword.Text.Length > 0)
                {
                    MessagePanel.ShowOK(MessageBoxIcon.Error, InvalidPassword);
                }
            }
        }

        #endregion
    }
}
