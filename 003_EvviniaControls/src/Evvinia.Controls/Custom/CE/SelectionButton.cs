using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Evvinia.Utils;

namespace Evvinia.Controls
{
    /// <summary>
    /// Selection button represents a button with a large clickable image inside it
    /// </summary>
    public class SelectionButton : Control
    {
        /// <summary>
        /// Enum for which side the hotkey will appear on
        /// </summary>
        public enum HotKeyPosition
        {
            Left,
            Right
        }

        private Boolean buttonDisabled;
        private Boolean hotKeyVisible = true;
        private Color hotkeyDisabledBackColor;
        private Color hotkeyDisabledForeColor;
        private Font hotKeyFont;
        private Char hotKey;
        private Color hotKeyForeColor;
        private Color hotKeyBackColor;
        private IContainer components;
        private HotKeyPosition position;
        private bool isDisposed;


        /// <summary>
        /// Constructor for the button
        /// </summary>
        public SelectionButton()
        {
            this.InitializeComponent();
            hotKey = '0';
            hotKeyForeColor = Color.White;
            hotKeyBackColor = Color.Blue;
            hotkeyDisabledForeColor = Color.LightGray;
            hotkeyDisabledBackColor = Color.DarkGray;
            hotKeyFont = new Font("Tahoma", 8, FontStyle.Italic);
            HotKeyLocation = HotKeyPosition.Right;

            this.Disposed += new EventHandler(SelectionButton_Disposed);
        }

        /// <summary>
        /// Set this to determine which hotkey this button will respond to
        /// </summary>
        public char HotKey
        {
            set
            {
                hotKey = value;
                Invalidate();
            }

            get { return hotKey; }
        }

        /// <summary>
        /// The colour of the backcolour of the hotkey
        /// </summary>
        public Color HotKeyBackColor
        {
            set
            {
                hotKeyBackColor = value;
                Invalidate();
            }

            get { return hotKeyBackColor; }
        }


        /// <summary>
        /// The colour of the forecolour of the hotkey
        /// </summary>
        public Color HotKeyForeColor
        {
            set
            {
                hotKeyForeColor = value;
                if (!this.Disabled)
                {
                    Invalidate();
                }
            }

            get { return hotKeyForeColor; }
        }

        /// <summary>
        /// Whether or not the hotkey should be visible
        /// </summary>
        public Boolean HotKeyVisible
        {
            set
            {
                hotKeyVisible = value;
                Invalidate();
            }

            get { return hotKeyVisible; }
        }

        /// <summary>
        /// Whether or not this button is disabled from being used
        /// </summary>
        public Boolean Disabled
        {
            set
            {
                buttonDisabled = value;
                Invalidate();
            }

            get { return buttonDisabled; }
        }

        /// <summary>
        /// Where the hotkey will appear on the button.
        /// </summary>
        public HotKeyPosition HotKeyLocation
        {
            set
            {
                position = value;
            }
            get { return position; }
        }

        /// <summary>
        /// The colour of the backcolour of the hotkey when disabled
        /// </summary>
        public Color HotKeyDisabledBackColor
        {
            set
            {
                hotkeyDisabledBackColor = value;
                if (Disabled)
                {
                    Invalidate();
                }
            }

            get { return hotkeyDisabledBackColor; }
        }

        /// <summary>
        /// The colour of the forecolour of the hotkey when disabled
        /// </summary>
        public Color HotKeyDisabledForeColor
        {
            set
            {
                hotkeyDisabledForeColor = value;
                if (Disabled)
                {
                    Invalidate();
                }
            }

            get { return hotkeyDisabledForeColor; }
        }

        /// <summary>
        /// Font use when drawing the hotkey
        /// </summary>
        public Font HotKeyFont
        {
            set
            {
                hotKeyFont = value;
                Invalidate();
            }

            get { return hotKeyFont; }
        }

        /// <summary>
        /// Whether or not this button has been disposed
        /// </summary>
        public bool IsDisposed
        {
            set { this.isDisposed = value; }
            get { return this.isDisposed; }
        }

        /// <summary>
        /// Bind the button to the form that it is contained in.
        /// </summary>
        /// <param name="containingForm"></param>
        public void BindForm(Form containingForm)
        {
            if (hotKey != ' ')
            {
                containingForm.KeyDown += new KeyEventHandler(SelectionButton_KeyDown);
                containingForm.KeyPreview = true;
            }
        }

        /// <summary>
        /// Draw the control, not performed on paint, so that 
        /// it can be drawn manually
        /// </summary>
        /// <param name="pe"></param>
        public void Draw(PaintEventArgs pe)
        {
            DrawControl(pe, true);
        }

        #region Protected functions
        /// <summary>
        /// Wehn a key is pressed on the form, process it
        /// and check to see if the hotkey is pressed, calling
        /// the click event
        /// </summary>
        /// <param name="e"></param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (System.Convert.ToChar(e.KeyCode) == this.HotKey && this.Visible)
            {
                this.OnClick(e);

                e.Handled = true;
            }
        }

        /// <summary>
        /// Called when the button is clicked, fires the
        /// registered event
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClick(EventArgs e)
        {
            if (!Disabled)
            {
                base.OnClick(e);
            }
        }

        /// <summary>
        /// Paint the button when needed. 
        /// Will be unused if the Draw is called explicitly
        /// </summary>
        /// <param name="pe"></param>
        protected override void OnPaint(PaintEventArgs pe)
        {
            DrawControl(pe, false);
        }
        #endregion

