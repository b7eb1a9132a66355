/*
 * Shows a vehicle-choice screen with three options: confirm the scheduled vehicle (key 1), use the
 * available own vehicle (key 2) or use another vehicle (key 3). It also has a hidden text box that
 * takes scans. The constructor reads the scheduled and own vehicle IDs once from VehicleAPI,
 * enables only the options whose ID exists, and binds digit keys and Enter to them. Confirming,
 * choosing the own vehicle, or scanning the scheduled ID writes the chosen ID into txtVehicleID,
 * which INewVehicleSource.VehicleID reads back, then notifies the process observer and calls
 * Next(). The other-vehicle path sets VehicleStrategy.IgnoreAssignedVehicleID and calls Next(3)
 * without touching the text box.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Evvinia.CEApp.HHT;
using Evvinia.CEApp.Processes.VehicleActivities;
using static Evvinia.CEApp.Processes.VehicleActivity;
using Evvinia.Controls;
using Evvinia.DeviceFactory.Interfaces;
using Evvinia.CEApp.ProcessControl;
using static Evvinia.CEApp.ProcessControl.LayoutBase;

namespace Evvinia.CEApp.Forms.VehicleActivities
{
    public class ConfirmVehicle : TaskProcessForm, IIdentifierForm, INewVehicleSource
    {
        /// <summary>
        /// A null ID means the matching option stays unavailable; both IDs are fixed at
        /// construction, so availability never changes while the form is open.
        /// </summary>
        readonly string ownVehicleId;
        readonly string scheduledVehicleId;
        bool CanUseOwnVehicle { get { return ownVehicleId != null; } }
        bool HasScheduledVehicle { get { return scheduledVehicleId != null; } }

        private IContainer components;
        private Panel panelLayout;
        private Button btnOtherVehicle;
        private Button btnConfirmVehicle;
        private Label lblOtherVehicle;
        private Label lblConfirmVehicle;
        private Label lblConfirmMessage;
        private BarcodeEnabledMaskedTextBox txtVehicleID;
        private Button btnOwnVehicle;
        private Label lblUseOwnVehicle;

        public ConfirmVehicle()
        {
            InitializeComponent();

            // Init the readonly vehicle IDs
            Vehicle scheduledVehicle = VehicleAPI.ScheduledVehicle;
            // A missing scheduled vehicle gives a null ID, which leaves option 1 disabled and its
            // key unbound.
            scheduledVehicleId = (scheduledVehicle == null)? null : scheduledVehicle.VehicleID;
            ownVehicleId = VehicleAPI.AvailableOwnVehicleId;
            BackKey += new System.EventHandler(menuBack_Click);

            // Presetup the key mode
            HHT.Hardware.Instance.Device.Keyboard.SetPreferredKeyboardMode(PreferredKeyboardMode.SCANNINGENABLED);
            ExtraKeyHandler = new EvviNiaKeyHandler();
            // The buttons and labels for options 1 and 2 start disabled in InitializeComponent;
            // this block and the next are the only places that enable them and register their
            // digit keys.
            if (HasScheduledVehicle)
            {
                ExtraKeyHandler[Keys.D1] = ConfirmKeyPressed;
                lblConfirmVehicle.Enabled = btnConfirmVehicle.Enabled = true;
            }
            
            if (CanUseOwnVehicle)
            {
                ExtraKeyHandler[Keys.D2] = OwnVehicleKeyPressed;
                lblUseOwnVehicle.Enabled = btnOwnVehicle.Enabled = true;
            }
            // Option 3 is always bound, and its button is enabled by default. Enter goes to
            // confirm when a scheduled vehicle exists and otherwise to the own-vehicle handler.
            ExtraKeyHandler[Keys.D3] = OtherVehicleKeyPressed;

            // Default enter key is to confirm if we have a scheduled vehicle otherwise to use the own vehicle
            EnterKey = HasScheduledVehicle ? ConfirmKeyPressed : new System.EventHandler(OwnVehicleKeyPressed);

            // Apply Captions
            lblConfirmVehicle.Text = HasScheduledVehicle ? Translator.TranslateFormat("ConfirmVehicleFormat", "Confirm vehicle {0}", scheduledVehicleId) : Translator.Translate("NoScheduledVehicle", "No scheduled vehicle");
            lblUseOwnVehicle.Text = Translator.Translate("UseOwnVehicle", "Use own vehicle");
            lblOtherVehicle.Text = Translator.Translate("UseOtherVehicle", "Use other vehicle");
            lblConfirmMessage.Text = Translator.Translate("ConfirmVehicleMessage", "Please confirm one of the above options or scan vehicle ID to continue");
        }

        /// <summary>
        /// The identifier glue is set up before focusing txtVehicleID so that scans reach the
        /// focused box. Observers get Loading here, and UseVehicle later sends them Update.
        /// </summary>
        private void ConfirmVehicle_Load(object sender, System.EventArgs e)
        {
            // Setup the header and footers
            LayoutManager.GetScreenHeader(this).Text = VehicleStrategy.HeaderTextFormat;
            IScreenFooter screenFooter = LayoutManager.GetScreenFooter(this);
            screenFooter.ShowHelp = true;
            screenFooter.UpDown = false;
            screenFooter.HelpText = Translator.Translate("Continue", "Key or tap option to continue");
            screenFooter.UpdateFooterBarcode(true);
            screenFooter.ShowIcon(true);

            // Setup the Identifier glue
            IdentifierGlue.Glue(IdentifiersSource.Instance, this);

            // Start by setting the focus to the vehicle ID
            txtVehicleID.Focus();

            // Notify process observers that we're loading this form.
            this.ProcessObserver.Loading(this);

            // Setup the info bar
            string subtitle = HasScheduledVehicle ? Translator.TranslateFormat("AssignedVehicle", "Assigned Vehicle {0}", scheduledVehicleId) : string.Empty;
            LayoutManager.GetInfoBar(this).Title = Translator.Translate("NewVehicle", "New Vehicle");
            LayoutManager.GetInfoBar(this).SubTitle = subtitle;
        }

        /// <summary>
        /// Yields only the hidden text box, so it is the single target for scanned identifiers.
        /// </summary>
        public IEnumerable<IIdentifierControl> GetIdentifierControls()
        {
            yield return txtVehicleID;
        }

        public override Control InitialContent
        {
            get { return panelLayout; }
        }

        public override SoftKey LeftSoftKeyAction
        {
            get { return new SoftKey("Menu", LeftSoftKeyMenu, true); }
        }

        public IEnumerable<SoftKey> LeftSoftKeyMenu
        {
            get
            {
                yield return new SoftKey("Back", menuBack_Click, true);
            }
        }

        public override bool UsesInfoBar
        {
            get { return true; }
        }

        void menuBack_Click(object sender, System.EventArgs e)
        {
            Back();
        }

        /// <summary>
        /// A "VehicleID" capture overwrites the text. The form advances only when the text then
        /// equals the scheduled ID. For example, with scheduled "V12", scanning "V12" calls
        /// UseVehicle, while scanning "V99" leaves "V99" in the box and stays on the form.
        /// </summary>
        void OnScan(object source, MNTextBoxEvent e)
        {
            if (e.Validated.Captures.ContainsKey("VehicleID"))
            {
                // update the text box to contain the scanned vehicle ID
                txtVehicleID.Text = e.Validated.Captures["VehicleID"];
            }
            if (txtVehicleID.Text == scheduledVehicleId)
            {
                UseVehicle();
            }
        }

        #region INewVehicleSource Members

        /// <summary>
        /// The next step reads the chosen vehicle here. It returns whatever was last written to the
        /// text box by confirm, own vehicle or scan.
        /// </summary>
        string INewVehicleSource.VehicleID
        {
            get { return txtVehicleID.Text; }
        }

        #endregion

        #region User Interaction Handling

        private void btnConfirmVehicle_Click(object sender, System.EventArgs e)
        {
            ConfirmSelected();
        }

        private void btnOtherVehicle_Click(object sender, System.EventArgs e)
        {
            OtherVehicleSelected();
        }

        private void btnOwnVehicle_Click(object sender, System.EventArgs e)
        {
            OwnVehicleSelected();
        }

        void ConfirmKeyPressed(object sender, System.EventArgs e)
        {
            ConfirmSelected();
        }

        void OtherVehicleKeyPressed(object sender, System.EventArgs e)
        {
            OtherVehicleSelected();
        }

        void OwnVehicleKeyPressed(object sender, System.EventArgs e)
        {
            OwnVehicleSelected();
        }

        /// <summary>
        /// The scheduled ID is written before UseVehicle so that VehicleID reports it when
        /// observers are updated.
        /// </summary>
        void ConfirmSelected()
        {
            // If we're confirming the scheduled vehicle put it in the text box
            txtVehicleID.Text = scheduledVehicleId;
            UseVehicle();
        }

        /// <summary>
        /// The text box is not updated on this path, and Next receives 3 instead of being called
        /// without arguments.
        /// </summary>
        void OtherVehicleSelected()
        {
            // Need to make sure that the assigned vehicle id is ignored for the next question
            VehicleStrategy.IgnoreAssignedVehicleID = true;

            // Move on
            Next(3);
        }

        void OwnVehicleSelected()
        {
            // The the textbox to contain our available vehicle ID
            txtVehicleID.Text = ownVehicleId;
            UseVehicle();
        }

        /// <summary>
        /// Observers are updated before Next, so they see the chosen ID while this form is still
        /// current.
        /// </summary>
        void UseVehicle()
        {
            // Notify process observers that we've finished with this form.
            this.ProcessObserver.Update(this);

            // Move to the next form
            Next();
        }

        #endregion

        /// <summary>
        /// Disposes the designer component container, if one exists, before the base form cleans
        /// up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Buttons 1 and 2 and their labels are created disabled. txtVehicleID is invisible and 13
        /// pixels wide, accepts only the "VehicleID" identifier type, and raises OnScan.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelLayout = new Panel();
            this.btnOwnVehicle = new Button();
            this.btnOtherVehicle = new Button();
            this.btnConfirmVehicle = new Button();
            this.lblUseOwnVehicle = new Label();
            this.lblOtherVehicle = new Label();
            this.lblConfirmVehicle = new Label();
            this.lblConfirmMessage = new Label();
            this.txtVehicleID = new BarcodeEnabledMaskedTextBox();
            this.panelLayout.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelLayout
            // 
            this.panelLayout.BackColor = Color.White;
            this.panelLayout.Controls.Add(this.btnOwnVehicle);
            this.panelLayout.Controls.Add(this.btnOtherVehicle);
            this.panelLayout.Controls.Add(this.btnConfirmVehicle);
            this.panelLayout.Controls.Add(this.lblUseOwnVehicle);
            this.panelLayout.Controls.Add(this.lblOtherVehicle);
            this.panelLayout.Controls.Add(this.lblConfirmVehicle);
            this.panelLayout.Controls.Add(this.lblConfirmMessage);
            this.panelLayout.Controls.Add(this.txtVehicleID);
            this.panelLayout.Location = new Point(2, 53);
            this.panelLayout.Name = "panelLayout";
            this.panelLayout.Size = new Size(236, 170);
            // 
            // btnOwnVehicle
            // 
            this.btnOwnVehicle.BackColor = Color.FromArgb(8, 72, 8);
            this.btnOwnVehicle.Enabled = false;
            this.btnOwnVehicle.Font = new Font("Tahoma", 11F, FontStyle.Bold);
            this.btnOwnVehicle.ForeColor = Color.White;
            this.btnOwnVehicle.Location = new Point(14, 37);
            this.btnOwnVehicle.Name = "btnOwnVehicle";
            this.btnOwnVehicle.Size = new Size(24, 24);
            this.btnOwnVehicle.TabIndex = 33;
            this.btnOwnVehicle.Text = "2";
            this.btnOwnVehicle.Click += new System.EventHandler(this.btnOwnVehicle_Click);
            // 
            // btnOtherVehicle
            // 
            this.btnOtherVehicle.BackColor = Color.FromArgb(8, 72, 8);
            this.btnOtherVehicle.Font = new Font("Tahoma", 11F, FontStyle.Bold);
            this.btnOtherVehicle.ForeColor = Color.White;
            this.btnOtherVehicle.Location = new Point(14, 74);
            this.btnOtherVehicle.Name = "btnOtherVehicle";
            this.btnOtherVehicle.Size = new Size(24, 24);
            this.btnOtherVehicle.TabIndex = 33;
            this.btnOtherVehicle.Text = "3";
            this.btnOtherVehicle.Click += new System.EventHandler(this.btnOtherVehicle_Click);
            // 
            // btnConfirmVehicle
            // 
            this.btnConfirmVehicle.BackColor = Color.FromArgb(8, 72, 8);
            this.btnConfirmVehicle.Enabled = false;
            this.btnConfirmVehicle.Font = new Font("Tahoma", 11F, FontStyle.Bold);
            this.btnConfirmVehicle.ForeColor = Color.White;
            this.btnConfirmVehicle.Location = new Point(14, 0);
            this.btnConfirmVehicle.Name = "btnConfirmVehicle";
            this.btnConfirmVehicle.Size = new Size(24, 24);
            this.btnConfirmVehicle.TabIndex = 32;
            this.btnConfirmVehicle.Text = "1";
            this.btnConfirmVehicle.Click += new System.EventHandler(this.btnConfirmVehicle_Click);
            // 
            // lblUseOwnVehicle
            // 
            this.lblUseOwnVehicle.Enabled = false;
            this.lblUseOwnVehicle.Font = new Font("Tahoma", 11F, FontStyle.Regular);
            this.lblUseOwnVehicle.Location = new Point(42, 40);
            this.lblUseOwnVehicle.Name = "lblUseOwnVehicle";
            this.lblUseOwnVehicle.Size = new Size(138, 20);
            this.lblUseOwnVehicle.Text = "";
            // 
            // lblOtherVehicle
            // 
            this.lblOtherVehicle.Font = new Font("Tahoma", 11F, FontStyle.Regular);
            this.lblOtherVehicle.Location = new Point(44, 77);
            this.lblOtherVehicle.Name = "lblOtherVehicle";
            this.lblOtherVehicle.Size = new Size(138, 20);
            this.lblOtherVehicle.Text = "";
            // 
            // lblConfirmVehicle
            // 
            this.lblConfirmVehicle.Enabled = false;
            this.lblConfirmVehicle.Font = new Font("Tahoma", 11F, FontStyle.Regular);
            this.lblConfirmVehicle.Location = new Point(42, 3);
            this.lblConfirmVehicle.Name = "lblConfirmVehicle";
            this.lblConfirmVehicle.Size = new Size(188, 20);
            this.lblConfirmVehicle.Text = "";
            // 
            // lblConfirmMessage
            // 
            this.lblConfirmMessage.Dock = DockStyle.Bottom;
            this.lblConfirmMessage.Font = new Font("Tahoma", 11F, FontStyle.Bold);
            this.lblConfirmMessage.ForeColor = Color.Black;
            this.lblConfirmMessage.Location = new Point(0, 116);
            this.lblConfirmMessage.Name = "lblConfirmMessage";
            this.lblConfirmMessage.Size = new Size(236, 54);
            this.lblConfirmMessage.Text = "";
            this.lblConfirmMessage.TextAlign = ContentAlignment.TopRight;
            // 
            // txtVehicleID
            // 
            this.txtVehicleID.AutoScaleMode = AutoScaleMode.None;
            this.txtVehicleID.BackColor = Color.FromArgb(0, 128, 255);
            this.txtVehicleID.BarcodeEnabled = true;
            this.txtVehicleID.DenyFocusChange = false;
            this.txtVehicleID.Device = null;
            this.txtVehicleID.ErrorColour = Color.Empty;
            this.txtVehicleID.Font = new Font("Tahoma", 11F, FontStyle.Regular);
            this.txtVehicleID.HandleEnter = true;
            this.txtVehicleID.IdentifierTypes = new string[] { "VehicleID" };
            this.txtVehicleID.LastInputMethod = Evvinia.Utils.HelperUtils.InputMethod.Keyboard;
            this.txtVehicleID.LastScannedSymbology = "";
            this.txtVehicleID.Location = new Point(217, 51);
            this.txtVehicleID.Manufacturer = null;
            this.txtVehicleID.MaxFieldLength = 32767;
            this.txtVehicleID.MinFieldLength = 1;
            this.txtVehicleID.Name = "txtVehicleID";
            this.txtVehicleID.ScanValidators = null;
            this.txtVehicleID.Size = new Size(13, 24);
            this.txtVehicleID.SuppressScannedText = false;
            this.txtVehicleID.TabIndex = 6;
            this.txtVehicleID.TruncateScannedInput = false;
            this.txtVehicleID.UpperCase = false;
            this.txtVehicleID.ValidColour = Color.Empty;
            this.txtVehicleID.Visible = false;
            this.txtVehicleID.OnScanEvent += new BarcodeEnabledMaskedTextBox.ScanEvent(this.OnScan);
            // 
            // ConfirmVehicle
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.ClientSize = new Size(240, 268);
            this.Controls.Add(this.panelLayout);
            this.Name = "ConfirmVehicle";
            this.Load += new System.EventHandler(this.ConfirmVehicle_Load);
            this.Controls.SetChildIndex(this.panelLayout, 0);
            this.panelLayout.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
