namespace Evvinia.CEApp.ProcessControl
{
	partial class TaskProcessForm
	{
		private System.ComponentModel.IContainer components;

        protected virtual int TemplateOffset
        {
			get
			{
				return 22;
			}
        }

		int advancedListContainerHeight = 58;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Name = "TaskProcessForm";
			this.Load += new System.EventHandler(this.TaskProcessForm_Load);
			this.Closed += new System.EventHandler(this.OnClosed);
			this.Activated += new System.EventHandler(this.OnActivated);
			this.ResumeLayout(false);
		}
	}
}
