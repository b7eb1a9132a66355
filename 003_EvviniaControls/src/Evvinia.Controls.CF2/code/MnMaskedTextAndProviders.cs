using System;
using System.ComponentModel;
using System.Text.RegularExpressions;
using Renvaren.Controls.MaskedTextBox;
using MaskedTextProvider = Renvaren.Controls.MaskedTextBox.MaskedTextProvider;

namespace Evvinia.Controls
{
    #region Classes

    /// <summary>
    /// The mask provider that enhances <see cref="MaskedTextProvider"/>
    /// Supports regular expression pattern matching
    /// </summary>
    public class MNMaskedProvider : MaskedTextProvider
    {
        #region Constructors

        /// <summary>
        /// Constructor 
        /// Includes a handler for the TextChanged event
        /// </summary>
        public MNMaskedProvider()
        {
            TextChanged += MNTextChanged;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Handle the text changed event
        /// Toggle the appropriate mask preset
        /// Check for corresponding pattern matches
        /// </summary>
        /// <param name="sender">Object where the event handler is attached.</param>
        /// <param name="e">Event data</param>
        private void MNTextChanged(object sender, EventArgs e)
        {
            MaskedTextProvider mskObject = sender as MaskedTextProvider;
            if (mskObject != null)
            {
                this.VerifyString(this.Text);
            }
        }

        /// <summary>
        /// Check if pattern matches regular expression mask
        /// </summary>
        /// <param name="input">Input text for pattern matching</param>
        /// <returns>Whether input matches the pattern</returns>
        public override bool VerifyString(string input)
        {
            if (string.IsNullOrEmpty(this.Mask) || string.IsNullOrEmpty(this.Text)) return true;

            return Regex.Match(input, this.Mask).Success;
        }

        #endregion
    }
    /// <summary>
    /// This component allows textboxes to have both a padding and margin in order to mimic the WPF textbox
    /// </summary>
    public class MNPaddedTextBox : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Lost focus handler
        /// </summary>
        /// <param name="sender">object that raised the event</param>
        /// <param name="e">arguments</param>
        public delegate void MNLostFocus(object sender, EventArgs e);

        /// <summary>
        /// when control stops being focus
        /// </summary>
        public event MNLostFocus OnMNLostFocus;

        /// <summary>
        /// outer panel showing the margin
        /// </summary>
        private System.Windows.Forms.Panel OuterControl;
        /// <summary>
        /// inner panel showing the padding
        /// </summary>
        private System.Windows.Forms.Panel InnerControl;
        /// <summary>
        /// text box holding the text
        /// </summary>
        private System.Windows.Forms.TextBox TextControl;

        /// <summary>
        /// border color
        /// </summary>
        private System.Drawing.Color _margincolor;
        /// <summary>
        /// border color
        /// </summary>
        public System.Drawing.Color MarginColor
        {
            get { return _margincolor; }
            set { _margincolor = value; }
        }
        /// <summary>
        /// border width
        /// </summary>
        public int Margin
        {
            set
            {
                MarginTop = value;
                MarginLeft = value;
                MarginRight = value;
                MarginBottom = value;
            }
        }

        /// <summary>
        /// border width top
        /// </summary>
        private int _margintop;
        /// <summary>
        /// border width top
        /// </summary>
        public int MarginTop
        {
            get { return _margintop; }
            set { _margintop = value; }
        }

        /// <summary>
        /// border width left
        /// </summary>
        private int _marginleft;
        /// <summary>
        /// border width left
        /// </summary>
        public int MarginLeft
        {
            get { return _marginleft; }
            set { _marginleft = value; }
        }

        /// <summary>
        /// border width right
        /// </summary>
        private int _marginright;
        /// <summary>
        /// border width right
        /// </summary>
        public int MarginRight
        {
            get { return _marginright; }
            set { _marginright = value; }
        }

        /// <summary>
        /// border width bottom
        /// </summary>
        private int _marginbottom;
        /// <summary>
        /// border width bottom
        /// </summary>
        public int MarginBottom
        {
            get { return _marginbottom; }
            set { _marginbottom = value; }
        }
        /// <summary>
        /// padding on all 4 sides
        /// </summary>
        public int Padding
        {
            set
            {
                PaddingTop = value;
                PaddingLeft = value;
                PaddingRight = value;
                PaddingBottom = value;
            }
        }

