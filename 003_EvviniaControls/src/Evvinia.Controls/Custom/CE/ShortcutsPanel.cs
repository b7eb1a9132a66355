/*
 * Turns three picture boxes into on-screen keys. Pressing one sends a key-down for its assigned
 * Keys value through Input.SendKeyDown, and releasing it sends the key-up. While pressed, the
 * picture box shrinks to reveal the coloured label behind it as a border. A button does nothing
 * while its key is Keys.None, which each key field holds until its property is set. BarcodeEnabled
 * ties the middle button to Keys.Print with the scan image, or clears it back to the bitmap kept
 * by SetMiddleImage. InitializeComponent must run first, as the constructor does, because the
 * other members use the controls it creates.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Evvinia.NativeMethods;
using Evvinia.Utils;
using System.Drawing;

namespace Evvinia.Controls
{
    /// <summary>
    /// Panel of three on-screen shortcut buttons that send key presses.
    /// </summary>
    public class ShortcutsPanel : UserControl
    {

        /// <summary>
        /// Image put back on the middle button when the barcode is disabled; null until
        /// SetMiddleImage is called, which leaves that picture box showing no image.
        /// </summary>
        private Bitmap middleBackBitmap;
        private IContainer components;
        /// <summary>
        /// Each picture box has a label of the same bounds behind it. The picture boxes are added
        /// to Controls before the labels, so they sit in front and hide the label until a press
        /// shrinks them.
        /// </summary>
        private PictureBox pbLeftBtn;
        private PictureBox pbMiddleBtn;
        private PictureBox pbRightBtn;
        private Label lblLeftBorder;
        private Label lblMiddleBorder;
        private Label lblRightBorder;
        /// <summary>
        /// Keys sent by the three buttons. Keys.None, the default zero value, disables a button, so
        /// a press neither resizes it nor sends input.
        /// </summary>
        private Keys left;
        private Keys right;
        private Keys middle;

        #region Public properties
        /// <summary>
        /// The left key to send on the shortcuts press.
        /// To disable the shortcut just send <see cref="Keys.None"/>
        /// </summary>
        public Keys LeftKey
        {
            get { return left; }
            set
            {
                left = value;
            }
        }

        /// <summary>
        /// The right key to send on the shortcuts press.
        /// To disable the shortcut just send <see cref="Keys.None"/>
        /// </summary>
        public Keys RightKey
        {
            get
            {
                return right;
            }
            set
            {
                right = value;
            }
        }

        /// <summary>
        /// The middle key to send on the shortcuts press.
        /// To disable the shortcut just send <see cref="Keys.None"/>
        /// </summary>
        public Keys MiddleKey
        {
            get { return middle; }
            set
            {
                middle = value;
            }
        }
        #endregion
        #region Constructors
        public ShortcutsPanel()
        {
            InitializeComponent();

            //set the background to the generic color of the shortcut buttons
            pbLeftBtn.Image = Resources.ShortcutImages.BackShortcut;

            // Only the side buttons get the generic image here; the middle one stays blank until
            // SetMiddleImage or BarcodeEnabled gives it one.
            this.pbRightBtn.Image = Resources.ShortcutImages.BackShortcut;
        }
        #endregion

        /// <summary>
        /// The colour of the background of the control
        /// </summary>
        public Color BackgroundColour
        {
            get { return BackColor; }
            set { this.BackColor = value; }
        }

        /// <summary>
        /// The colour of the borders of the buttons
        /// </summary>
        public Color ButtonBorderColour
        {
            // Reads the left border only; the setter keeps all three labels the same colour, so
            // this one stands for all.
            get { return this.lblLeftBorder.BackColor; }
            set
            {
                this.lblLeftBorder.BackColor = value;
                this.lblRightBorder.BackColor = value;
                this.lblMiddleBorder.BackColor = value;
            }
        }

        /// <summary>
        /// If the barcode is enabled or not, if enabled the
        /// print key is mapped to the middle shortcuts key
        /// otherwise it is set to nothing (and the barcode scan
        /// image taken off)
        /// </summary>
        /// <param name="enabled"></param>
        public void BarcodeEnabled(Boolean enabled)
        {
            if (enabled)
            {
                this.MiddleKey = Keys.Print;

                //show barcode scanner image because all is correct
                this.pbMiddleBtn.Image = Resources.ShortcutImages.ScanShortcut;
            }
            else
            {
                //disable the middle shortut buttons and remove the image
                this.MiddleKey = Keys.None;
                // Falls back to the bitmap from SetMiddleImage, or to no image if that was never
                // called.
                this.pbMiddleBtn.Image = this.middleBackBitmap;
            }
        }

        /// <summary>
        /// Set the middle user image bitmap
        /// </summary>
        /// <param name="bitmap"></param>
        public void SetMiddleImage(Bitmap bitmap)
        {
            this.middleBackBitmap = bitmap;
            // Shown at once, so calling this while the barcode is enabled replaces the scan image
            // until BarcodeEnabled runs again.
            this.pbMiddleBtn.Image = this.middleBackBitmap;
        }

        #region Event handlers

        private void LeftBtnMouseDown(object sender, MouseEventArgs e)
        {
            if (this.LeftKey != Keys.None)
            {
                // Shrinks the button by 4 on each axis and shifts it 2 right and 2 down: 48x77 at
                // (2,0) becomes 44x73 at (4,2), leaving a 2-pixel strip of lblLeftBorder visible
                // on every side.
                this.pbLeftBtn.Size = new System.Drawing.Size(Evvinia.Utils.Scale.Width(44), Evvinia.Utils.Scale.Height(73));
                this.pbLeftBtn.Location = new System.Drawing.Point(Evvinia.Utils.Scale.Width(4), Evvinia.Utils.Scale.Height(2));

                // The key stays down for as long as the button is held; the matching key-up comes
                // only from the MouseUp handler.
                Evvinia.NativeMethods.Input.SendKeyDown(this.LeftKey);
            }
        }

        private void LeftBtnMouseUp(object sender, MouseEventArgs e)
        {
            if (this.LeftKey != Keys.None)
            {
                // Restores the button to its designer bounds, covering its border label again.
                this.pbLeftBtn.Size = new System.Drawing.Size(Evvinia.Utils.Scale.Width(48), Evvinia.Utils.Scale.Height(77));
                this.pbLeftBtn.Location = new System.Drawing.Point(Evvinia.Utils.Scale.Width(2), 0);


                Evvinia.NativeMethods.Input.SendKeyUp(this.LeftKey);
            }
        }

        private void RightBtnMouseDown(object sender, MouseEventArgs e)
        {
            if (this.RightKey != Keys.None)
            {
                this.pbRightBtn.Size = new System.Drawing.Size(Evvinia.Utils.Scale.Width(44), Evvinia.Utils.Scale.Height(73));
                // Same 2-pixel inset as the left button: 48x77 at (190,0) becomes 44x73 at
                // (192,2).
                this.pbRightBtn.Location = new System.Drawing.Point(Evvinia.Utils.Scale.Width(192), Evvinia.Utils.Scale.Height(2));


                Evvinia.NativeMethods.Input.SendKeyDown(this.RightKey);
            }
        }

        private void RightBtnMouseUp(object sender, MouseEventArgs e)
        {
            if (this.RightKey != Keys.None)
            {
                this.pbRightBtn.Size = new System.Drawing.Size(Evvinia.Utils.Scale.Width(48), Evvinia.Utils.Scale.Height(77));
                this.pbRightBtn.Location = new System.Drawing.Point(Evvinia.Utils.Scale.Width(190), 0);


                Evvinia.NativeMethods.Input.SendKeyUp(this.RightKey);
            }
        }

        private void MiddleBtnMouseDown(object sender, MouseEventArgs e)
        {
            if (this.MiddleKey != Keys.None)
            {
                // Middle button inset: 136x77 at (52,0) becomes 132x73 at (54,2).
                this.pbMiddleBtn.Size = new System.Drawing.Size(Evvinia.Utils.Scale.Width(132), Evvinia.Utils.Scale.Height(73));
                this.pbMiddleBtn.Location = new System.Drawing.Point(Evvinia.Utils.Scale.Width(54), Evvinia.Utils.Scale.Height(2));

                Evvinia.NativeMethods.Input.SendKeyDown(this.MiddleKey);
            }
        }

        private void MiddleBtnMouseUp(object sender, MouseEventArgs e)
        {
            if (this.MiddleKey != Keys.None)
            {
                this.pbMiddleBtn.Size = new System.Drawing.Size(Evvinia.Utils.Scale.Width(136), Evvinia.Utils.Scale.Height(77));
                this.pbMiddleBtn.Location = new System.Drawing.Point(Evvinia.Utils.Scale.Width(52), 0);


                Evvinia.NativeMethods.Input.SendKeyUp(this.MiddleKey);
            }
        }
        #endregion

        #region Class generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed resources are freed only when disposing is true; base.Dispose then disposes
            // the picture boxes and labels held in Controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.pbLeftBtn = new System.Windows.Forms.PictureBox();
            this.pbMiddleBtn = new System.Windows.Forms.PictureBox();
            this.pbRightBtn = new System.Windows.Forms.PictureBox();
            this.lblLeftBorder = new System.Windows.Forms.Label();
            this.lblMiddleBorder = new System.Windows.Forms.Label();
            this.lblRightBorder = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // pbLeftBtn
            // 
            this.pbLeftBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.pbLeftBtn.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(128)), ((System.Byte)(192)), ((System.Byte)(255)));
            this.pbLeftBtn.Location = new System.Drawing.Point(2, 0);
            this.pbLeftBtn.Name = "pbLeftBtn";
            this.pbLeftBtn.Size = new System.Drawing.Size(48, 77);
            this.pbLeftBtn.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pbLeftBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.LeftBtnMouseDown);
            this.pbLeftBtn.MouseUp += new System.Windows.Forms.MouseEventHandler(this.LeftBtnMouseUp);
            // 
            // pbMiddleBtn
            // 
            this.pbMiddleBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.pbMiddleBtn.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(192)), ((System.Byte)(255)));
            this.pbMiddleBtn.Location = new System.Drawing.Point(52, 0);
            this.pbMiddleBtn.Name = "pbMiddleBtn";
            this.pbMiddleBtn.Size = new System.Drawing.Size(136, 77);
            this.pbMiddleBtn.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pbMiddleBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MiddleBtnMouseDown);
            this.pbMiddleBtn.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MiddleBtnMouseUp);
            // 
            // pbRightBtn
            // 
            this.pbRightBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.pbRightBtn.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(128)), ((System.Byte)(255)), ((System.Byte)(128)));
            this.pbRightBtn.Location = new System.Drawing.Point(190, 0);
            this.pbRightBtn.Name = "pbRightBtn";
            this.pbRightBtn.Size = new System.Drawing.Size(48, 77);
            this.pbRightBtn.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pbRightBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.RightBtnMouseDown);
            this.pbRightBtn.MouseUp += new System.Windows.Forms.MouseEventHandler(this.RightBtnMouseUp);
            // 
            // lblLeftBorder
            // 
            this.lblLeftBorder.BackColor = System.Drawing.Color.Red;
            this.lblLeftBorder.Location = new System.Drawing.Point(2, 0);
            this.lblLeftBorder.Name = "lblLeftBorder";
            this.lblLeftBorder.Size = new System.Drawing.Size(48, 77);
            // 
            // lblMiddleBorder
            // 
            this.lblMiddleBorder.BackColor = System.Drawing.Color.Red;
            this.lblMiddleBorder.Location = new System.Drawing.Point(52, 0);
            this.lblMiddleBorder.Name = "lblMiddleBorder";
            this.lblMiddleBorder.Size = new System.Drawing.Size(136, 77);
            // 
            // lblRightBorder
            // 
            this.lblRightBorder.BackColor = System.Drawing.Color.Red;
            this.lblRightBorder.Location = new System.Drawing.Point(190, 0);
            this.lblRightBorder.Name = "lblRightBorder";
            this.lblRightBorder.Size = new System.Drawing.Size(48, 77);
            // 
            // ShortcutsPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96, 96);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.pbRightBtn);
            this.Controls.Add(this.pbMiddleBtn);
            this.Controls.Add(this.pbLeftBtn);
            this.Controls.Add(this.lblLeftBorder);
            this.Controls.Add(this.lblMiddleBorder);
            this.Controls.Add(this.lblRightBorder);
            this.Name = "ShortcutsPanel";
            this.Size = new System.Drawing.Size(240, 77);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
