/*
 * Shows a confirmation step in which the driver ticks a checkbox to confirm the current trailer
 * has been dropped off. Space and any focus landing on the checkbox both toggle it, and the
 * checkbox's focus handler is wired in DropTrailer_Load. The Confirm soft key moves on only when
 * the box is ticked. On success it sets the flag exposed by ConfirmTrailerDrop, updates the
 * process observer and calls Next. Back and Confirm both detach the focus handler before leaving
 * the form.
 */
#region Using

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using static Evvinia.CEApp.ProcessControl.LayoutBase;

using static Evvinia.CEApp.Processes.VehicleActivity;

using Evvinia.Controls;
using Evvinia.CEApp.ProcessControl;

#endregion 

namespace Evvinia.CEApp.Forms.VehicleActivities
{
	public class DropTrailer : TaskProcessForm
	{
		#region Data

		/// <summary>
		/// Stays false until CheckHasConfirmed finds the box ticked; nothing in this form resets it
		/// afterwards.
		/// </summary>
		bool confirmtrailerdrop = false;

		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.Panel panelLayout;
		private System.Windows.Forms.CheckBox chkDropTrailer;
		private System.Windows.Forms.Label lblDropTrailerMessage;
		private System.Windows.Forms.Label lblDropTrailer;

		#endregion

		#region Properties

		public bool ConfirmTrailerDrop
		{
			get { return confirmtrailerdrop; }
		}

		#endregion

		#region Constructors

		public DropTrailer()
		{
			InitializeComponent();

			this.BackKey += new EventHandler(menuBack_Click);

			EvviNiaKeyHandler extraKeyHandler = new EvviNiaKeyHandler();
			// Space toggles the checkbox wherever focus is, so the driver does not need to reach
			// the checkbox first.
			extraKeyHandler.Add(Keys.Space, new EvviNiaKeyEvent(ConfirmTrailerKeyPressed));
			this.ExtraKeyHandler = extraKeyHandler;
			
		}

		#endregion

		#region LayoutBase.LayoutBaseForm Members

		public override Control InitialContent
		{
			get { return panelLayout; }
		}

		public override LayoutBaseForm.SoftKey LeftSoftKeyAction
		{
            get { return new LayoutBaseForm.SoftKey("Menu", LeftSoftKeyMenu); }
		}

		public IEnumerable<LayoutBaseForm.SoftKey> LeftSoftKeyMenu
		{
			get
			{
                yield return new LayoutBaseForm.SoftKey("Back", new EventHandler(this.menuBack_Click));
			}
		}

		public override LayoutBaseForm.SoftKey RightSoftKeyAction
		{
            get { return new LayoutBaseForm.SoftKey("Confirm", new EventHandler(this.menuConfirm_Click)); }
		}

		public override bool UsesInfoBar
		{
			get { return true; }
		}
			
		#endregion 
		
		#region Events

		private void ConfirmTrailerKeyPressed(object sender, EventArgs e)
		{
			chkDropTrailer.Checked = !chkDropTrailer.Checked;
			// Processes pending window messages so the new checked state is painted immediately.
			Application.DoEvents();
		}
		
		private void menuConfirm_Click(object sender, EventArgs e)
		{
			CheckHasConfirmed();
		}
		
		private void menuBack_Click(object sender, EventArgs e)
		{
			// Detaches the handler added in DropTrailer_Load so a focus change while leaving
			// cannot toggle the checkbox.
			this.chkDropTrailer.GotFocus -= new EventHandler(CheckTrailerFocused);
			this.Back();
		}
		
