/*
 * Presents the trailer scheduled through VehicleAPI and lets the user either accept it or choose
 * another one. On-screen buttons and the 1 and 2 keys lead to the same two handlers. Accepting
 * copies the scheduled trailer ID into a hidden identifier text box and asks VehicleStrategy to
 * validate the form. On success it updates the process observer and moves on; on failure it shows
 * a translated warning and stays. Choosing another trailer advances the workflow with Next(3)
 * instead, and both interfaces read the same text box.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Evvinia.Controls;
using Evvinia.CEApp;
using Evvinia.CEApp.ProcessControl;
using static Evvinia.CEApp.ProcessControl.LayoutBase;
using Evvinia.CEApp.Processes.VehicleActivities;
using static Evvinia.CEApp.Processes.VehicleActivity;
using Evvinia.DeviceFactory.Interfaces;
namespace Evvinia.CEApp.Forms.VehicleActivities
{
	public class ConfirmTrailer : TaskProcessForm, IIdentifierForm, INewVehicleSource
	{
		private IContainer components;
		private Panel panelLayout;
		private Button btnOtherVehicle;
		private Button btnConfirmVehicle;
		private Label lblOtherTrailer;
		private Label lblConfirmTrailer;
		private Label lblConfirmMessage;
		/// <summary>
		/// Hidden input (the designer sets Visible to false) that carries the trailer ID; both
		/// GetIdentifierControls and INewVehicleSource.VehicleID read from it.
		/// </summary>
		private BarcodeEnabledMaskedTextBox txtTrailerID;

		public ConfirmTrailer()
		{
			InitializeComponent();

			// The Back key and the Back soft-key menu item both end in menuBack_Click, which calls
			// Back().
			this.BackKey = this.BackKey + new EventHandler(this.menuBack_Click);
			
			// the choices are made with keys 1 and 2
			
			HHT.Hardware.Instance.Device.Keyboard.SetPreferredKeyboardMode(PreferredKeyboardMode.OneHanded);
			EvviNiaKeyHandler handler = new EvviNiaKeyHandler();
			// Key 1 and the confirm button share ConfirmPressed, and key 2 and the other button
			// share OtherTrailerPressed, so the key and click paths cannot diverge.
			handler.Add(Keys.D1, new EvviNiaKeyEvent(this.ConfirmKeyPressed));
			handler.Add(Keys.D2, new EvviNiaKeyEvent(this.OtherTrailerKeyPressed));
			
			
			ExtraKeyHandler = handler;
			
			 // The designer leaves these labels empty, so they get their translated text here. The
			 // scheduled trailer ID is read once, at construction.
			 lblConfirmTrailer.Text = Translator.TranslateFormat("ConfirmTrailerFormat", "Confirm trailer {0}", Evvinia.CEApp.Processes.VehicleActivity.VehicleAPI.ScheduledTrailer.TrailerID);
			 lblOtherTrailer.Text = Translator.Translate("UseOtherTrailer", "Use other trailer");
			 lblConfirmMessage.Text = Translator.Translate("ConfirmVehicleMessage", "Please confirm one of the above options or scan vehicle ID to continue");

		}

		public IEnumerable<IIdentifierControl> GetIdentifierControls()
		{
			yield return this.txtTrailerID;
		}

		public override Control InitialContent
		{
			get { return panelLayout; }
		}

		public override LayoutBaseForm.SoftKey LeftSoftKeyAction
		{
			get
			{
				return new LayoutBaseForm.SoftKey("Menu", this.LeftSoftKeyMenu, true);
			}
		}
		public IEnumerable<LayoutBaseForm.SoftKey> LeftSoftKeyMenu
		{
			get
			{
				yield return new LayoutBaseForm.SoftKey("Back", menuBack_Click, true);
			}
		}
		public override bool UsesInfoBar
		{
			get
			{
				return true;
			}
		}

		#region UIHandlers

		private void menuBack_Click(object sender, EventArgs e)
		{
			Back();
		}

		private void OnScan(object source, MNTextBoxEvent e)
		{
			if (e.Validated.Captures.ContainsKey("VehicleID"))
			{
				txtTrailerID.Text = e.Validated.Captures["VehicleID"]; //Capture value specified in configuration
			}
		}

		private void ConfirmTrailer_Load(object sender, EventArgs e)
		{
			var header = LayoutManager.GetScreenHeader(this);
			header.Text = VehicleStrategy.HeaderTextFormat;

			IScreenFooter footer = LayoutManager.GetScreenFooter(this);
			footer.ShowHelp = true;
			footer.UpDown = false;
			footer.HelpText = Translator.Translate("Continue", "Press 1 or 2 to continue");

			footer.UpdateFooterBarcode(true);
			footer.ShowIcon(true);

			//Glue the input field to the identifier list
			Evvinia.Controls.IdentifierGlue.Glue(IdentifiersSource.Instance, this);

			btnConfirmVehicle.Focus ();
			
			// The observer is told the form is loading only after the header, footer, identifier
			// glue and focus are set up.
			base.ProcessObserver.Loading(this);

			LayoutManager.PositionInfoBar(this, Translator.Translate("NewTrailer", "New Trailer"),Translator.TranslateFormat("AssignedTrailer", "Assigned trailer {0}", Evvinia.CEApp.Processes.VehicleActivity.VehicleAPI.ScheduledTrailer.TrailerID ), false);
		}
		#endregion

		/// <summary>
		/// Explicit implementation, so the value is reachable only through an INewVehicleSource
		/// reference. It returns whatever the hidden field holds, which after a confirm is the
		/// scheduled trailer ID.
		/// </summary>
		string INewVehicleSource.VehicleID
		{
			get { return this.txtTrailerID.Text; }
		}

		private void btnConfirmVehicle_Click(object sender, EventArgs e)
		{
			ConfirmPressed ();
		}
		private void btnOtherVehicle_Click(object sender, EventArgs e)
		{		
			OtherTrailerPressed ();
		}
		
		private void ConfirmKeyPressed(object sender, KeyEventArgs ke)
		{
			ConfirmPressed ();
		}
		
		private void OtherTrailerKeyPressed(object sender, KeyEventArgs ke)
		{
			OtherTrailerPressed ();
		}
		
		private void ConfirmPressed ()
		{
			// Copy the assigned trailer value into the input field
			
			txtTrailerID.Text = VehicleAPI.ScheduledTrailer.TrailerID;
			
			// Validation receives the form itself, whose identifier field now holds the scheduled
			// trailer ID. The observer update and Next() run only when it passes; otherwise the
			// workflow stays on this form and the field keeps that value.
			if (VehicleStrategy.ValidateVehicleID(this))
			{
				ProcessObserver.Update(this);
				
				Next();
			}
			else
			{
				string warningMessage = Translator.Text("InvalidTrailerWarning");
				
				MessagePanel.ShowOK(warningMessage);
			}
			
		}
		
		
		private void OtherTrailerPressed ()
		{
			// This path performs no validation and leaves the field unchanged. The workflow moves
			// with the fixed argument 3 rather than the plain Next() used on confirmation.
			Next(3);
		}

		/// <summary>
		/// Releases the designer component container when disposing, then defers to the base form.
		/// </summary>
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
			this.panelLayout = new System.Windows.Forms.Panel();
			this.btnOtherVehicle = new System.Windows.Forms.Button();
			this.btnConfirmVehicle = new System.Windows.Forms.Button();
			this.lblOtherTrailer = new System.Windows.Forms.Label();
			this.lblConfirmTrailer = new System.Windows.Forms.Label();
			this.lblConfirmMessage = new System.Windows.Forms.Label();
			this.txtTrailerID = new Evvinia.Controls.BarcodeEnabledMaskedTextBox();
			this.panelLayout.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelLayout
			// 
			this.panelLayout.BackColor = System.Drawing.Color.White;
			this.panelLayout.Controls.Add(this.btnOtherVehicle);
			this.panelLayout.Controls.Add(this.btnConfirmVehicle);
			this.panelLayout.Controls.Add(this.lblOtherTrailer);
			this.panelLayout.Controls.Add(this.lblConfirmTrailer);
			this.panelLayout.Controls.Add(this.lblConfirmMessage);
			this.panelLayout.Controls.Add(this.txtTrailerID);
			this.panelLayout.Location = new System.Drawing.Point(2, 53);
			this.panelLayout.Name = "panelLayout";
			this.panelLayout.Size = new System.Drawing.Size(236, 162);
			// 
			// btnOtherVehicle
			// 
			this.btnOtherVehicle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(8)))), ((int)(((byte)(72)))), ((int)(((byte)(8)))));
			this.btnOtherVehicle.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.btnOtherVehicle.ForeColor = System.Drawing.Color.White;
			this.btnOtherVehicle.Location = new System.Drawing.Point(14, 52);
			this.btnOtherVehicle.Name = "btnOtherVehicle";
			this.btnOtherVehicle.Size = new System.Drawing.Size(24, 24);
			this.btnOtherVehicle.TabIndex = 33;
			this.btnOtherVehicle.Text = "2";
			this.btnOtherVehicle.Click += new System.EventHandler(this.btnOtherVehicle_Click);
			// 
			// btnConfirmVehicle
			// 
			this.btnConfirmVehicle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(8)))), ((int)(((byte)(72)))), ((int)(((byte)(8)))));
			this.btnConfirmVehicle.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.btnConfirmVehicle.ForeColor = System.Drawing.Color.White;
			this.btnConfirmVehicle.Location = new System.Drawing.Point(14, 14);
			this.btnConfirmVehicle.Name = "btnConfirmVehicle";
			this.btnConfirmVehicle.Size = new System.Drawing.Size(24, 24);
			this.btnConfirmVehicle.TabIndex = 32;
			this.btnConfirmVehicle.Text = "1";
			this.btnConfirmVehicle.Click += new System.EventHandler(this.btnConfirmVehicle_Click);
			// 
			// lblOtherTrailer
			// 
			this.lblOtherTrailer.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
			this.lblOtherTrailer.Location = new System.Drawing.Point(43, 55);
			this.lblOtherTrailer.Name = "lblOtherTrailer";
			this.lblOtherTrailer.Size = new System.Drawing.Size(138, 20);
			this.lblOtherTrailer.Text = "";
			// 
			// lblConfirmTrailer
			// 
			this.lblConfirmTrailer.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
			this.lblConfirmTrailer.Location = new System.Drawing.Point(42, 17);
			this.lblConfirmTrailer.Name = "lblConfirmTrailer";
			this.lblConfirmTrailer.Size = new System.Drawing.Size(188, 20);
			this.lblConfirmTrailer.Text = "";
			// 
			// lblConfirmMessage
			// 
			this.lblConfirmMessage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lblConfirmMessage.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.lblConfirmMessage.ForeColor = System.Drawing.Color.Black;
			this.lblConfirmMessage.Location = new System.Drawing.Point(7, 94);
			this.lblConfirmMessage.Name = "lblConfirmMessage";
			this.lblConfirmMessage.Size = new System.Drawing.Size(223, 54);
			this.lblConfirmMessage.Text = "";
			this.lblConfirmMessage.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// txtTrailerID
			// 
			this.txtTrailerID.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.txtTrailerID.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
			this.txtTrailerID.BarcodeEnabled = true;
			this.txtTrailerID.DenyFocusChange = false;
			this.txtTrailerID.Device = null;
			this.txtTrailerID.ErrorColour = System.Drawing.Color.Empty;
			this.txtTrailerID.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
			this.txtTrailerID.HandleEnter = true;
			this.txtTrailerID.IdentifierTypes = new string[] {
        "VehicleID"};
			this.txtTrailerID.LastInputMethod = Evvinia.Utils.HelperUtils.InputMethod.Barcode;
			this.txtTrailerID.LastScannedSymbology = "";
			this.txtTrailerID.Location = new System.Drawing.Point(217, 51);
			this.txtTrailerID.Manufacturer = null;
			this.txtTrailerID.MaxFieldLength = 32767;
			this.txtTrailerID.MinFieldLength = 1;
			this.txtTrailerID.Name = "txtTrailerID";
			this.txtTrailerID.ScanValidators = null;
			this.txtTrailerID.Size = new System.Drawing.Size(13, 24);
			this.txtTrailerID.SuppressScannedText = false;
			this.txtTrailerID.TabIndex = 6;
			this.txtTrailerID.TruncateScannedInput = false;
			this.txtTrailerID.UpperCase = false;
			this.txtTrailerID.ValidColour = System.Drawing.Color.Empty;
			this.txtTrailerID.Visible = false;
			// 
			// ConfirmTrailer
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.panelLayout);
			this.Name = "ConfirmTrailer";
			this.Load += new System.EventHandler(this.ConfirmTrailer_Load);
			this.Controls.SetChildIndex(this.panelLayout, 0);
			this.panelLayout.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion


	}
}