        #region Events
        /// <summary>
        /// When the form keyup passes down to the button
        /// pass it to the onkeydown to let the button
        /// deal with it as normal
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SelectionButton_KeyDown(object sender, KeyEventArgs e)
        {
            this.OnKeyDown(e);
        }

        private void SelectionButton_Disposed(object sender, EventArgs e)
        {
            this.IsDisposed = true;
        }
        #endregion

        #region Private functions
        /// <summary>
        /// Using the parameters set draw the control
        /// </summary>
        /// <param name="pe"></param>
        /// <param name="usePosition"></param>
        private void DrawControl(PaintEventArgs pe, Boolean usePosition)
        {
            int x = usePosition ? this.Left : 0;
            int y = usePosition ? this.Top : 0;

            Rectangle r = this.ClientRectangle;
            r.X += x;
            r.Y += y;

            //draw backgroundrectangle and rectangle giving off selectable look
            using (SolidBrush backGroundBrush = new SolidBrush(BackColor))
            using (SolidBrush outsideBrush = new SolidBrush(ForeColor))
            using (SolidBrush insideBrush = new SolidBrush(Color.White))
            using (Pen borderPen = new Pen(this.ForeColor, Evvinia.Utils.Scale.Width(1)))
            {
                pe.Graphics.FillRectangle(backGroundBrush, r);


                int iOutlineX = 1 * Evvinia.Utils.Scale.Width(1) + x;
                int iOutlineY = 1 * Evvinia.Utils.Scale.Width(1) + y;
                int iOutlineWidth = this.Width - Evvinia.Utils.Scale.Width(10);
                int iOutlineHeight = this.Height - (Evvinia.Utils.Scale.Width(2) + 1);
                pe.Graphics.DrawRectangle(borderPen, iOutlineX, iOutlineY, iOutlineWidth, iOutlineHeight);

                pe.Graphics.FillRectangle(insideBrush, iOutlineX + 1, iOutlineY + 1, iOutlineWidth - 1, iOutlineHeight - 1);

                SizeF sfTextSize = pe.Graphics.MeasureString(Text, this.Font);

                int availableTextWidth = 0;

                if (this.HotKeyLocation == HotKeyPosition.Left)
                {
                    availableTextWidth = Evvinia.Utils.Scale.Width(4);
                }

                RectangleF textBounds = new RectangleF(Evvinia.Utils.Scale.WidthF(5.0f) + x + availableTextWidth,
                                                       y + (this.Height - sfTextSize.Height) / 2,
                                                       Math.Min(sfTextSize.Width, this.Width - Evvinia.Utils.Scale.WidthF(18.0f)),
                                                       sfTextSize.Height);

                // Name Identifier Display
                pe.Graphics.DrawString(Text, this.Font, outsideBrush, textBounds);
            }

            //draw the hotkey if requiste
            if (hotKeyVisible)
            {
                Color backColor = this.Disabled ? this.HotKeyDisabledBackColor : this.HotKeyBackColor;
                Color foreColor = this.Disabled ? this.HotKeyDisabledForeColor : this.HotKeyForeColor;

                using (SolidBrush backGroundBrush = new SolidBrush(backColor))
                using (SolidBrush foreGroundBrush = new SolidBrush(foreColor))
                {

                    int yP1 = y + Evvinia.Utils.Scale.Height(4);
                    int yP2 = y + this.Height - Evvinia.Utils.Scale.Height(4);
                    int midY = (yP1 + yP2) / 2;

                    int xP_1 = (x + this.Width - Evvinia.Utils.Scale.Width(15));
                    int xP_2 = (x + this.Width - Evvinia.Utils.Scale.Width(5));
                    int xP_3 = (x + this.Width - Evvinia.Utils.Scale.Width(6));
                    int xP_4 = (x + this.Width - Evvinia.Utils.Scale.Width(1));

                    if (this.HotKeyLocation == HotKeyPosition.Left)
                    {
                        xP_1 = x + Evvinia.Utils.Scale.Width(7);
                        xP_2 = x - Evvinia.Utils.Scale.Width(3);
                        xP_3 = x - Evvinia.Utils.Scale.Width(3);
                        xP_4 = x - Evvinia.Utils.Scale.Width(7);
                    }

                    Point[] hotKeyPoints = new Point[]
            {
                new Point(xP_1, yP1),
                new Point(xP_2, yP1),
                new Point(xP_4, midY),
                new Point(xP_3, yP2),
                new Point(xP_1, yP2) 
            };

                    //draw large triangle of selectable image
                    pe.Graphics.FillPolygon(backGroundBrush, hotKeyPoints);

                    //draw text
                    SizeF sfText = pe.Graphics.MeasureString(this.HotKey.ToString(), this.HotKeyFont);

                    float sfTextX = (int)((xP_1 + xP_2 + Evvinia.Utils.Scale.Width(2)) / 2.0) - sfText.Width / 2;
                    float sfTextY = (yP1 + (Height - Evvinia.Utils.Scale.HeightF(8.0f) - sfText.Height) / 2);

                    pe.Graphics.DrawString(this.HotKey.ToString(), this.HotKeyFont, foreGroundBrush, sfTextX, sfTextY);
                }
            }
        }
        #endregion

        #region Components
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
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
            this.components = new System.ComponentModel.Container();
        }
        #endregion
    }
}