        /// <summary>
        /// padding on the top side
        /// </summary>
        private int _paddingtop;
        /// <summary>
        /// padding on the top side
        /// </summary>
        public int PaddingTop
        {
            get { return _paddingtop; }
            set { _paddingtop = value; }
        }

        /// <summary>
        /// padding on the left side
        /// </summary>
        private int _paddingleft;
        /// <summary>
        /// padding on the left side
        /// </summary>
        public int PaddingLeft
        {
            get { return _paddingleft; }
            set { _paddingleft = value; }
        }

        /// <summary>
        /// padding on the right side
        /// </summary>
        private int _paddingright;
        /// <summary>
        /// padding on the right side
        /// </summary>
        public int PaddingRight
        {
            get { return _paddingright; }
            set { _paddingright = value; }
        }

        /// <summary>
        /// padding on the bottom side
        /// </summary>
        private int _paddingbottom;
        /// <summary>
        /// padding on the bottom side
        /// </summary>
        public int PaddingBottom
        {
            get { return _paddingbottom; }
            set { _paddingbottom = value; }
        }

        /// <summary>
        /// text alignment
        /// </summary>
        private System.Windows.Forms.HorizontalAlignment _textalign;
        /// <summary>
        /// text alignment
        /// </summary>
        public System.Windows.Forms.HorizontalAlignment TextAlign
        {
            get { return _textalign; }
            set { _textalign = value; }
        }

        /// <summary>
        /// constructor
        /// </summary>
        public MNPaddedTextBox()
        {
            Margin = 0;
            Padding = 0;
            OuterControl = new System.Windows.Forms.Panel();
            InnerControl = new System.Windows.Forms.Panel();
            TextControl = new System.Windows.Forms.TextBox();
            InnerControl.Controls.Add(TextControl);
            OuterControl.Controls.Add(InnerControl);
            Controls.Add(OuterControl);

            Paint += new System.Windows.Forms.PaintEventHandler(PaddedTextBox_Paint);
            Resize += new EventHandler(PaddedTextBox_Resize);
            TextControl.KeyDown += new System.Windows.Forms.KeyEventHandler(TextControl_KeyDown);
            TextControl.KeyUp += new System.Windows.Forms.KeyEventHandler(TextControl_KeyUp);
            TextControl.LostFocus += new System.EventHandler(HandleMNLostFocus);
            InnerControl.LostFocus += new System.EventHandler(HandleMNLostFocus);
            OuterControl.LostFocus += new System.EventHandler(HandleMNLostFocus);
        }

        /// <summary>
        /// called when control is destroyed
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            Paint -= new System.Windows.Forms.PaintEventHandler(PaddedTextBox_Paint);
            Resize -= new EventHandler(PaddedTextBox_Resize);
            TextControl.KeyDown -= new System.Windows.Forms.KeyEventHandler(TextControl_KeyDown);
            TextControl.KeyUp -= new System.Windows.Forms.KeyEventHandler(TextControl_KeyUp);
            TextControl.LostFocus -= new System.EventHandler(HandleMNLostFocus);
            InnerControl.LostFocus -= new System.EventHandler(HandleMNLostFocus);
            OuterControl.LostFocus -= new System.EventHandler(HandleMNLostFocus);
            base.Dispose(disposing);
        }

        /// <summary>
        /// highlights all text
        /// </summary>
        public void SelectAll()
        {
            TextControl.Focus();
            TextControl.SelectAll();
        }

