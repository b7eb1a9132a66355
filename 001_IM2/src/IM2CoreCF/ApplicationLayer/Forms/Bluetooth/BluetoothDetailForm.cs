/*
 * Shows one Bluetooth device chosen by the observer's SelectedDevice, or takes a typed address and
 * pin when none is chosen. A known device is shown locked, and Save only makes it active; a typed
 * address is validated and tested before Save stores it, makes it active and selected, and calls
 * Next. Subclasses can replace the translated warnings through LoadDeviceSpecificLanguage.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Evvinia.CEApp.HHT;
using Evvinia.CEApp.Processes.Bluetooth;
using Evvinia.CEApp.ProcessControl;
using Evvinia.Controls;
using Evvinia.Resources;

namespace Evvinia.CEApp.Forms
{
    /// <summary>
    /// Detail of one Bluetooth device: pairs a new device from its address (and pin), tests it and makes it the active one.
    /// </summary>
    public class BluetoothDetailForm : TaskProcessForm
    {
        /// <summary>
        /// These display strings are filled in Load from the Translator, with English fallbacks; a
        /// subclass can overwrite them in LoadDeviceSpecificLanguage.
        /// </summary>
        protected string Output_Testing;
        protected string Output_Completed;
        protected string Warning_FailedToPair;
        protected string Warning_InvalidAddress;

        public BluetoothDetailForm()
        {
            InitializeComponent();
            // The container is created after InitializeComponent, which does not set it, and
            // Dispose disposes it.
            components = new System.ComponentModel.Container();

            this.BackKey += new EventHandler(menuBack_Click);
            this.EnterKey += new EventHandler(menuSave_Click);
        }

        public ImageResourceCache ImageId { get; set; }

        public string Title { get; set; }

        public bool ShowPin { get; set; }

        public bool HideTest { get; set; }

        public string[] ScanningIdentifiers { get; set; }

        /// <summary>
        /// The observer is cast on each use, so any observer that isn't an
        /// IBluetoothProcessObserver throws InvalidCastException.
        /// </summary>
        private IBluetoothProcessObserver Observer
        {
            get { return (IBluetoothProcessObserver)ProcessObserver; }
        }

        /// <summary>
        /// Null means a new device is being added; otherwise an existing paired device is shown.
        /// </summary>
        private IBluetoothDevice Device
        {
            get { return Observer.SelectedDevice; }
        }

        /// <summary>
        /// This hook runs in Load after the shared strings are translated and before any label is
        /// set, so an override can replace them.
        /// </summary>
        protected virtual void LoadDeviceSpecificLanguage()
        {
        }

        public override Control InitialContent
        {
            get { return panelLayout; }
        }

        public override LayoutBaseForm.SoftKey LeftSoftKeyAction
        {
            get
            {
                return new LayoutBaseForm.SoftKey("Menu", LeftSoftKeyMenu, true);
            }
        }

        public System.Collections.Generic.IEnumerable<LayoutBaseForm.SoftKey> LeftSoftKeyMenu
        {
            get
            {
                yield return new LayoutBaseForm.SoftKey("Back", new EventHandler(menuBack_Click), true);
                if (!HideTest)
                    yield return new LayoutBaseForm.SoftKey("Test", new EventHandler(menuTest_Click), true);
            }
        }

        public override LayoutBaseForm.SoftKey RightSoftKeyAction
        {
            get
            {
                return new LayoutBaseForm.SoftKey("Save", new EventHandler(menuSave_Click), true);
            }
        }

        private void BluetoothDetailForm_Load(object sender, EventArgs e)
        {
            Output_Testing = Translator.Translate("Output_Testing", "Testing...");
            Output_Completed = Translator.Translate("Output_Completed", "Completed.");
            Warning_FailedToPair = Translator.Translate("Warning_FailedToPair", "Failed to pair with the device. Retry?");
            Warning_InvalidAddress = Translator.Translate("Warning_InvalidAddress", "The device address is not valid.");
            LoadDeviceSpecificLanguage();

            // Title is passed as the default text for the ScreenHeader key.
            LayoutBaseForm.LayoutManager.GetScreenHeader(this).Text = Translator.Translate("ScreenHeader", Title);
            lblAddress.Text = Translator.Translate("Address", "Address:");
            lblPin.Text = Translator.Translate("Pin", "Pin:");
            lblPin.Visible = ShowPin;
            txtPin.Visible = ShowPin;

            if (ImageId != null)
                picDevice.Image = (Image)ImageId;

            ProcessObserver.Loading(this);

            if (Device != null)
            {
                lblName.Text = Device.Name;
                txtAddress.Text = Device.Address;
                // A known device's address and pin can't be edited; Test and Save then use the
                // stored device and skip address validation.
                txtAddress.Enabled = false;
                txtPin.Text = Device.Pin;
                txtPin.Enabled = false;
            }
            else
            {
                lblName.Text = "";
                txtAddress.Focus();
            }
        }

        /// <summary>
        /// Shows Testing... and calls Application.DoEvents so the label repaints before the test
        /// runs. A stored device is tested as paired and keeps its own name; for a typed address,
        /// the address is trimmed and the name comes from the connection test. The label ends as
        /// Completed. on success and empty on failure.
        /// </summary>
        private bool TestDevice(out string name)
        {
            name = null;
            lblOutput.Text = Output_Testing;
            Application.DoEvents();

            bool ok;
            if (Device != null)
            {
                ok = Observer.Devices.TestPairedDevice(Device);
                name = Device.Name;
            }
            else
            {
                ok = Observer.Devices.TestConnection(txtAddress.Text.Trim(), txtPin.Text, out name);
            }

            lblOutput.Text = ok ? Output_Completed : "";
            return ok;
        }

        private void menuTest_Click(object sender, EventArgs e)
        {
            if (Device == null && !Observer.Devices.IsAddressValid(txtAddress.Text.Trim()))
            {
                MessagePanel.ShowOK(MessageBoxIcon.Exclamation, Warning_InvalidAddress);
                return;
            }

            string name;
            if (!TestDevice(out name))
                MessagePanel.ShowOK(MessageBoxIcon.Exclamation, Warning_FailedToPair);
        }

        /// <summary>
        /// For a new device, a failed test is repeated while the user answers Yes; any other answer
        /// leaves the form without saving.
        /// </summary>
        private void menuSave_Click(object sender, EventArgs e)
        {
            if (Device != null)
            {
                Observer.Devices.SetActive(Device);
                Next();
                return;
            }

            string address = txtAddress.Text.Trim();
            if (!Observer.Devices.IsAddressValid(address))
            {
                MessagePanel.ShowOK(MessageBoxIcon.Exclamation, Warning_InvalidAddress);
                return;
            }

            string name;
            while (!TestDevice(out name))
            {
                if (MessagePanel.ShowYesNo(MessageBoxIcon.Warning, Warning_FailedToPair) != DialogResult.Yes)
                    return;
            }

            // With MaxDeviceCount 5 and TotalCount 5, DeleteOldest runs before AddNew, making room
            // for the new entry.
            if (Observer.Devices.TotalCount >= Observer.Devices.MaxDeviceCount)
                Observer.Devices.DeleteOldest();

            // When the test returned no name, the address is used as the name; the pin is stored
            // untrimmed and the time comes from Clock.UtcNow.
            IBluetoothDevice device = Observer.Devices.AddNew(string.IsNullOrEmpty(name) ? address : name, address, txtPin.Text, Clock.UtcNow);
            Observer.Devices.SetActive(device);
            // The new device is made both active and selected before Next, so SelectedDevice
            // refers to it when the workflow moves on.
            Observer.SelectedDevice = device;
            Next();
        }

        private void menuBack_Click(object sender, EventArgs e)
        {
            Back();
        }

        private System.ComponentModel.IContainer components;
        private Panel panelLayout;
        private PictureBox picDevice;
        private Label lblName;
        private Label lblAddress;
        private TextBox txtAddress;
        private Label lblPin;
        private TextBox txtPin;
        private Label lblOutput;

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
        /// InitialContent returns panelLayout; the pin label and box are always created and are
        /// hidden in Load when ShowPin is false.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelLayout = new Panel();
            this.picDevice = new PictureBox();
            this.lblName = new Label();
            this.lblAddress = new Label();
            this.txtAddress = new TextBox();
            this.lblPin = new Label();
            this.txtPin = new TextBox();
            this.lblOutput = new Label();
            this.panelLayout.SuspendLayout();
            this.SuspendLayout();

            this.panelLayout.BackColor = Color.White;
            this.panelLayout.Controls.Add(this.picDevice);
            this.panelLayout.Controls.Add(this.lblName);
            this.panelLayout.Controls.Add(this.lblAddress);
            this.panelLayout.Controls.Add(this.txtAddress);
            this.panelLayout.Controls.Add(this.lblPin);
            this.panelLayout.Controls.Add(this.txtPin);
            this.panelLayout.Controls.Add(this.lblOutput);
            this.panelLayout.Location = new Point(0, 96);
            this.panelLayout.Name = "panelLayout";
            this.panelLayout.Size = new Size(239, 169);

            this.picDevice.Location = new Point(6, 4);
            this.picDevice.Name = "picDevice";
            this.picDevice.Size = new Size(32, 32);
            this.picDevice.SizeMode = PictureBoxSizeMode.CenterImage;

            this.lblName.Font = new Font("Tahoma", 11F, FontStyle.Bold);
            this.lblName.Location = new Point(44, 10);
            this.lblName.Name = "lblName";
            this.lblName.Size = new Size(188, 20);

            this.lblAddress.Font = new Font("Tahoma", 10F, FontStyle.Bold);
            this.lblAddress.Location = new Point(6, 42);
            this.lblAddress.Name = "lblAddress";
            this.lblAddress.Size = new Size(226, 18);

            this.txtAddress.Font = new Font("Tahoma", 11F, FontStyle.Regular);
            this.txtAddress.Location = new Point(6, 62);
            this.txtAddress.Name = "txtAddress";
            this.txtAddress.Size = new Size(226, 24);
            this.txtAddress.TabIndex = 0;

            this.lblPin.Font = new Font("Tahoma", 10F, FontStyle.Bold);
            this.lblPin.Location = new Point(6, 90);
            this.lblPin.Name = "lblPin";
            this.lblPin.Size = new Size(226, 18);

            this.txtPin.Font = new Font("Tahoma", 11F, FontStyle.Regular);
            this.txtPin.Location = new Point(6, 110);
            this.txtPin.Name = "txtPin";
            this.txtPin.Size = new Size(226, 24);
            this.txtPin.TabIndex = 1;

            this.lblOutput.Font = new Font("Tahoma", 9F, FontStyle.Regular);
            this.lblOutput.Location = new Point(6, 140);
            this.lblOutput.Name = "lblOutput";
            this.lblOutput.Size = new Size(226, 24);

            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackKeyIsEnabled = true;
            this.ClientSize = new Size(240, 268);
            this.Controls.Add(this.panelLayout);
            this.Name = "BluetoothDetailForm";
            this.Load += new EventHandler(this.BluetoothDetailForm_Load);
            this.panelLayout.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
