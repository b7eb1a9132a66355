/*
 * A panel that starts hidden and pairs a key label with a barcode-enabled masked text box. Most of
 * its properties, its Text and its Focus pass straight through to the text box. The text box's
 * scan, bad-scan, Enter and text-changed events are re-raised from the panel with the text box as
 * the source. SetDropPanelState shows the panel on top with the text box focused, or hides it
 * behind other controls. The panel paints its own left, right and bottom border in BorderColor.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Evvinia.Utils;

namespace Evvinia.Controls
{
   /// <summary>
    /// Drop-down panel with a label and a barcode-enabled text box
    /// </summary>
    public class DropScanPanel : Panel, IIdentifierControl
    {
        public Color BorderColor { get; set; }
        public Color LabelBackColor { get { return lblKey.BackColor; } set { lblKey.BackColor = value; } }
        public Color LabelForeColor { get { return lblKey.ForeColor; } set { lblKey.ForeColor = value; } }
        public Color ScanBackColor { get { return scanControl.BackColor; } set { scanControl.BackColor = value; } }
        public Color ScanForeColor { get { return scanControl.ForeColor; } set { scanControl.ForeColor = value; } }

        public string LabelText
        {
            get { return lblKey.Text; }
            set { this.lblKey.Text = value; }
        }

        private Label lblKey;
        private BarcodeEnabledMaskedTextBox scanControl;

        public string[] IdentifierTypes
        {
            get { return scanControl.IdentifierTypes; }
            set { scanControl.IdentifierTypes = value; }
        }

        /// <summary>
        /// Hides the inherited Text, so it reads and writes the text box, not the panel's caption.
        /// </summary>
        public string Text
        {
            get { return scanControl.Text; }
            set { scanControl.Text = value; }
        }

        public event BarcodeEnabledMaskedTextBox.ScanEvent OnScanEvent;
        public event BarcodeEnabledMaskedTextBox.ScanEvent OnBadScanEvent;
        public event BarcodeEnabledMaskedTextBox.EnteredEvent EnterEvent;
        /// <summary>
        /// Hides Control.TextChanged. Handlers added here fire when the text box's text changes,
        /// not the panel's.
        /// </summary>
        public new event EventHandler TextChanged;

        public DropScanPanel()
        {
            lblKey = new Label();
            scanControl = new BarcodeEnabledMaskedTextBox();

            this.BackColor = Color.White;
            this.Controls.Add(this.scanControl);
            this.Controls.Add(this.lblKey);

            this.Location = new System.Drawing.Point(20, 0);
            this.Name = "dropPanel";
            this.Size = new System.Drawing.Size(200, 28);
            // Hidden until SetDropPanelState(true) is called.
            this.Visible = false;
            this.Paint += new PaintEventHandler(DropScanPanel_Paint);

            // Barcode TextBox
            this.scanControl.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.scanControl.BarcodeEnabled = false;
            this.scanControl.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.scanControl.DenyFocusChange = false;
            this.scanControl.ErrorColour = System.Drawing.Color.Empty;
            this.scanControl.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.scanControl.HandleEnter = true;
            this.scanControl.LastInputMethod = Evvinia.Utils.HelperUtils.InputMethod.NONE;
            this.scanControl.LastScannedSymbology = "";
            this.scanControl.Location = new System.Drawing.Point(40, 2);
            this.scanControl.MaxFieldLength = 100;
            this.scanControl.MinFieldLength = 0;
            this.scanControl.Name = "scanControl";
            this.scanControl.Size = new System.Drawing.Size(152, 24);
            this.scanControl.SuppressScannedText = false;
            this.scanControl.TabIndex = 2;
            this.scanControl.TruncateScannedInput = false;
            this.scanControl.UpperCase = false;
            this.scanControl.ValidColour = System.Drawing.Color.Empty;
            this.scanControl.OnScanEvent += new BarcodeEnabledMaskedTextBox.ScanEvent(DropScanPanel_OnScanEvent);
            this.scanControl.OnBadScanEvent += new BarcodeEnabledMaskedTextBox.ScanEvent(DropScanPanel_OnBadScanEvent);
            this.scanControl.EnterEvent += new BarcodeEnabledMaskedTextBox.EnteredEvent(DropScanPanel_OnScanEnter);
            this.scanControl.TextChanged += new EventHandler(DropScanPanel_TextChanged);

            // key label
            this.lblKey.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.lblKey.Location = new System.Drawing.Point(6, 2);
            this.lblKey.Name = "lblKey";
            this.lblKey.Size = new System.Drawing.Size(50, 20);
        }

        public void SetDropPanelState(bool state)
        {
            this.Visible = state;
            if (this.Visible)
            {
                this.BringToFront();
                // This calls the hiding Focus below, so focus lands in the text box.
                this.Focus();
            }
            else
            {
                this.SendToBack();
            }
        }

        /// <summary>
        /// Sets the focus to the text box
        /// </summary>
        public new void Focus()
        {
            scanControl.Focus();
        }

        void DropScanPanel_Paint(object sender, PaintEventArgs e)
        {
            // Border thickness is 2 units scaled for the display, set separately for the vertical
            // and horizontal lines.
            int borderWidth = Evvinia.Utils.Scale.Width(2);
            int borderHeight = Evvinia.Utils.Scale.Height(2);

            using (Pen borderPen = new Pen(BorderColor, borderWidth))
            {
                // Left
                int x = borderWidth / 2;
                e.Graphics.DrawLine(borderPen, x, 0, x, this.Size.Height);
                // Right
                x = this.Size.Width - borderWidth / 2;
                e.Graphics.DrawLine(borderPen, x, 0, x, this.Size.Height);
            }

            // Top border is obscured by the control.
            // Bottom
            using (Pen borderPen = new Pen(BorderColor, borderHeight))
            {
                int y = this.Size.Height - borderHeight / 2;
                // Runs between the side borders so the corners are not painted twice.
                e.Graphics.DrawLine(borderPen, borderWidth, y, base.Size.Width - borderWidth, y);
            }
        }

        // event redirection
        private void DropScanPanel_OnScanEvent(object source, MNTextBoxEvent e)
        {
            // Each redirect checks for subscribers and passes the original source, the text box,
            // unchanged.
            if (null != OnScanEvent)
                OnScanEvent(source, e);
        }

        private void DropScanPanel_OnBadScanEvent(object source, MNTextBoxEvent e)
        {
            if (null != OnBadScanEvent)
                OnBadScanEvent(source, e);
        }

        private void DropScanPanel_OnScanEnter(object source, MNTextBoxEvent e)
        {
            if (null != EnterEvent)
                EnterEvent(source, e);
        }

        private void DropScanPanel_TextChanged(object source, EventArgs e)
        {
            if (null != TextChanged)
                TextChanged(source, e);
        }

        public string[] GetIdentifierTypes()
        {
            return scanControl.GetIdentifierTypes();
        }

        // Sets a list of complex symbologies
        // e.g. (8452)*2112-*
        public void SetSymbologies(string Symbologies, bool EnableScanner)
        {
            scanControl.SetSymbologies(Symbologies, EnableScanner);
        }

        public void SetScanValidators(InputValidator[] Validators)
        {
            scanControl.SetScanValidators(Validators);
        }
        /// <summary>
        /// The maximum number of characters which can be entered into the text box.
        /// </summary>
        public int MaxFieldLength
        {
            get { return scanControl.MaxFieldLength; }
            set { scanControl.MaxFieldLength = value; }
        }

        // Indicates if the barcode scanner is enabled
        public bool ScannerEnabled { get { return scanControl.ScannerEnabled; } }
    }
}
