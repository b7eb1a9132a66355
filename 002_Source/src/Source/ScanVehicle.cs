/*
 * Asks the user to scan or type a vehicle ID and checks it against the expected ID held in
 * VehicleID, which is read when the form loads. If an ID is expected, loading makes the text box
 * editable and glues it to the identifier list. If none is expected, the box is read-only and
 * shows a translated no-vehicle message. The Confirm soft key, the Enter key and every good scan
 * all run VehicleConfirmed, which advances with a Success result only on a match or when no ID is
 * expected. Bad scans only warn.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Evvinia.CEApp;
using Evvinia.CEApp.ProcessControl;
using static Evvinia.CEApp.ProcessControl.LayoutBase;
using Evvinia.Controls;
using Evvinia.Utils;

namespace Evvinia.EPOD.Forms
{
	public class ScanVehicle : TaskProcessForm, IIdentifierForm
	{
		private IContainer components;
		private Panel pnlEnterVehicleID;
		private Label lblEnterID;
		private BarcodeEnabledMaskedTextBox txtEnteredID;

		public ScanVehicle()
		{
			InitializeComponent();

			this.BackKey = this.BackKey + new EventHandler(this.MenuBackClicked);
		}

		/// <summary>
		/// Expected vehicle ID. When it is null or empty, any entry, including none, is accepted.
		/// </summary>
		private string vehID;
		public string VehicleID
		{
		    get {return vehID;}
			set {vehID = value;}
		}

		public override Control InitialContent
		{
			get { return this.pnlEnterVehicleID; }
		}

		private void ScanVehicleLoad(object sender, EventArgs e)
		{
			//Update the task observer about the loaded form
			base.ProcessObserver.Loading(this);

			
			DefaultText();
			IScreenFooter footer = LayoutManager.GetScreenFooter(this);
			//Glue the input field to the identifier list
			if (!String.IsNullOrEmpty(VehicleID))
			{
				IdentifierGlue.Glue(IdentifiersSource.Instance, this);

				footer.UpdateFooterBarcode(true);

				// The field is cleared and made writable so the user starts from an empty entry.
				// The barcode footer hint is updated only in this branch.
				this.txtEnteredID.Text = String.Empty;
				this.txtEnteredID.ReadOnly = false;
				this.txtEnteredID.Focus ();
			}
			else
			{
				// With nothing expected, the field shows a message instead of an ID and is locked.
				// VehicleConfirmed still succeeds here because it ignores the text when VehicleID
				// is empty.
				string text = Translator.Text("NoVehicle");
				this.txtEnteredID.Text = text;
				this.txtEnteredID.ReadOnly = true;
			}
		}

		public IEnumerable<IIdentifierControl> GetIdentifierControls()
		{
			yield return this.txtEnteredID;
		}

		private void DefaultText()
		{
			//Set the screen header
			var header = LayoutManager.GetScreenHeader(this);
			header.Text = Translator.Text("ScanVehicle");

			IScreenFooter footer = LayoutManager.GetScreenFooter(this);
			string osk = Translator.Text("Continue");
			// Footer help is a list of elements with matching spacers; both arrays are set
			// together and each has two entries.
			footer.HelpElements = new string[] { "/bENT/b", osk };
			footer.HelpSpacers = new[] { 5, 3 };
		}


		public override bool UsesInfoBar
		{
			get
			{
				return true;
			}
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
				yield return new LayoutBaseForm.SoftKey("Back", MenuBackClicked, true);
			}
		}

		public override LayoutBaseForm.SoftKey RightSoftKeyAction
		{
			get
			{
				return new LayoutBaseForm.SoftKey("Confirm", MenuConfirmClick, true);
			}
		}

		private void MenuBackClicked(object sender, EventArgs e)
		{
			Back();
		}

		private void MenuConfirmClick(object sender, EventArgs e)
		{
			VehicleConfirmed();
		}

		private void VehicleConfirmed()
		{
			// There are four outcomes. No expected ID succeeds. An empty entry with an expected ID
			// does nothing and shows no message. A mismatch shows a stop message and stays. For
			// example, expected "AB12" and entered "ab12" compare equal under
			// CurrentCultureIgnoreCase, so the form advances.
			bool success = false;

			//Allow a blank match if no preassigned vehicle was specified
			if (String.IsNullOrEmpty(VehicleID))
			{
				success = true;
			}
			else
				//We have an expected identifier, so let's require it
				if (txtEnteredID.Text.Length > 0)
			{
				//if the entered ID doesn't match the expected vehicle...
				if (!txtEnteredID.Text.Equals(this.VehicleID, StringComparison.CurrentCultureIgnoreCase))
				{
					MessagePanel.ShowOK(MessageBoxIcon.Stop,
										Translator.Text("UnexpectedVehicleScanned"));
				}
				else
				{
					success = true;
				}
			}

			if (success)
			{
				this.Next((WorkflowResults)ProcessResults.Success);
			}
		}

		private void OnEnterEvent(object source, MNTextBoxEvent e)
		{
			VehicleConfirmed();
		}

		private void OnScanEvent(object source, MNTextBoxEvent e)
		{
			// If the validated scan has no VehicleID capture, the field keeps its previous text,
			// yet VehicleConfirmed still runs on it.
			if (e.Validated.Captures.ContainsKey ("VehicleID"))
			{
				txtEnteredID.Text = e.Validated.Captures["VehicleID"]; //Capture value specified in configuration
				// Clearing the selection and placing the caret after the last character leaves the
				// scanned text unselected, with the caret at the end of the text.
				txtEnteredID.SelectionLength = 0;
				txtEnteredID.SelectionStart = txtEnteredID.Text.Length;
			}
			VehicleConfirmed();
		}

		private void OnBadScan(object source, MNTextBoxEvent e)
		{
			// A bad scan only warns. The entry is left as it is with the caret moved to its end,
			// and no confirmation is attempted.
			MessagePanel.ShowOK(MessageBoxIcon.Stop, Translator.Translate("InvalidVehicleScanned", "Invalid Vehicle ID scanned"));
			txtEnteredID.SelectionLength = 0;
			txtEnteredID.SelectionStart = txtEnteredID.Text.Length;
		}

		/// <summary>
		/// Disposes the component container when disposing, and the text box whenever it exists,
		/// before handing off to the base form.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			if (txtEnteredID != null)
			{
				txtEnteredID.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.pnlEnterVehicleID = new System.Windows.Forms.Panel();
			this.txtEnteredID = new Evvinia.Controls.BarcodeEnabledMaskedTextBox();
			this.lblEnterID = new System.Windows.Forms.Label();
			this.pnlEnterVehicleID.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlEnterVehicleID
			// 
			this.pnlEnterVehicleID.BackColor = System.Drawing.Color.Transparent;
			this.pnlEnterVehicleID.Controls.Add(this.txtEnteredID);
			this.pnlEnterVehicleID.Controls.Add(this.lblEnterID);
			this.pnlEnterVehicleID.Location = new System.Drawing.Point(3, 35);
			this.pnlEnterVehicleID.Name = "pnlEnterVehicleID";
			this.pnlEnterVehicleID.Size = new System.Drawing.Size(234, 120);
			// 
			// txtEnteredID
			// 
			this.txtEnteredID.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.txtEnteredID.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.txtEnteredID.BarcodeEnabled = true;
			this.txtEnteredID.DenyFocusChange = false;
			this.txtEnteredID.ErrorColour = System.Drawing.Color.Red;
			this.txtEnteredID.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.txtEnteredID.HandleEnter = true;
			this.txtEnteredID.IdentifierTypes = new string[] {
        "VehicleID"};
			this.txtEnteredID.LastInputMethod = Evvinia.Utils.HelperUtils.InputMethod.Barcode;
			this.txtEnteredID.LastScannedSymbology = "";
			this.txtEnteredID.Location = new System.Drawing.Point(17, 35);
			this.txtEnteredID.MaxFieldLength = 32767;
			this.txtEnteredID.MinFieldLength = 1;
			this.txtEnteredID.Name = "txtEnteredID";
			this.txtEnteredID.PreventTextEntryWhenNoKeySymbology = false;
			this.txtEnteredID.Size = new System.Drawing.Size(196, 29);
			this.txtEnteredID.SuppressScannedText = false;
			this.txtEnteredID.TabIndex = 1;
			this.txtEnteredID.TruncateScannedInput = false;
			this.txtEnteredID.UpperCase = true;
			this.txtEnteredID.ValidColour = System.Drawing.Color.Empty;
			this.txtEnteredID.OnScanEvent += new Evvinia.Controls.BarcodeEnabledMaskedTextBox.ScanEvent(this.OnScanEvent);
			this.txtEnteredID.OnBadScanEvent += new Evvinia.Controls.BarcodeEnabledMaskedTextBox.ScanEvent(this.OnBadScan);
			this.txtEnteredID.EnterEvent += new Evvinia.Controls.BarcodeEnabledMaskedTextBox.EnteredEvent(this.OnEnterEvent);
			// 
			// lblEnterID
			// 
			this.lblEnterID.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lblEnterID.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.lblEnterID.Location = new System.Drawing.Point(17, 0);
			this.lblEnterID.Name = "lblEnterID";
			this.lblEnterID.Size = new System.Drawing.Size(199, 20);
			this.lblEnterID.Text = "Scan Vehicle:";
			// 
			// ScanVehicle
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.pnlEnterVehicleID);
			this.Name = "ScanVehicle";
			this.Load += new System.EventHandler(this.ScanVehicleLoad);
			this.pnlEnterVehicleID.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
