/*
 * Records stylus strokes as lists of points in client coordinates: a press starts a stroke, moves
 * extend it and a release ends it. DrawStrokes paints them on screen, over a gradient or BackColor
 * and under an optional border. It also paints them into the bitmap that Save encodes, scaled from
 * ClientSize to ImageSize and turned by 180 degrees when UpSideDown is set.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using Renvaren.Controls.OutlookControls;

namespace Evvinia.CEApp.Forms
{
    /// <summary>
    /// The signature pad: strokes drawn with the stylus in ForeColor, saved as a PNG of ImageSize (turned round
    /// when the signature was written on the upside-down screen).
    /// </summary>
    public class IM2Ink : Control
    {
        /// <summary>
        /// Every stroke holds at least one point, since OnMouseDown adds one when it creates the
        /// stroke.
        /// </summary>
        private readonly List<List<Point>> strokes = new List<List<Point>>();
        /// <summary>
        /// This is the stroke being drawn; it is null between a release and the next press, so
        /// moves without a press add nothing.
        /// </summary>
        private List<Point> currentStroke;
        private BorderStyle borderStyle = BorderStyle.None;
        private bool showBackground;

        public IM2Ink()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            PenWidth = 1F;
            // ImageSize starts as the control's size at construction, and nothing here follows
            // later resizes; Save falls back to ClientSize only when a dimension is zero or less.
            ImageSize = Size;
        }

        public BorderStyle BorderStyle
        {
            get { return borderStyle; }
            set { borderStyle = value; Invalidate(); }
        }

        public GradientColor GradientBackColor { get; set; }

        /// <summary>
        /// The size of the saved signature image.
        /// </summary>
        public Size ImageSize { get; set; }

        public float PenWidth { get; set; }

        public int ScrollBarHeight { get; set; }

        public int ScrollBarWidth { get; set; }

        public bool ShowBackground
        {
            get { return showBackground; }
            set { showBackground = value; Invalidate(); }
        }

        /// <summary>
        /// True when the signature is written with the screen turned round (for the customer).
        /// </summary>
        public bool UpSideDown { get; set; }

        /// <summary>
        /// A single tap counts as a stroke, so it makes the pad non-empty.
        /// </summary>
        public bool IsEmpty
        {
            get { return strokes.Count == 0; }
        }

        public void Clear()
        {
            strokes.Clear();
            // Dropping the current stroke stops a move during a press after Clear from adding to a
            // list that is no longer drawn.
            currentStroke = null;
            Invalidate();
        }

        /// <summary>
        /// Shows the pad's background behind the strokes.
        /// </summary>
        public void ShowBackImage()
        {
            ShowBackground = true;
        }

        /// <summary>
        /// The signature as PNG bytes, with the width and height of the image.
        /// </summary>
        public byte[] Save(out int width, out int height)
        {
            Size size = ImageSize.Width > 0 && ImageSize.Height > 0 ? ImageSize : ClientSize;
            width = size.Width;
            height = size.Height;
            using (var bitmap = new Bitmap(width, height, PixelFormat.Format32bppArgb))
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    // Only BackColor is used behind the saved strokes; the gradient background is
                    // never saved.
                    g.Clear(BackColor);
                    g.SmoothingMode = SmoothingMode.AntiAlias;
                    // Example: ClientSize 200x100 and ImageSize 400x200 give sx and sy of 2; the
                    // scale applies first, so the point (10,20) lands at (20,40), or at (380,160)
                    // when UpSideDown is set.
                    float sx = ClientSize.Width > 0 ? (float)width / ClientSize.Width : 1F;
                    float sy = ClientSize.Height > 0 ? (float)height / ClientSize.Height : 1F;
                    if (UpSideDown)
                    {
                        g.TranslateTransform(width, height);
                        g.RotateTransform(180F);
                    }
                    g.ScaleTransform(sx, sy);
                    DrawStrokes(g);
                }
                using (var stream = new MemoryStream())
                {
                    bitmap.Save(stream, ImageFormat.Png);
                    return stream.ToArray();
                }
            }
        }

        private void DrawStrokes(Graphics g)
        {
            using (var pen = new Pen(ForeColor, PenWidth) { StartCap = LineCap.Round, EndCap = LineCap.Round, LineJoin = LineJoin.Round })
            {
                foreach (List<Point> stroke in strokes)
                {
                    // A tap has one point, which DrawLines can't draw, so it becomes a dot
                    // PenWidth across, centred on that point.
                    if (stroke.Count == 1)
                        g.FillEllipse(new SolidBrush(ForeColor), stroke[0].X - PenWidth / 2, stroke[0].Y - PenWidth / 2, PenWidth, PenWidth);
                    else if (stroke.Count > 1)
                        g.DrawLines(pen, stroke.ToArray());
                }
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // A disabled pad starts no stroke, so later moves are ignored too.
            if (!Enabled)
                return;
            currentStroke = new List<Point> { e.Location };
            strokes.Add(currentStroke);
            Invalidate();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (currentStroke != null)
            {
                currentStroke.Add(e.Location);
                Invalidate();
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            currentStroke = null;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            // The gradient is used only when requested and when its start color isn't fully
            // transparent. A transparent end color falls back to the start color, and a zero-size
            // client area gets a 1x1 brush rectangle.
            if (showBackground && GradientBackColor != null && GradientBackColor.StartColor.A > 0)
            {
                using (var brush = new LinearGradientBrush(ClientRectangle.Width > 0 && ClientRectangle.Height > 0 ? ClientRectangle : new Rectangle(0, 0, 1, 1),
                    GradientBackColor.StartColor, GradientBackColor.EndColor.A > 0 ? GradientBackColor.EndColor : GradientBackColor.StartColor, LinearGradientMode.Vertical))
                    g.FillRectangle(brush, ClientRectangle);
            }
            else
            {
                g.Clear(BackColor);
            }

            g.SmoothingMode = SmoothingMode.AntiAlias;
            DrawStrokes(g);

            // The border is drawn last so strokes can't cover it; Fixed3D draws inset and any
            // other style draws solid.
            if (borderStyle != BorderStyle.None)
                ControlPaint.DrawBorder(g, ClientRectangle, ForeColor, borderStyle == BorderStyle.Fixed3D ? ButtonBorderStyle.Inset : ButtonBorderStyle.Solid);
        }
    }
}
