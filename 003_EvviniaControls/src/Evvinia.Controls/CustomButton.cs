/*
 * A bordered user control that acts as a dialog button, showing a text label and an optional "[n]"
 * shortcut label in one of three colour states: default, focused and selected. Focus, mouse and
 * keyboard overrides pick the state through Selected, OnFocus and Default. Enter, a click, or the
 * matching digit key copies this button's DialogResult onto the owning form Root. Arrow keys move
 * focus among Root's controls. Root must be non-null before any key or click reaches the control.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Evvinia.Controls
{
	public class CustomButton : System.Windows.Forms.UserControl
	{
        private System.Windows.Forms.Label keyLabel;
        private System.Windows.Forms.Label labelText;
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Both texts are set to the same constructor text. Selected and OnFocus show focus, and
        /// Default shows lostFocus.
        /// </summary>
        string focus;
        string lostFocus;
        System.Windows.Forms.DialogResult bp;
        public System.Windows.Forms.DialogResult DialogResult
        {
            get { return bp; }
            private set { bp = value; }
        }
        /// <summary>
        /// Owning form; it receives the DialogResult and handles arrow-key navigation.
        /// </summary>
        Form Root;
        Size normal;
        Point defPoint;
        Color defFore;
        Color defBack;
        Color fFore;
        Color fBack;
        Color sFore;
        Color sBack;
        int keyNumber;
        /// <summary>
        /// When true, gaining focus shows the selected colours instead of the focus colours.
        /// </summary>
        private bool keySelect;
        private bool keyEnabled = true;

        public CustomButton(Form root, Point point, string text, DialogResult result, Size size, Color defaultBack, Color defaultFore, Color focusBack, Color focusFore, Color selectBack, Color selectFore, int key, bool enableKey)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

            components = new System.ComponentModel.Container();
            this.Controls.Add(labelText);
            this.Controls.Add(keyLabel);

            normal = size;
            labelText.Text = text;
			Root = root;
			lostFocus = text;
			focus = text;

			Enabled = true;
			this.Size = size;
            defPoint = point;
			this.BorderStyle = BorderStyle.FixedSingle;
			this.Location = defPoint;
			defFore = defaultFore;
			defBack = defaultBack;
			this.BackColor= defBack;
			this.ForeColor = defFore;
			fBack = focusBack;
			fFore = focusFore;
			sBack = selectBack;
			sFore = selectFore;
			DialogResult = result;
			keyNumber = key;
            keyEnabled = enableKey;
            // With the key enabled, key 3 shows "[3]"; with it disabled, the key label is empty.
            keyLabel.Text = enableKey ? "[" + key.ToString() + "]" : null;
		}

        public bool KeySelect
		{
			get{ return keySelect;}
			set{keySelect = value;}
		}
        public int KeyButton
        {
            get { return keyNumber; }
        }

		/// <summary>
		/// Maps digit keys 0–9 to keyPress, while numpad digits and all other keys leave it at -1.
		/// The switch and the digit check run on every key, including after Enter.
		/// </summary>
		protected override void OnKeyDown(System.Windows.Forms.KeyEventArgs e) 
		{
			int keyPress = -1;
			switch(e.KeyData) 
			{
				case Keys.Right:
				case Keys.Down:
					// The last three false arguments mean every control is visited, not only tab
					// stops, and focus does not wrap past the ends of Root's control list.
					Root.SelectNextControl(this,true,false,false,false);break;
				case Keys.Left:
				case Keys.Up:
					Root.SelectNextControl(this,false,false,false,false);break;

				case Keys.Enter:
					Selected();
					Refresh();
                    // close the form
					Root.DialogResult = DialogResult;
					break;
				case Keys.D1:
					keyPress = 1;break;
				case Keys.D2:
					keyPress = 2;break;
				case Keys.D3:
					keyPress = 3;break;
				case Keys.D4:
					keyPress = 4;break;
				case Keys.D5:
					keyPress = 5;break;
				case Keys.D6:
					keyPress = 6;break;
				case Keys.D7:
					keyPress = 7;break;
				case Keys.D8:
					keyPress = 8;break;
				case Keys.D9:
					keyPress = 9;break;
				case Keys.D0:
					keyPress = 0;break;
				case Keys.NumPad1:
					break;
				case Keys.NumPad2:
					break;
				case Keys.NumPad3:
					break;
				case Keys.NumPad4:
					break;
				case Keys.NumPad5:
					break;
				case Keys.NumPad6:
					break;
				case Keys.NumPad7:
					break;
				case Keys.NumPad8:
					break;
				case Keys.NumPad9:
					break;
				case Keys.NumPad0:
					break;
			}
			if (keyEnabled)
			{
                // With keyNumber 4, pressing 4 selects this button and sets Root's result.
                // Pressing 7 hands 7 to MessageBoxMN.KeySelect.
                if (keyPress == keyNumber)
                {
                    Selected();
                    Refresh();
                    Root.DialogResult = DialogResult;
                }
                else if (keyPress > -1)
                {
                    MessageBoxMN.KeySelect(keyPress);
                }
			}
			base.OnKeyDown (e);
		}

        /// <summary>
        /// Returns to the focus colours after a press, since OnMouseDown switched to the selected
        /// colours.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            OnFocus();
            base.OnMouseUp(e);        
        }
		/// <summary>
		/// Leaving the control always restores the default colours and text, whatever state it was
		/// in.
		/// </summary>
		protected override void OnLostFocus(EventArgs e) 
		{
            Default();
			Refresh();
			base.OnLostFocus (e);

        }
		protected override void OnGotFocus(EventArgs e) 
		{
			if(keySelect)
			{
				Selected();
				Refresh();
			}
			else
			{
				OnFocus();
			}
			base.OnGotFocus (e);
		}
        protected override void OnMouseDown(MouseEventArgs e)
        {
            Selected();
            base.OnMouseDown(e);
        }
		protected override void OnClick(EventArgs e) 
		{
            Selected();
			// close the form
			Root.DialogResult = DialogResult;
			base.OnClick (e);
		}

        /// <summary>
        /// Focus comes first, so any focus handling runs before the selected colours are applied
        /// and those colours stay visible.
        /// </summary>
        private void Selected()
        {
            Focus();
            labelText.ForeColor = sFore;
            keyLabel.ForeColor = sFore;
            this.BackColor = sBack;
            labelText.Text = focus;
        }

        private void OnFocus()
        {
            this.labelText.ForeColor = fFore;
            this.keyLabel.ForeColor = fFore;
            this.BackColor = fBack;
            labelText.Text = focus;        
        }

        private void Default()
        {
            this.labelText.ForeColor = defFore;
            this.keyLabel.ForeColor = defFore;
            this.BackColor = defBack;
            labelText.Text = lostFocus;
        }

		#region Component Designer generated code
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.keyLabel = new System.Windows.Forms.Label();
            this.labelText = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // keyLabel
            // 
            this.keyLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.keyLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular);
            this.keyLabel.Location = new System.Drawing.Point(3, 10);
            this.keyLabel.Name = "keyLabel";
            this.keyLabel.Size = new System.Drawing.Size(41, 24);
            this.keyLabel.Text = "1";
            this.keyLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelText
            // 
            this.labelText.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.labelText.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular);
            this.labelText.Location = new System.Drawing.Point(40, 10);
            this.labelText.Name = "labelText";
            this.labelText.Size = new System.Drawing.Size(120, 24);
            this.labelText.Text = "Button Text";
            this.labelText.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // CustomButton
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.SystemColors.Info;
            this.Controls.Add(this.labelText);
            this.Controls.Add(this.keyLabel);
            this.Name = "CustomButton";
            this.Size = new System.Drawing.Size(200, 34);
            this.Tag = "";
            this.ResumeLayout(false);
        }
		#endregion
	}
}
