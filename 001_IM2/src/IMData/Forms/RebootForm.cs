/*
 * Asks the user to confirm a device reboot and moves the task flow on when they do; the form
 * itself performs no reboot. Enter and the Confirm soft key both lead to ConfirmPressed, which
 * calls Next and then ProcessObserver.Update. The Back key and the Back item under the Menu soft
 * key both call Back. Load sets the translated header and footer help text and reports Loading to
 * ProcessObserver.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using Evvinia.CEApp.ProcessControl;
using Evvinia.Controls;
using Evvinia.Utils;
using static Evvinia.CEApp.ProcessControl.LayoutBase;
using LayoutBaseForm = Evvinia.CEApp.ProcessControl.LayoutBaseForm;

namespace Evvinia.CEApp.Forms
{
    public partial class RebootForm : TaskProcessForm
    {
        public RebootForm() : base()
        {
            InitializeComponent();
            // Gives components a container after the designer setup, so the Dispose override in
            // the designer part has an object to dispose.
            components = new System.ComponentModel.Container();
            BackKey += menuBack_Click;
        }

        public override Control InitialContent
        {
            get { return panelLayout; }            
        }

        public override bool UsesInfoBar
        {
            get { return true; }
        }

        public override LayoutBaseForm.SoftKey LeftSoftKeyAction
        {

            get
            {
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
                return new LayoutBaseForm.SoftKey( "Confirm", menuConfirm_Click, true );
            }
        }



        private void ChangeRebootForm_Load(object sender, EventArgs e)
        {
            LayoutBaseForm.LayoutManager.GetScreenHeader( this ).Text = Translator.Translate( "ScreenHeader", "CONFIRM REBOOT" );

            // Configure the footer
            var footer = LayoutBaseForm.LayoutManager.GetScreenFooter( this );
            footer.HelpText = Translator.Translate( "Footer_HelpText", "ENT confirm" );
            footer.ShowHelp = true;

            ProcessObserver.Loading( this );

            // Hooks Enter to the same handler as the Confirm soft key, so both paths run
            // ConfirmPressed.
            EnterKey += menuConfirm_Click;
        }


        private void ConfirmPressed()
        {
            // Next runs first and ProcessObserver is told afterwards, the reverse of the order
            // PasswordProtect.Authorise uses.
            Next();
            ProcessObserver.Update( this );
        }


        private void menuConfirm_Click( object sender, EventArgs e )
        {
            ConfirmPressed();
        }

        private void menuBack_Click(object sender, EventArgs e)
        {
            Back();
        }
    }
}
