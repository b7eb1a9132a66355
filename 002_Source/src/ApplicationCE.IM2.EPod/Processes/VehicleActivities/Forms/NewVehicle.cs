/*
 * Screen where the driver types or scans a new vehicle ID. Enter or the Next soft key validates
 * the ID with VehicleStrategy.ValidateVehicleID, passing the form itself, which exposes the typed
 * text through INewVehicleSource. On success the form plays a transition, notifies ProcessObserver
 * and advances. On failure it offers to run a vehicle synchronisation. A scan that captures a
 * VehicleID fills the box and takes the same path. On load the form sets the header, footer and
 * info bar and binds the ID box to the shared identifier source.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Evvinia.CEApp.ProcessControl;
using static Evvinia.CEApp.ProcessControl.LayoutBase;
using Evvinia.CEApp.Processes.VehicleActivities;
using static Evvinia.CEApp.Processes.VehicleActivity;
using Evvinia.Controls;

namespace Evvinia.CEApp.Forms.VehicleActivities
{
    public class NewVehicle : TaskProcessForm, IIdentifierForm, INewVehicleSource
    {
        private IContainer components;
        private Panel panelLayout;
        private Label lblVehicleID;
        private BarcodeEnabledMaskedTextBox txtVehicleID;

        #region Constructors
        public NewVehicle()
        {
            InitializeComponent();
            // The hardware Back and Enter keys use the same handlers as the soft keys, so keyboard
            // and menu input follow one path.
            BackKey += menuBack_Click;
            EnterKey += menuNext_Click;
            lblVehicleID.Text = Translator.Translate("EnterVehicle", "Enter New Vehicle ID:");
        }
        #endregion
        #region IIdentifierForm members
        /// <summary>
        /// Supplies the ID box to IdentifierGlue.Glue in Load as the single control on this form
        /// that accepts identifiers.
        /// </summary>
        public IEnumerable<IIdentifierControl> GetIdentifierControls()
        {
            yield return this.txtVehicleID;
        }
        #endregion
        #region TaskProcessForm members
        public override Control InitialContent
        {
            get { return this.panelLayout; }
        }
        public override LayoutBaseForm.SoftKey LeftSoftKeyAction
        {
            // The left soft key opens a menu built from LeftSoftKeyMenu instead of acting
            // directly.
            get { return new LayoutBaseForm.SoftKey("Menu", LeftSoftKeyMenu, true); ; }
        }
        public IEnumerable<LayoutBaseForm.SoftKey> LeftSoftKeyMenu
        {
            get
            {
                yield return new LayoutBaseForm.SoftKey("Back", menuBack_Click, true);
            }
        }
        public override LayoutBaseForm.SoftKey RightSoftKeyAction
        {
            get { return new LayoutBaseForm.SoftKey("Next", menuNext_Click, true); }
        }
        public override bool UsesInfoBar
        {
            get
            {
                return true;
            }
        }
        #endregion
        private void menuNext_Click(object sender, EventArgs e)
        {
            LocalNext();
        }
        /// <summary>
        /// Shared by Next, Enter and scans. ProcessObserver.Update is called before Next, while
        /// this form still holds the entered ID.
        /// </summary>
        private void LocalNext()
        {
            if (VehicleStrategy.ValidateVehicleID(this)) 
            {
                PlayNextTransition();
                ProcessObserver.Update(this);
                Next();
            }
            else
            {
                // An invalid ID shows OK and a sync option. Only Yes starts
                // VehicleSynchronisationProcess, and in both cases the form stays on this screen.
                if (MessagePanel.Show(MessageBoxIcon.None, Translator.Text("InvalidVehicleWarning"), DialogResult.OK, MessagePanel.OKButton(),
                    new MessagePanelMenuItem(Translator.Text("SyncVehicles"), DialogResult.Yes)) == DialogResult.Yes)
                {
                    IWorkFlow syncProcess = new VehicleSynchronisationProcess();
                    syncProcess.ProcessFlow();
                }
            }
        }
        private void menuBack_Click(object sender, System.EventArgs e)
        {
            Back();
        }
        /// <summary>
        /// Scans without a VehicleID capture are ignored. A matching scan overwrites any typed text
        /// and submits at once, so a scanned ID that fails validation goes straight to the warning.
        /// </summary>
        private void OnScan(object source, MNTextBoxEvent e)
        {
            if (e.Validated.Captures.ContainsKey("VehicleID"))
            {
                txtVehicleID.Text = e.Validated.Captures["VehicleID"];
                LocalNext();
            }
        }
        #region INewVehicleSource members
        /// <summary>
        /// Reads the live text box, so callers get whatever is shown at the moment of the call.
        /// </summary>
        string INewVehicleSource.VehicleID
        {
            get { return txtVehicleID.Text; }
        }
        #endregion
        private void NewVehicle_Load(object sender, EventArgs e)
        {
            // The header fills HeaderTextFormat with the current vehicle from the strategy's
            // vehicle context.
            LayoutManager.GetScreenHeader(this).Text = string.Format(VehicleStrategy.HeaderTextFormat, VehicleStrategy.CurrentVehicleContext.CurrentVehicle);
            IScreenFooter footer = LayoutManager.GetScreenFooter(this);
            footer.ShowHelp = true;
            footer.UpDown = false;
            footer.HelpText = Translator.Translate("Continue", "/bENT/b continue");
            footer.UpdateFooterBarcode(true);
            IdentifierGlue.Glue(IdentifiersSource.Instance, this);
            txtVehicleID.Focus();
            ProcessObserver.Loading(this);
            // The assigned vehicle is shown in the info bar only when assigned IDs are ignored and
            // a scheduled vehicle exists. Otherwise the info bar text is left untouched.
            if(VehicleStrategy.IgnoreAssignedVehicleID && VehicleAPI.ScheduledVehicle != null)
            {
                LayoutManager.GetInfoBar(this).Title = Translator.Translate("NewVehicle", "New Vehicle");
                LayoutManager.GetInfoBar(this).SubTitle = Translator.TranslateFormat("AssignedVehicle", "Assigned Vehicle {0}", VehicleAPI.ScheduledVehicle.VehicleName);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The ID box accepts only the VehicleID identifier type, from 1 to 32767 characters. Its
        /// scan event is wired to OnScan here.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelLayout = new System.Windows.Forms.Panel();
            this.lblVehicleID = new System.Windows.Forms.Label();
            this.txtVehicleID = new Evvinia.Controls.BarcodeEnabledMaskedTextBox();
            this.panelLayout.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelLayout
            // 
            this.panelLayout.BackColor = System.Drawing.Color.White;
            this.panelLayout.Controls.Add(this.lblVehicleID);
            this.panelLayout.Controls.Add(this.txtVehicleID);
            this.panelLayout.Location = new System.Drawing.Point(2, 67);
            this.panelLayout.Name = "panelLayout";
            this.panelLayout.Size = new System.Drawing.Size(236, 162);
            // 
            // lblVehicleID
            // 
            this.lblVehicleID.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.lblVehicleID.Location = new System.Drawing.Point(13, 1);
            this.lblVehicleID.Name = "lblVehicleID";
            this.lblVehicleID.Size = new System.Drawing.Size(209, 20);
            this.lblVehicleID.Text = "";
            // 
            // txtVehicleID
            // 
            this.txtVehicleID.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.txtVehicleID.BarcodeEnabled = true;
            this.txtVehicleID.DenyFocusChange = false;
            this.txtVehicleID.Device = null;
            this.txtVehicleID.ErrorColour = System.Drawing.Color.Empty;
            this.txtVehicleID.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.txtVehicleID.HandleEnter = true;
            this.txtVehicleID.IdentifierTypes = new string[] { "VehicleID" };
            this.txtVehicleID.LastInputMethod = default(Evvinia.Utils.HelperUtils.InputMethod);
            this.txtVehicleID.LastScannedSymbology = "";
            this.txtVehicleID.Location = new System.Drawing.Point(13, 24);
            this.txtVehicleID.Manufacturer = null;
            this.txtVehicleID.MaxFieldLength = 32767;
            this.txtVehicleID.MinFieldLength = 1;
            this.txtVehicleID.Name = "txtVehicleID";
            this.txtVehicleID.ScanValidators = null;
            this.txtVehicleID.Size = new System.Drawing.Size(209, 24);
            this.txtVehicleID.SuppressScannedText = false;
            this.txtVehicleID.TabIndex = 6;
            this.txtVehicleID.TruncateScannedInput = false;
            this.txtVehicleID.UpperCase = false;
            this.txtVehicleID.ValidColour = System.Drawing.Color.Empty;
            this.txtVehicleID.OnScanEvent += new Evvinia.Controls.BarcodeEnabledMaskedTextBox.ScanEvent(this.OnScan);
            // 
            // NewVehicle
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.panelLayout);
            this.Name = "NewVehicle";
            this.Load += new System.EventHandler(this.NewVehicle_Load);
            this.Controls.SetChildIndex(this.panelLayout, 0);
            this.panelLayout.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
