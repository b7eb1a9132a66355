/*
 * Draws a title strip on its own: border lines, the main text, and optional secondary text on the
 * right that is shortened when forced and too wide. All drawing happens in _OnPaint. When
 * UpSideDown is set, OnPaint renders into an off-screen bitmap and rotates it 180 degrees, and
 * OnMouseUp mirrors click coordinates so they match the unrotated text rectangles that _OnPaint
 * records. Resize, mouse-down and click all call Dock. Dock resets size and position from
 * headerWidth (taken from the parent when CheckParent is set) and the scaled header height,
 * placing the strip at the top of the parent, or at the bottom when flipped.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Evvinia.Utils;

namespace Evvinia.Controls
{
    /// <summary>
    /// Each property setter that affects appearance calls Invalidate, so a change shows on the next
    /// paint.
    /// </summary>
    public class ScreenHeader : System.Windows.Forms.UserControl, IScreenHeader
    {
        /// <summary>If true, check if parent has changed size and allign to it</summary>
        public bool CheckParent { get { return ForceCheckParent; } set { ForceCheckParent = value; } }

        /// <summary>
        /// Plain delegate properties rather than events. OnMouseUp calls them when the release
        /// point lies inside the text rectangle recorded at the last paint.
        /// </summary>
        public EventHandler OnTextClicked { get; set; }
        public EventHandler OnSecondaryTextClicked { get; set; }
        private int headerHeight;
        private int headerWidth;
        private int borderWidth;
        private Color borderColor;
        private bool ForceCheckParent;
        private bool allowMixed;
        private bool upSideDown = false;
        private Font secondaryTextFont;
        private Rectangle textRec;
        private Rectangle secondaryTextRec;
        private string secondaryText;
        private Bitmap surface;
        private const int SideBorders = 2;
        private const int TopBorder = 2;
        private const int BottomBorder = 2;
        private bool showBottomBorder = true;
        private bool forceSecondaryText = false;
        private Bitmap rotate;
        private System.ComponentModel.IContainer components;

        public ScreenHeader()
        {
            InitializeComponent();
            FurtherInitialisations();
        }
        #region properties
        public bool UpSideDown
        {
            get { return upSideDown; }
            set
            {
                upSideDown = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Returns the control's own height, not Top+Height as the inherited Control.Bottom does.
        /// </summary>
        public int Bottom
        {
            get { return this.Size.Height; }
        }

        public int BorderWidth
        {
            get { return borderWidth; }
            set
            {
                borderWidth = value;
                this.Invalidate();
            }
        }

        public bool ShowBottomBorder
        {
            get { return showBottomBorder; }
            set
            {
                showBottomBorder = value;
                this.Invalidate();
            }
        }

        public Color BorderColor
        {
            get { return borderColor; }
            set
            {
                borderColor = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Drawing and docking use this width, not the control's current Width; Dock overwrites it
        /// with the parent's width only when CheckParent is true.
        /// </summary>
        public int HeaderWidth
        {
            get { return headerWidth; }
            set
            {
                headerWidth = value;
                this.Invalidate();
            }
        }

        public int HeaderHeight
        {
            get { return headerHeight; }
            set
            {
                headerHeight = value;
                this.Invalidate();
            }
        }

        public bool AllowMixedCase
        {
            get { return allowMixed; }
            set
            {
                allowMixed = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// An empty stored title reads back as "&lt;TITLE&gt;". The setter upper-cases the value
        /// unless AllowMixedCase is already true, so turning that flag on later does not restore
        /// the original casing, and setting null with the flag off throws when ToUpper is called.
        /// </summary>
        public new string Text
        {
            get
            {
                if (string.IsNullOrEmpty(base.Text))
                {
                    return "<TITLE>";
                }
                return base.Text;
            }
            set
            {
                base.Text = AllowMixedCase ? value : value.ToUpper();
                this.Invalidate();
            }
        }

        /// <summary>
        /// No Invalidate is called here, so the change shows only on the next repaint.
        /// </summary>
        public bool ForceSecondaryText
        {
            get { return forceSecondaryText; }
            set { forceSecondaryText = value; }
        }

        public string SecondaryText
        {
            get { return secondaryText; }
            set
            {
                secondaryText = value;
                this.Invalidate();
            }
        }

        private void FurtherInitialisations()
        {
            // A logical height; every use passes it through Scale.Height together with the 2-pixel
            // top and bottom borders.
            HeaderHeight = 25;
            this.BackColor = SystemColors.Info;
            secondaryTextFont = new Font("Tahoma", 8, FontStyle.Regular);
            this.TabStop = false;

        }
        #endregion

        private void OnPaint(object sender, PaintEventArgs e)
        {
            if (!UpSideDown)
            {
                _OnPaint(e);
                return;
            }
            // The bitmaps are kept between paints and rebuilt only when the control size no longer
            // matches them.
            if (surface == null || surface.Width != Width || surface.Height != Height)
            {
                if (surface != null) surface.Dispose();
                surface = new Bitmap(Width, Height);
            }
            if (rotate == null || rotate.Width != Width || rotate.Height != Height)
            {
                if (rotate != null) rotate.Dispose();
                rotate = new Bitmap(Width, Height);
            }
            Graphics gfx = Graphics.FromImage(surface);
            Rectangle rect = new Rectangle(0, 0, Width, Height);
            PaintEventArgs pea = new PaintEventArgs(gfx, rect);

            SolidBrush brush = new SolidBrush(BackColor);
            gfx.FillRectangle(brush, rect);
            brush.Dispose();

            // Paints the normal image into the off-screen surface, after filling it with the back
            // colour, then rotates it 180 degrees into the second bitmap and draws that onto the
            // screen.
            _OnPaint(pea);
            Evvinia.Utils.Image.RotateImage(180, surface, rotate);
            e.Graphics.DrawImage(rotate, 0, 0);
            gfx.Dispose();
        }

        private void _OnPaint(PaintEventArgs e)
        {
            // The full strip height, for example 25+2+2=29 at a scale of 1. It is used both for
            // the lines and for vertical centring of the text.
            int newHeight = Evvinia.Utils.Scale.Height(HeaderHeight + TopBorder + BottomBorder);
            // Each pen is centred on its line, so every line is offset by half the pen width; a
            // 2-pixel top line drawn at y=1 covers rows 0 and 1.
            int thisBorder = Evvinia.Utils.Scale.Height(TopBorder) / 2;

            using (Pen borderPen = new Pen(BorderColor, Evvinia.Utils.Scale.Height(TopBorder)))
            {
                // Top left to right corner
                e.Graphics.DrawLine(borderPen, 0, thisBorder, headerWidth, thisBorder);
            }

            thisBorder = Evvinia.Utils.Scale.Height(SideBorders) / 2;
            using (Pen borderPen = new Pen(BorderColor, Evvinia.Utils.Scale.Height(SideBorders)))
            {
                // Left border
                e.Graphics.DrawLine(borderPen, thisBorder, 0, thisBorder, newHeight);
            }

            using (Pen borderPen = new Pen(BorderColor, Evvinia.Utils.Scale.Height(SideBorders)))
            {
                // Right border
                e.Graphics.DrawLine(borderPen, headerWidth - thisBorder, 0, headerWidth - thisBorder, newHeight);
            }


            thisBorder = Evvinia.Utils.Scale.Height(BottomBorder) / 2;
            if (ShowBottomBorder)
            {
                using (Pen borderPen = new Pen(BorderColor, Evvinia.Utils.Scale.Height(BottomBorder)))
                {
                    // Bottom border
                    e.Graphics.DrawLine(borderPen, 0, newHeight - thisBorder, headerWidth, newHeight - thisBorder);
                }
            }
            else
            {
                // Without a bottom border, a back-colour line is drawn between the side borders,
                // covering the bottom 2 pixels so stacked controls join without a seam.
                using (Pen borderPen = new Pen(this.BackColor, Evvinia.Utils.Scale.Height(BottomBorder)))
                {
                    // Cover 2 pixel border for multiple control zones
                    e.Graphics.DrawLine(borderPen, Evvinia.Utils.Scale.Height(SideBorders), newHeight - thisBorder, headerWidth - Evvinia.Utils.Scale.Height(SideBorders), newHeight - thisBorder);
                }
            }

            using (Brush textBrush = new SolidBrush(this.ForeColor))
            {
                Font font = this.Font;
                SizeF size = e.Graphics.MeasureString(Text, font);

                // Centres the title horizontally: with HeaderWidth 240 and a text width of 100 it
                // starts at x=70. Convert.ToInt16 rounds the float to the nearest value.
                int headerWidthCenter = Convert.ToInt16(HeaderWidth / 2 - (size.Width / 2));
                int headerHeightCenter = Convert.ToInt16(newHeight / 2 - (size.Height / 2));

                if (!string.IsNullOrEmpty(SecondaryText))
                {
                    int gap = Evvinia.Utils.Scale.Width(4) + borderWidth;
                    SizeF sizeSmall;
                    string shownText = secondaryText;
                    bool fit = SecondaryTextFits(shownText, size, e.Graphics, out sizeSmall);
                    // Only when forcing is on: ShortenText cuts the text to its first word plus
                    // one letter ("Northern Line" becomes "Northern L"). The loop then drops one
                    // character before each measurement, until the text fits or becomes empty.
                    if (!fit && ForceSecondaryText)
                    {
                        shownText = ShortenText(shownText);
                        while (!fit && shownText.Length > 0)
                        {
                            shownText = shownText.Substring(0, shownText.Length - 1);
                            fit = SecondaryTextFits(shownText, size, e.Graphics, out sizeSmall);
                        }
                    }
                    if (fit)
                    {
                        // When the secondary text is shown, the title moves from the centre to the
                        // left gap, and the secondary text is right-aligned the same gap from the
                        // right edge.
                        headerWidthCenter = gap;

                        int x = Convert.ToInt32(HeaderWidth - (sizeSmall.Width + gap));
                        int y = Convert.ToInt16(newHeight / 2 - (sizeSmall.Height / 2));
                        e.Graphics.DrawString(shownText, secondaryTextFont, textBrush, x, y);
                        secondaryTextRec = new Rectangle(x, 0, (int)sizeSmall.Width, newHeight);
                    }
                    else
                    {
                        headerWidthCenter = Convert.ToInt16(HeaderWidth / 2 - (size.Width / 2));
                        // A zero-size rectangle contains no point, so secondary-text clicks are
                        // ignored while that text is hidden.
                        secondaryTextRec = new Rectangle(0, 0, 0, 0);
                    }
                }
                else
                {
                    headerWidthCenter = Convert.ToInt16(HeaderWidth / 2 - (size.Width / 2));
                    secondaryTextRec = new Rectangle(0, 0, 0, 0);
                }
                e.Graphics.DrawString(Text, font, textBrush, headerWidthCenter, headerHeightCenter);
                textRec = new Rectangle(headerWidthCenter, 0, (int)size.Width, newHeight);
            }
        }

        private bool SecondaryTextFits(string secondaryText, SizeF mainTextSize, Graphics gfx, out SizeF secondaryTextSize)
        {
            int gap = Evvinia.Utils.Scale.Width(4) + borderWidth;

            secondaryTextSize = gfx.MeasureString(secondaryText, secondaryTextFont);
            // The text fits only if both widths together stay strictly below the header width
            // minus a gap (4 scaled pixels plus borderWidth) on each side.
            return secondaryTextSize.Width + mainTextSize.Width < HeaderWidth - 2 * gap;
        }

        private string ShortenText(string LongBrand)
        {
            // Only a space after the first character counts, so text with no space, or that starts
            // with one, comes back unchanged.
            if (LongBrand.IndexOf(" ") > 0)
                LongBrand = LongBrand.Substring(0, Math.Min(LongBrand.IndexOf(" ") + 2, LongBrand.Length));

            return LongBrand;
        }

        private void OnResize(object sender, EventArgs e)
        {
            Dock();
        }

        private void ParentDimensions()
        {
            if (CheckParent && Parent != null)
            {
                headerWidth = Parent.Width;
            }
        }
        
        /// <summary>
        /// Refreshes the width first, then sets the size. The strip sits at the origin normally;
        /// when flipped it is placed at the bottom of the parent, and only if a parent exists.
        /// </summary>
        private void Dock()
        {
            ParentDimensions();
            if (!UpSideDown)
            {
                this.Location = new Point(0, 0);
                this.Size = new Size(headerWidth, Evvinia.Utils.Scale.Height(HeaderHeight + TopBorder + BottomBorder));
                return;
            }
            this.Size = new Size(headerWidth, Evvinia.Utils.Scale.Height(HeaderHeight + TopBorder + BottomBorder));
            if (Parent != null)
                this.Location = new Point(0, Parent.Height - Evvinia.Utils.Scale.Height(HeaderHeight + TopBorder + BottomBorder));
        }

        private void OnMouseDown(object sender, MouseEventArgs e)
        {
            Dock();
        }

        private void OnMouseUp(object sender, MouseEventArgs e)
        {
            // The recorded rectangles are in unrotated coordinates, so a flipped click is mirrored
            // first; with Width 240, a release at x=10 is tested at x=229.
            int hitX = UpSideDown ? Width - 1 - e.X : e.X;
            int hitY = UpSideDown ? Height - 1 - e.Y : e.Y;

            // The title rectangle is checked first, so where the two rectangles overlap, only
            // OnTextClicked is called.
            if (textRec.Contains(hitX, hitY))
            {
                if (OnTextClicked != null)
                {
                    OnTextClicked(sender, e);
                }
            }
            else
            {
                if (secondaryTextRec.Contains(hitX, hitY))
                {
                    if (OnSecondaryTextClicked != null)
                    {
                        OnSecondaryTextClicked(sender, e);
                    }
                }
            }
        }

        private void OnClicked(object sender, EventArgs e)
        {
            Dock();
        }

        /// <summary>
        /// The cached bitmaps are freed and set to null whatever the disposing flag is, so a later
        /// paint would rebuild them.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (surface != null)
            {
                surface.Dispose();
                surface = null;
            }
            if (rotate != null)
            {
                rotate.Dispose();
                rotate = null;
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets the default bold Tahoma 9 font and connects the paint, click, mouse and resize
        /// handlers that drive drawing and docking.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ScreenHeader
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.SystemColors.Info;
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.Name = "ScreenHeader";
            this.Size = new System.Drawing.Size(240, 25);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.OnPaint);
            this.Click += new System.EventHandler(this.OnClicked);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnMouseDown);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnMouseUp);
            this.Resize += new System.EventHandler(this.OnResize);
            this.ResumeLayout(false);
        }
    }
}
