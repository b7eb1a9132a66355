using System;
using System.Collections.Generic;
using Renvaren.Controls.AdvancedList;
using System.Windows.Forms;
using System.Drawing;
using Renvaren.Controls.CommonControls;

namespace Evvinia.CEApp.Forms
{
	public class AboutForm : ProcessControl.LayoutBaseForm
	{
        private System.ComponentModel.IContainer components = null;
        private Panel panelAbout;
        private PictureBox picboxCustLogo;
        public AdvancedList advlistAbout;
        private RowTemplate rowTemplate1;
        private TextCell textCell1;

        public AboutForm()
        {
            this.BorderWidth = 2;
            
            InitializeComponent();

            this.BackKey += menuBackSelected;
        }

        public override Control InitialContent
        {
            get { return this.panelAbout; }
        }

        public override SoftKey LeftSoftKeyAction
        {
            get { return new SoftKey("Menu", this.LeftSoftKeyMenu, true); }
        }
        
        public IEnumerable<SoftKey> LeftSoftKeyMenu
        {
            get { yield return new SoftKey("Back", menuBackSelected, true); }
        }

        public override SoftKey RightSoftKeyAction
        {
            get { return new SoftKey("Done", menuDone_Click,true); }
        }

        public void ShowImage(Bitmap bm)
        {
            this.picboxCustLogo.Image = bm;
        }

        public override bool UsesInfoBar
        {
            get { return true; }
        }

        public override bool UsesFooterPanel
        {
            get { return false; }
        }

        private void AboutForm_Load(object sender, EventArgs e)
        {
            Evvinia.Controls.IScreenHeader header = LayoutManager.GetScreenHeader(this);
            header.Text = this.Translator.TextWithDefault("ScreenHeader", "APPLICATION VERSION");
            ProcessObserver.Loading(this);

            this.picboxCustLogo.Location = new Point(this.Width/2 - this.picboxCustLogo.Width/2, this.picboxCustLogo.Location.Y);
        }

        private void menuBackSelected(object sender, EventArgs e)
        {
            Back();
        }

        private void menuDone_Click(object sender, EventArgs e)
        {
            Back();
        }

		#region Dispose

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}


		#endregion
		#region Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AboutForm));
            this.panelAbout = new System.Windows.Forms.Panel();
            this.advlistAbout = new Renvaren.Controls.AdvancedList.AdvancedList();
            this.picboxCustLogo = new System.Windows.Forms.PictureBox();
            this.textCell1 = new Renvaren.Controls.AdvancedList.TextCell();
            this.rowTemplate1 = new Renvaren.Controls.AdvancedList.RowTemplate();
            this.panelAbout.SuspendLayout();
            this.SuspendLayout();
            this.panelAbout.BackColor = System.Drawing.Color.Transparent;
            this.panelAbout.Controls.Add(this.advlistAbout);
            this.panelAbout.Controls.Add(this.picboxCustLogo);
            this.panelAbout.Location = new System.Drawing.Point(3, 47);
            this.panelAbout.Name = "panelAbout";
            this.panelAbout.Size = new System.Drawing.Size(234, 197);
            this.advlistAbout.BackColor = System.Drawing.Color.White;
            this.advlistAbout.DataRows.Clear();
            this.advlistAbout.DataRows.Add(new Renvaren.Controls.AdvancedList.Row(0, 0, -1, -1, ((System.Collections.ICollection)(new string[] {
                        resources.GetString("advlistAbout.DataRows")}))));
            this.advlistAbout.Location = new System.Drawing.Point(54, 1);
            this.advlistAbout.Name = "advlistAbout";
            this.advlistAbout.SelectedTemplateIndex = 1;
            this.advlistAbout.ShowScrollbar = false;
            this.advlistAbout.Size = new System.Drawing.Size(168, 100);
            this.advlistAbout.TabIndex = 13;
            this.advlistAbout.Templates.Add(this.rowTemplate1);
            this.advlistAbout.TouchScrolling = true;
            this.picboxCustLogo.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.picboxCustLogo.BackColor = System.Drawing.Color.Transparent;
            this.picboxCustLogo.Location = new System.Drawing.Point(23, 122);
            this.picboxCustLogo.Name = "picboxCustLogo";
            this.picboxCustLogo.Size = new System.Drawing.Size(198, 59);
            this.picboxCustLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.textCell1.AutoHeight = true;
            this.textCell1.CellSource.ColumnIndex = 0;
            this.textCell1.DesignName = "textCell1";
            this.textCell1.Location = new System.Drawing.Point(0, 0);
            this.textCell1.Size = new System.Drawing.Size(-1, 16);
            this.rowTemplate1.CellTemplates.Add(this.textCell1);
            this.rowTemplate1.Height = -1;
            this.rowTemplate1.Name = "rowTemplate1";
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.ControlBox = false;
            this.Controls.Add(this.panelAbout);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutForm";
            this.Load += new System.EventHandler(this.AboutForm_Load);
            this.panelAbout.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion
	}
}