        /// <summary>
        /// paint the control
        /// </summary>
        private void PaddedTextBox_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            Reset();
        }

        /// <summary>
        /// called when control resizes
        /// </summary>
        private void PaddedTextBox_Resize(object sender, EventArgs e)
        {
            Reset();
        }

        /// <summary>
        /// called when a key is released
        /// </summary>
        private void TextControl_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            this.Text = TextControl.Text;
            switch (e.KeyCode)
            {
                //select (Enter) key
                case System.Windows.Forms.Keys.Enter:
                    HandleMNLostFocus(sender, e);
                    e.Handled = true;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// called when a key is pressed
        /// </summary>
        private void TextControl_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                //up key
                case System.Windows.Forms.Keys.Up:
                    if (TextControl.SelectionStart <= 0)
                    //the cursor is at the beginning of the text box
                    {
                        HandleMNLostFocus(sender, e);
                        e.Handled = true;
                    }
                    break;
                //down key
                case System.Windows.Forms.Keys.Down:
                    if ((TextControl.SelectionStart + TextControl.SelectionLength) >= TextControl.Text.Length)
                    //the cursor is at the end of the text box
                    {
                        HandleMNLostFocus(sender, e);
                        e.Handled = true;
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// call custom event
        /// </summary>
        private void HandleMNLostFocus(object sender, EventArgs e)
        {
            if (OnMNLostFocus != null)
            {
                OnMNLostFocus(sender, e);
            }
        }

        /// <summary>
        /// reset attributes
        /// </summary>
        private void Reset()
        {
            OuterControl.Height = Height;
            OuterControl.Width = Width;
            OuterControl.BackColor = MarginColor;

            InnerControl.Height = OuterControl.Height - MarginTop - MarginBottom;
            InnerControl.Width = OuterControl.Width - MarginLeft - MarginRight;
            InnerControl.BackColor = this.BackColor;
            InnerControl.Location = new System.Drawing.Point(MarginLeft, MarginTop);

            TextControl.Width = InnerControl.Width - PaddingLeft - PaddingRight;
            TextControl.Font = this.Font;
            bool textReplaced = TextControl.Text != this.Text;
            if (textReplaced)
            {
                TextControl.Text = this.Text;
            }
            TextControl.BorderStyle = System.Windows.Forms.BorderStyle.None;
            TextControl.BackColor = InnerControl.BackColor;
            TextControl.ForeColor = this.ForeColor;
            TextControl.TextAlign = this.TextAlign;
            TextControl.Location = new System.Drawing.Point(PaddingLeft, PaddingTop);

            if (textReplaced)
            {
                TextControl.SelectAll();
            }
        }
    }

    /// <summary>
    /// Arguments to be passed into the textbox's click event
    /// </summary>
    public class MNTextBoxEvent : EventArgs
    {
        /// <summary>
        /// entered text in a textbox control
        /// </summary>
        private String _enteredtext;
        /// <summary>
        /// entered text in a textbox control
        /// </summary>
        public String EnteredText { get { return _enteredtext; } set { _enteredtext = value; } }

        /// <summary>
        /// scanned in barcode
        /// </summary>
        private String _barcode;
        /// <summary>
        /// scanned in barcode
        /// </summary>
        public String BarcodeScanned { get { return _barcode; } set { _barcode = value; } }

        /// <summary>
        /// scanned symbology type
        /// </summary>
        private String _symbology;
        /// <summary>
        /// scanned symbology type
        /// </summary>
        public String SymbologyScanned { get { return _symbology; } set { _symbology = value; } }

        /// <summary>
        /// validation on input
        /// </summary>
        private ValidationResult _validated;
        /// <summary>
        /// validation on input
        /// </summary>
        public ValidationResult Validated { get { return _validated; } set { _validated = value; } }

        /// <summary>
        /// validation results when an invalid character is entered
        /// </summary>
        private System.Collections.Generic.IList<ValidationResult> _validationresults;
        /// <summary>
        /// validation results when an invalid character is entered
        /// </summary>
        public System.Collections.Generic.IList<ValidationResult> ValidationResults { get { return _validationresults; } set { _validationresults = value; } }

        /// <summary>
        /// default constructor
        /// </summary>
        public MNTextBoxEvent() { }

        /// <summary>
        /// constructor used when barcode events are returned
        /// </summary>
        /// <param name="sea">barcode event args</param>
        public MNTextBoxEvent(Evvinia.WindowsCE.ScanningCF2.ScanEventArgs sea)
        {
            this.BarcodeScanned = sea.BarcodeScanned;
            this.SymbologyScanned = sea.SymbologyScanned;
        }
    }
    #endregion
}
