/*
 * Shows a message label with Confirm and Cancel soft keys: Confirm calls Next and then notifies
 * ProcessObserver, while Cancel and the back key both call Back. The caller must set ConfirmType,
 * ConfirmMessageType and ConfirmText before the form loads, because the Load handler reads them
 * once to set the keys, the colour and the text. Without those settings the form is a cancellable
 * warning.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Evvinia.Resources;

using static Evvinia.CEApp.Program;
using Evvinia.CEApp.ProcessControl;

using Evvinia.CEApp.AppWide;


namespace Evvinia.CEApp.Forms
{
	public class TaskConfirmForm : TaskProcessForm
	{







		#region Form Designer
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.Panel panelLayout;
		private System.Windows.Forms.Label lblConfirm;

		#endregion


		public override Control InitialContent
		{
			get { return this.panelLayout; }
		}

		public override Evvinia.CEApp.ProcessControl.LayoutBaseForm.SoftKey LeftSoftKeyAction
		{
			// A new SoftKey is built on each read from menuCancelText and menuCancelEnabled, so
			// values changed in Load appear once PositionSoftKeys runs.
			get { return new LayoutBaseForm.SoftKey(menuCancelText, false, menuCancelEnabled, new System.EventHandler(menuCancel_Click), true); }
		}

		private bool menuCancelEnabled = true;
		private string menuCancelText = "Cancel";



		public override LayoutBaseForm.SoftKey RightSoftKeyAction
		{
			get { return new LayoutBaseForm.SoftKey("Confirm", new System.EventHandler(menuConfirm_Click), true); }
		}


		public override bool UsesInfoBar
		{
			get { return true; }
		}

		private ConfirmMessageTypeEnum confirmMessageType;

		public ConfirmMessageTypeEnum ConfirmMessageType
		{
			get
			{
				return this.confirmMessageType;
			}

			set
			{
				confirmMessageType = value;
			}
		}

		private ConfirmTypeEnum confirmType;

		public ConfirmTypeEnum ConfirmType
		{
			get
			{
				return this.confirmType;
			}

			set
			{
				this.confirmType = value;
			}
		}

		private string confirmText;

		public string ConfirmText
		{
			get
			{
				return confirmText;
			}
			set
			{
				this.confirmText = value;
			}
		}
		
		

		public TaskConfirmForm()
		{
			InitializeComponent();


			// InitializeComponent does not create this container, so it is made here for Dispose
			// to release.
			this.components = new System.ComponentModel.Container();


			// The hardware back key goes to the same handler as the Cancel soft key.
			this.BackKey += new EventHandler(this.menuCancel_Click);

			// These defaults apply unless the caller overrides them before Load.
			ConfirmType = ConfirmTypeEnum.ConfirmCancel;
			ConfirmMessageType = ConfirmMessageTypeEnum.Warning;
		}

		private void TaskConfirmForm_Load(object sender, System.EventArgs e)
		{
			LayoutManager.GetScreenHeader(this).Text = Translator.TextWithDefault("ScreenHeader", "Confirm");

			ProcessObserver.Loading(this);

			// Only ConfirmOnly changes anything here. TaskCompleteConfirmOnly has the same value,
			// so it matches this case too, and ConfirmCancel keeps the defaults.
			switch (ConfirmType)
			{
				case ConfirmTypeEnum.ConfirmOnly:
					// This turns off both ways of going back and blanks the left key.
					// PositionSoftKeys then redraws the keys so the cleared Cancel key takes
					// effect.
					this.BackKeyIsEnabled = false;
					this.menuCancelEnabled = false;
					this.menuCancelText = "";
					LayoutManager.PositionSoftKeys(this);
					break;
			}

			// Warning, and any value other than Confirmation, shows red text and plays the
			// attention sound.
			switch (ConfirmMessageType)
			{
				case ConfirmMessageTypeEnum.Confirmation:
					this.lblConfirm.ForeColor = Color.Black;
					break;
				default:
					this.lblConfirm.ForeColor = Color.Red;
					AppSounds.UserAttention.Emit();
					break;
			}

			this.lblConfirm.Text = ConfirmText;
		}





		private void menuConfirm_Click(object sender, System.EventArgs e)
		{
			this.ConfirmPressed();
		}

		private void ConfirmPressed()
		{
			// Next runs first, and ProcessObserver is updated after it.
			Next();

			ProcessObserver.Update(this);
		}

		private void menuCancel_Click(object sender, System.EventArgs e)
		{
			this.Back();
		}



		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}


		/// <summary>
		/// ConfirmOnly offers only Confirm, and ConfirmCancel offers both keys.
		/// TaskCompleteConfirmOnly is an alias with the value 0.
		/// </summary>
		public enum ConfirmTypeEnum
		{
			ConfirmOnly = 0,
			ConfirmCancel = 1,
			// the task-complete confirmation: OK only
			TaskCompleteConfirmOnly = ConfirmOnly
		}

		/// <summary>
		/// Confirmation shows black text with no sound, and Warning shows red text with a sound.
		/// </summary>
		public enum ConfirmMessageTypeEnum
		{
			Confirmation = 0,
			Warning = 1
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.panelLayout = new System.Windows.Forms.Panel();
			this.lblConfirm = new System.Windows.Forms.Label();
			this.panelLayout.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelLayout
			// 
			this.panelLayout.BackColor = System.Drawing.Color.White;
			this.panelLayout.Controls.Add(this.lblConfirm);
			this.panelLayout.Location = new System.Drawing.Point(0, 59);
			this.panelLayout.Name = "panelLayout";
			this.panelLayout.Size = new System.Drawing.Size(239, 206);
			// 
			// lblConfirm
			// 
			this.lblConfirm.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.lblConfirm.BackColor = System.Drawing.Color.Transparent;
			this.lblConfirm.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.lblConfirm.ForeColor = System.Drawing.Color.Red;
			this.lblConfirm.Location = new System.Drawing.Point(6, 7);
			this.lblConfirm.Name = "lblConfirm";
			this.lblConfirm.Size = new System.Drawing.Size(226, 176);
			this.lblConfirm.Text = "WarningText";
			this.lblConfirm.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// TaskConfirmForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96, 96);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.panelLayout);
			this.Name = "TaskConfirmForm";
			this.Load += new System.EventHandler(this.TaskConfirmForm_Load);
			this.Controls.SetChildIndex(this.panelLayout, 0);
			this.panelLayout.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
