/*
 * Shows a disclaimer picture and text, which the process fills in through ShowImage and
 * DisclaimerText, with Accept and Back soft keys. Accept, from the soft key or Enter, moves the
 * task on and reports it to ProcessObserver. Back, from the soft key or the back key, returns to
 * the previous step.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Evvinia.CEApp.ProcessControl;

namespace Evvinia.CEApp.Forms
{
    /// <summary>
    /// Shows a disclaimer (image and text) that the user accepts before going on.
    /// </summary>
    public class DisclaimerTaskForm : TaskProcessForm, IDisclaimerForm
    {
        public DisclaimerTaskForm()
        {
            InitializeComponent();
            components = new System.ComponentModel.Container();

            // Enter accepts the disclaimer, the same as the Accept soft key.
            this.BackKey += new EventHandler(menuBack_Click);
            this.EnterKey += new EventHandler(menuAccept_Click);
        }

        #region IDisclaimerForm

        public void ShowImage(Bitmap bm)
        {
            picDisclaimer.Image = bm;
            // A null bitmap hides the picture box, which leaves the text as the only content.
            picDisclaimer.Visible = bm != null;
        }

        public void DisclaimerText(string Element)
        {
            lblDisclaimer.Text = Element;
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
                return new LayoutBaseForm.SoftKey("Accept", new EventHandler(menuAccept_Click), true);
            }
        }

        private void DisclaimerTaskForm_Load(object sender, EventArgs e)
        {
            TaskProcessForm.LayoutManager.GetScreenHeader(this).Text = this.Translator.Translate("Header", "Disclaimer");
            ProcessObserver.Loading(this);
        }

        private void menuAccept_Click(object sender, EventArgs e)
        {
            // Next runs before ProcessObserver.Update, so the update is reported after the step
            // has moved on.
            this.Next();
            ProcessObserver.Update(this);
        }

        private void menuBack_Click(object sender, EventArgs e)
        {
            this.Back();
        }

        private System.ComponentModel.IContainer components;
        private Panel panelLayout;
        private PictureBox picDisclaimer;
        private Label lblDisclaimer;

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
        /// The picture fills the top 48 pixels of the panel and the text starts below it at y=56,
        /// so a hidden picture leaves a blank band above the text.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelLayout = new Panel();
            this.picDisclaimer = new PictureBox();
            this.lblDisclaimer = new Label();
            this.panelLayout.SuspendLayout();
            this.SuspendLayout();

            this.panelLayout.BackColor = Color.White;
            this.panelLayout.Controls.Add(this.picDisclaimer);
            this.panelLayout.Controls.Add(this.lblDisclaimer);
            this.panelLayout.Location = new Point(0, 96);
            this.panelLayout.Name = "panelLayout";
            this.panelLayout.Size = new Size(239, 169);

            this.picDisclaimer.Location = new Point(6, 4);
            this.picDisclaimer.Name = "picDisclaimer";
            this.picDisclaimer.Size = new Size(226, 48);
            this.picDisclaimer.SizeMode = PictureBoxSizeMode.CenterImage;

            this.lblDisclaimer.Font = new Font("Tahoma", 10F, FontStyle.Regular);
            this.lblDisclaimer.Location = new Point(6, 56);
            this.lblDisclaimer.Name = "lblDisclaimer";
            this.lblDisclaimer.Size = new Size(226, 109);

            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackKeyIsEnabled = true;
            this.ClientSize = new Size(240, 268);
            this.Controls.Add(this.panelLayout);
            this.Name = "DisclaimerTaskForm";
            this.Load += new EventHandler(this.DisclaimerTaskForm_Load);
            this.panelLayout.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
