/*
 * Captures the ID of the trailer being hooked up, either typed or scanned into one barcode-enabled
 * text box, and moves on only when VehicleStrategy accepts it. The text box is exposed both as the
 * form's only identifier control and, through INewVehicleSource.VehicleID, as the raw entered ID.
 * On a rejected ID, the driver can start a vehicle synchronisation and then stays on this form. On
 * load, the info bar shows the scheduled trailer, or a no-trailer note when none is scheduled.
 */
#region Using

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Evvinia.Controls;

using Evvinia.CEApp.Processes;
using static Evvinia.CEApp.Processes.VehicleActivity;
using Evvinia.CEApp.Processes.VehicleActivities;

using Evvinia.CEApp.ProcessControl;
using static Evvinia.CEApp.ProcessControl.LayoutBase; 

#endregion 

namespace Evvinia.CEApp.Forms.VehicleActivities
{
	public class HookUpTrailer : TaskProcessForm, IIdentifierForm, INewVehicleSource
	{
		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.Panel panelLayout;
		private System.Windows.Forms.Label lblTrailerID;
		private BarcodeEnabledMaskedTextBox txtTrailerID;

		#region Constructors

		public HookUpTrailer()
		{
			InitializeComponent();

            this.BackKey += new EventHandler(menuBack_Click);
        }

		#endregion

		#region Identifier Forms

		public IEnumerable<IIdentifierControl> GetIdentifierControls()
		{
			yield return txtTrailerID;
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
            get { return new LayoutBaseForm.SoftKey("Next", new EventHandler(this.menuNext_Click)); }
		}

		public override bool UsesInfoBar
		{
			get { return true; }
		}
			
		#endregion 
		
		#region Events
		
		private void menuNext_Click(object sender, EventArgs e)
		{
			LocalNext();
		}

		/// <summary>
		/// Shared by the Next soft key and OnScan. The validator receives the form itself, and its
		/// ID is available through INewVehicleSource.VehicleID.
		/// </summary>
		private void LocalNext()
		{
			if (VehicleStrategy.ValidateVehicleID(this))
			{
				ProcessObserver.Update(this);
				Next();
			}
			else
			{
				// Only the SyncTrailers item returns Yes; OK just closes the message. After a
				// sync, nothing here retries validation, so the driver must press Next again.
				if (MessagePanel.Show(MessageBoxIcon.None, Translator.Text("InvalidTrailerWarning"), DialogResult.OK,
					MessagePanel.OKButton(),
					new MessagePanelMenuItem(Translator.Text("SyncTrailers"), DialogResult.Yes)) == DialogResult.Yes)
				{
					IWorkFlow refreshVehicles = new VehicleSynchronisationProcess();
					refreshVehicles.ProcessFlow();
				}
			}
		}

		private void menuBack_Click(object sender, EventArgs e)
		{
			this.Back();
		}

		private void OnScan(object source, MNTextBoxEvent e)
		{
			// Scans without a VehicleID capture are ignored. For example, a capture of "TR12"
			// replaces the box text and is validated at once.
			if (e.Validated.Captures.ContainsKey("VehicleID"))
			{
				txtTrailerID.Text = e.Validated.Captures["VehicleID"];
				LocalNext();
			}
		}

		private void NewVehicle_Load(object sender, EventArgs e)
		{
			LayoutManager.GetScreenHeader(this).Text = VehicleStrategy.HeaderTextFormat;
            IScreenFooter footer = LayoutManager.GetScreenFooter(this);
			footer.ShowHelp = true;
			footer.UpDown = false;
			footer.HelpText = this.Translator.Translate("Continue", "/bENT/b continue");
			footer.UpdateFooterBarcode(true);

			// Hands this form, whose GetIdentifierControls yields only txtTrailerID, to
			// IdentifierGlue together with the shared IdentifiersSource instance.
			IdentifierGlue.Glue(IdentifiersSource.Instance, this);

			txtTrailerID.Focus();

			this.ProcessObserver.Loading(this);

			string assignedTrailer = "";

			// assignedTrailer keeps its empty default only on the no-schedule path, where it is
			// not used.
			if(VehicleAPI.ScheduledTrailer != null)
			{
				assignedTrailer = VehicleAPI.ScheduledTrailer.TrailerID;

				LayoutManager.PositionInfoBar(this, Translator.Translate("HookUpTrailer", "Hook Up Trailer"), Translator.TranslateFormat("AssignedTrailer", "Assigned trailer {0}", assignedTrailer));				
			}
			else
				LayoutManager.PositionInfoBar(this, Translator.Translate("HookUpTrailer", "Hook Up Trailer"), Translator.Translate("NoAssignedTrailer", "No trailer assigned"));
			
		}
		
		#endregion

		#region INewVehicleSource Members

        /// <summary>
        /// Implemented explicitly, so the ID is read only through the interface. It returns the box
        /// text as typed, with UpperCase set to false in InitializeComponent.
        /// </summary>
        string INewVehicleSource.VehicleID
		{
			get { return txtTrailerID.Text; }
		}

		#endregion

		private void InitializeComponent()
		{
			this.panelLayout = new System.Windows.Forms.Panel();
			this.lblTrailerID = new System.Windows.Forms.Label();
			this.txtTrailerID = new BarcodeEnabledMaskedTextBox();
			this.panelLayout.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelLayout
			// 
			this.panelLayout.BackColor = System.Drawing.Color.White;
			this.panelLayout.Controls.Add(this.lblTrailerID);
			this.panelLayout.Controls.Add(this.txtTrailerID);
			this.panelLayout.Location = new System.Drawing.Point(2, 53);
			this.panelLayout.Name = "panelLayout";
			this.panelLayout.Size = new System.Drawing.Size(236, 162);
			// 
			// lblTrailerID
			// 
			this.lblTrailerID.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
			this.lblTrailerID.Location = new System.Drawing.Point(13, 1);
			this.lblTrailerID.Name = "lblTrailerID";
			this.lblTrailerID.Size = new System.Drawing.Size(209, 20);
			this.lblTrailerID.Text = "";
			// 
			// txtTrailerID
			// 
			this.txtTrailerID.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.txtTrailerID.BarcodeEnabled = true;
			this.txtTrailerID.DenyFocusChange = false;
			this.txtTrailerID.Device = null;
			this.txtTrailerID.ErrorColour = System.Drawing.Color.Empty;
			this.txtTrailerID.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
			this.txtTrailerID.HandleEnter = true;
			this.txtTrailerID.IdentifierTypes = new string[] { "VehicleID" };
			this.txtTrailerID.LastInputMethod = Evvinia.Utils.HelperUtils.InputMethod.None;
			this.txtTrailerID.LastScannedSymbology = "";
			this.txtTrailerID.Location = new System.Drawing.Point(13, 24);
			this.txtTrailerID.Manufacturer = null;
			this.txtTrailerID.MaxFieldLength = 32767;
			this.txtTrailerID.MinFieldLength = 1;
			this.txtTrailerID.Name = "txtTrailerID";
			this.txtTrailerID.ScanValidators = null;
			this.txtTrailerID.Size = new System.Drawing.Size(209, 24);
			this.txtTrailerID.SuppressScannedText = false;
			this.txtTrailerID.TabIndex = 6;
			this.txtTrailerID.TruncateScannedInput = false;
			this.txtTrailerID.UpperCase = false;
			this.txtTrailerID.ValidColour = System.Drawing.Color.Empty;
			// 
			// HookUpTrailer
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.panelLayout);
			this.Name = "HookUpTrailer";
			this.Load += new System.EventHandler(this.NewVehicle_Load);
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
