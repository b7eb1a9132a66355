/*
 * Shows a confirmation message in a task process screen, with Cancel on the left soft key and
 * Confirm on the right. Callers set ConfirmText and ConfirmType before the form loads. The load
 * handler applies them, plays an attention sound and tells ProcessObserver the form is loading.
 * Confirm moves the process forward with Next and then reports through ProcessObserver.Update,
 * while Cancel and the back key both call Back.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Evvinia.CEApp.ProcessControl;

namespace Evvinia.CEApp.Forms
{
    public class SimpleConfirmForm : TaskProcessForm
    {
        public enum ConfirmMessageTypeEnum
        {
            DoNothing,
            MenuBind,
            Confirmation,
            Warning,
            Error
        }

        public ConfirmMessageTypeEnum ConfirmMessageType { get; set; }

        public enum ConfirmTypeEnum
        {
            ConfirmOnly,
            ConfirmCancel,
            YesNo
        }

        public ConfirmTypeEnum ConfirmType { get; set; }

        public string ConfirmText { get; set; }

        public SimpleConfirmForm()
        {
            InitializeComponent();
            // Created after InitializeComponent so that Dispose has a container to release.
            components = new System.ComponentModel.Container();
            this.ExpandedHeader = true;

            // The back key shares the Cancel handler, so both step the process back in the same
            // way.
            this.BackKey += new EventHandler(menuCancel_Click);
            // Used when the caller leaves ConfirmType unset.
            this.ConfirmType = ConfirmTypeEnum.ConfirmCancel;
        }

        public override Control InitialContent
        {
            get { return panelLayout; }

        }

        public override bool UsesInfoBar
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Read by LeftSoftKeyAction each time it builds the key, so the load handler can blank and
        /// disable Cancel for ConfirmOnly.
        /// </summary>
        private string menuCancelText = "Cancel";
        private bool menuCancelEnabled = true;

        public override LayoutBaseForm.SoftKey LeftSoftKeyAction
        {
            get
            {
                return new LayoutBaseForm.SoftKey(menuCancelText, false, menuCancelEnabled, new EventHandler(menuCancel_Click), true);
            }
        }

        public override LayoutBaseForm.SoftKey RightSoftKeyAction
        {
            get
            {
                return new LayoutBaseForm.SoftKey("Confirm", new EventHandler(menuConfirm_Click), true);
            }
        }

        private void ChangeRebootForm_Load(object sender, EventArgs e)
        {
            TaskProcessForm.LayoutManager.GetScreenHeader(this).Text = "Confirm";
            ProcessObserver.Loading(this);

            // Only ConfirmOnly has a case; ConfirmCancel and YesNo leave the soft keys as built,
            // both showing Cancel and Confirm.
            switch (ConfirmType)
            {
                case ConfirmTypeEnum.ConfirmOnly:
                    this.BackKeyIsEnabled = false;
                    this.menuCancelEnabled = false;
                    this.menuCancelText = "";
                    // Called after the fields change so that the layout picks up the emptied,
                    // disabled Cancel key.
                    TaskProcessForm.LayoutManager.PositionSoftKeys(this);
                    break;
            }

            lblConfirm.Text = ConfirmText;

            AppSounds.UserAttention.Emit();
        }

        private void menuConfirm_Click(object sender, EventArgs e)
        {
            this.ConfirmPressed();
        }

        private void ConfirmPressed()
        {
            this.Next();
            ProcessObserver.Update(this);
        }

        private void menuCancel_Click(object sender, EventArgs e)
        {
            this.Back();
        }

        private System.ComponentModel.IContainer components;
        private Panel panelLayout;
        private Label lblConfirm;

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
            this.panelLayout = new Panel();
            this.lblConfirm = new Label();
            this.panelLayout.SuspendLayout();
            this.SuspendLayout();

            this.panelLayout.BackColor = Color.White;
            this.panelLayout.Controls.Add(this.lblConfirm);
            panelLayout.Location = new Point(0, 96);
            panelLayout.Name = "panelLayout";
            this.panelLayout.Size = new Size(239, 169);

            this.lblConfirm.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblConfirm.BackColor = Color.Transparent;
            this.lblConfirm.Font = new Font("Tahoma", 11, FontStyle.Bold);
            this.lblConfirm.ForeColor = Color.Red;
            this.lblConfirm.Location = new Point(6, 26);
            this.lblConfirm.Name = "lblConfirm";
            this.lblConfirm.Size = new Size(226, 139);
            this.lblConfirm.Text = "WarningText";
            this.lblConfirm.TextAlign = ContentAlignment.TopCenter;

            this.AutoScaleDimensions = new SizeF(96f, 96f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new Size(240, 268);
            this.Controls.Add(this.panelLayout);
            this.Name = "SimpleConfirmForm";
            this.Load += new EventHandler(ChangeRebootForm_Load);

            this.Controls.SetChildIndex(this.panelLayout, 0);

            this.panelLayout.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