		private void DropTrailer_Load(object sender, EventArgs e)
		{	
			LayoutManager.GetScreenHeader(this).Text = VehicleStrategy.HeaderTextFormat; 
			
			IScreenFooter footer = LayoutManager.GetScreenFooter(this);
			footer.ShowHelp = true;
			footer.UpDown = false;

			string HelpText1 = this.Translator.Translate("Continue", "/bENT/b continue");
			string HelpText2 = this.Translator.Translate("Confirm", "/bSPC/b confirm");
			// Each help element lines up with the spacer at the same index, so confirm gets 0 and
			// continue gets 30.
			footer.HelpElements = new string[] { HelpText2, HelpText1 };
			footer.HelpSpacers = new int[] { 0, 30 };

			this.lblDropTrailer.Text = this.Translator.Translate("DropTrailer", "Trailer dropped off (press space)");
			this.lblDropTrailerMessage.Text = this.Translator.Translate("DropTrailerMessage", "Please confirm the trailer has been dropped off ");

			this.chkDropTrailer.GotFocus += new EventHandler(CheckTrailerFocused);
            
			this.ProcessObserver.Loading(this);

			// The info bar shows the trailer ID from the current vehicle context, so
			// CurrentTrailer must be set before this form loads.
			LayoutManager.PositionInfoBar(this, Translator.Translate("DropOffTrailer", "Drop Off Trailer"), Translator.TranslateFormat("CurrentTrailer", "Current trailer {0}", VehicleStrategy.CurrentVehicleContext.CurrentTrailer.TrailerID));
		}

		#endregion

		#region Toggling Checkbox

		/// <summary>
		/// Focus is moved off the checkbox before toggling, so each new arrival on it fires
		/// GotFocus again. For example, tabbing onto an unticked box sends focus to the message
		/// label and ticks the box; tabbing back onto it unticks it.
		/// </summary>
		private void CheckTrailerFocused(object sender, EventArgs e)
		{
			this.lblDropTrailerMessage.Focus();
			ConfirmTrailerKeyPressed(sender, e);
		}

		#endregion

		#region Forward

		void CheckHasConfirmed()
		{
			// If the box is unticked, the form stays open with a message and confirmtrailerdrop
			// remains false.
			if (chkDropTrailer.Checked)
			{
				this.chkDropTrailer.GotFocus -= new EventHandler(CheckTrailerFocused);
				confirmtrailerdrop = true;
				// The flag is set before Update so the observer already reads ConfirmTrailerDrop
				// as true.
				ProcessObserver.Update(this);
				Next();
			}
			else
				MessagePanel.ShowOK(this.Translator.Text("TrailerNotConfirmed"));
		}
		
		#endregion

		private void InitializeComponent()
		{
            this.panelLayout = new System.Windows.Forms.Panel();
            this.chkDropTrailer = new System.Windows.Forms.CheckBox();
            this.lblDropTrailerMessage = new System.Windows.Forms.Label();
            this.lblDropTrailer = new System.Windows.Forms.Label();
            this.panelLayout.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelLayout
            // 
            this.panelLayout.BackColor = System.Drawing.Color.White;
            this.panelLayout.Controls.Add(this.chkDropTrailer);
            this.panelLayout.Controls.Add(this.lblDropTrailerMessage);
            this.panelLayout.Controls.Add(this.lblDropTrailer);
            this.panelLayout.Location = new System.Drawing.Point(2, 53);
            this.panelLayout.Name = "panelLayout";
            this.panelLayout.Size = new System.Drawing.Size(236, 162);
            // 
            // chkDropTrailer
            // 
            this.chkDropTrailer.Location = new System.Drawing.Point(17, 20);
            this.chkDropTrailer.Name = "chkDropTrailer";
            this.chkDropTrailer.Size = new System.Drawing.Size(24, 20);
            this.chkDropTrailer.TabIndex = 2;
            // 
            // lblDropTrailerMessage
            // 
            this.lblDropTrailerMessage.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lblDropTrailerMessage.Location = new System.Drawing.Point(13, 93);
            this.lblDropTrailerMessage.Name = "lblDropTrailerMessage";
            this.lblDropTrailerMessage.Size = new System.Drawing.Size(209, 48);
            this.lblDropTrailerMessage.Text = "";
            this.lblDropTrailerMessage.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblDropTrailer
            // 
            this.lblDropTrailer.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.lblDropTrailer.Location = new System.Drawing.Point(47, 20);
            this.lblDropTrailer.Name = "lblDropTrailer";
            this.lblDropTrailer.Size = new System.Drawing.Size(138, 42);
            this.lblDropTrailer.Text = "";
            // 
            // DropTrailer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.panelLayout);
            this.Name = "DropTrailer";
            this.Load += new System.EventHandler(this.DropTrailer_Load);
            this.Controls.SetChildIndex(this.panelLayout, 0);
            this.panelLayout.ResumeLayout(false);
            this.ResumeLayout(false);

		}

		#region Cleanup

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion
	}
}
