/*
 * Provides two cell types for the AdvancedList control. ArrowCell paints a filled triangle over
 * the base background, pointing in the direction named by the cell's string data. CustomTextCell
 * can swap the base border for a colored frame with a width per side. It paints that frame in
 * DrawContent, shrinks the text area to fit inside it, and shortens long string data from the
 * front, keeping the tail behind an ellipsis. The adjusted bounds and data then go to the base
 * TextCell drawing.
 */
using System;
using Renvaren.Controls.AdvancedList;
using System.Drawing;
using Evvinia.Resources;
using Evvinia.Utils;
using Renvaren.Controls.CommonControls;

namespace Evvinia.Controls
{
	public class ArrowCell : Cell
	{
		/// <summary>
		/// Fill color for the triangle; black unless changed after construction.
		/// </summary>
		public Color ArrowColor;
		
        #region Constructors

        public ArrowCell()
		{
			ArrowColor = Color.Black;
		}

        #endregion

        #region Drawing Functions

        protected override void DrawBackground(Graphics gr, Rectangle drawbounds)
		{
			// The base background is painted first so the arrow lands on top of it.
			base.DrawBackground(gr, drawbounds);
			
			int x = drawbounds.X;
			int y = drawbounds.Y;
			int height = drawbounds.Height;
			int width = drawbounds.Width;
			
			// Calculate mid point;
			int midX = x + (width / 2);
			int midY = y + (height / 2);
			
			// Calculate the points out
			Point[] ps = null;
			
			// A null value or any string other than the four names matches no case, so ps stays
			// null and only the background is drawn.
			switch ((String) CurrentData)
			{
				case "Up":
					// The base runs along the bottom edge and the apex sits at the top center,
					// each inset one pixel; for bounds (0,0,20,10) the points are (1,9), (19,9)
					// and (10,1).
					ps = new Point[]{new Point(x+1,y + (height-1)), new Point(x + (width-1),y + (height-1)), new Point(midX,y+1)};
					break;
				case "Down":
					ps = new Point[]{new Point(x+1,y + 1), new Point(x + (width-1),y + 1), new Point(midX,y + (height-1))};
					break;
				case "Right":
					// The vertical base runs down the left edge and the apex sits at the middle of
					// the right edge.
					ps = new Point[]{new Point(x+1,y + 1),new Point(x + (width-1),midY), new Point(x+1,y + (height-1))};
					break;
				case "Left":
					ps = new Point[]{new Point(x + (width-1),y + 1),new Point(x+1,midY), new Point(x + (width-1), y+ (height-1))};
					break;
			}
			
			if (ps != null)
			{
				// The brush is disposed as soon as the polygon is filled.
				using (Brush br = new SolidBrush(ArrowColor))
				   gr.FillPolygon(br, ps);
			}
		}

        #endregion
    }



    /// <summary>
    /// TextCell that can be customized for the MN enhancements
    /// </summary>
    public class CustomTextCell : TextCell
    {

        #region Constants

        private const bool DefaultMNBorderEnabled = false;
        private const int DefaultMNBorderWidth = 0;
        private const int DefaultMNPrefixWidthLimit = 0;
        private const int DefaultMNPrefixCharLimit = 0;
        private const string DefaultMNEllipsis = "...";

        #endregion

        #region Variables

        bool mnBorder;

        Color mnBorderColor;

        int mnBorderWidthTop;
        int mnBorderWidthRight;
        int mnBorderWidthBottom;
        int mnBorderWidthLeft;

        int mnPrefixWidthLimit;
        int mnPrefixCharLimit;
        string mnEllipsis;

        #endregion

        #region Properties

        public bool MNBorder
        {
            get { return mnBorder; }
            set { mnBorder = value; }
        }

        public Color MNBorderColor
        {
            get { return mnBorderColor; }
            set { mnBorderColor = value; }
        }

        /// <summary>
        /// Write-only shortcut that gives all four sides the same width.
        /// </summary>
        public int MNBorderWidth
        {
            set
            {
                MNBorderWidthTop = value;
                MNBorderWidthRight = value;
                MNBorderWidthBottom = value;
                MNBorderWidthLeft = value;
            }
        }

        public int MNBorderWidthTop
        {
            get { return mnBorderWidthTop; }
            set { mnBorderWidthTop = value; }
        }

        public int MNBorderWidthRight
        {
            get { return mnBorderWidthRight; }
            set { mnBorderWidthRight = value; }
        }

        public int MNBorderWidthBottom
        {
            get { return mnBorderWidthBottom; }
            set { mnBorderWidthBottom = value; }
        }

        public int MNBorderWidthLeft
        {
            get { return mnBorderWidthLeft; }
            set { mnBorderWidthLeft = value; }
        }

        public int MNPrefixWidthLimit
        {
            get { return mnPrefixWidthLimit; }
            set { mnPrefixWidthLimit = value; }
        }

        public int MNPrefixCharLimit
        {
            get { return mnPrefixCharLimit; }
            set { mnPrefixCharLimit = value; }
        }

        public string MNEllipsis
        {
            get { return mnEllipsis; }
            set { mnEllipsis = value; }
        }

        #endregion

        #region Constructors

        public CustomTextCell()
            : base()
        {
            MNBorder = DefaultMNBorderEnabled;

            // Every side starts at width 0, so turning on MNBorder alone shows no frame until
            // widths are set.
            MNBorderWidth = DefaultMNBorderWidth;

            MNPrefixWidthLimit = DefaultMNPrefixWidthLimit;
            MNPrefixCharLimit = DefaultMNPrefixCharLimit;

            MNEllipsis = DefaultMNEllipsis;
        }

        #endregion

        #region Drawing Functions

        protected override void DrawBorder(Graphics gr, Rectangle drawbounds)
        {
            // With MNBorder on, the base border is skipped because DrawContent paints the frame
            // instead.
            if (!MNBorder)
            {
                base.DrawBorder(gr, drawbounds);
            }
        }

        protected override void DrawContent(Graphics gr, Rectangle drawbounds, object data)
        {
            if (MNBorder)
            {
                // The inner rectangle is the bounds minus the side widths; for bounds (0,0,100,20)
                // and width 2 on every side it is (2,2,96,16).
                int X = MNBorderWidthLeft + drawbounds.X;
                int Y = MNBorderWidthTop + drawbounds.Y;
                int Width = drawbounds.Width - (MNBorderWidthLeft + MNBorderWidthRight);
                int Height = drawbounds.Height - (MNBorderWidthBottom + MNBorderWidthTop);

                using (Brush br1 = new SolidBrush(MNBorderColor))
                {
                    using (Brush br2 = new SolidBrush(this.BackColor))
                    {
                        // The whole cell is filled with the border color and then the inner area
                        // with BackColor, so the color shows only in the margin band.
                        gr.FillRectangle(br1, new Rectangle(drawbounds.X, drawbounds.Y, drawbounds.Width, drawbounds.Height));
                        gr.FillRectangle(br2, new Rectangle(X, Y, Width, Height));
                    }
                }

                // drawbounds is a struct parameter, so only this call's copy changes, and the base
                // lays the text out inside the frame.
                drawbounds.Location = new Point(X, Y);
                drawbounds.Size = new Size(Width, Height);
            }

            // Prefix Ellapising
            if (MNPrefixWidthLimit > 0 && data != null && data is string)
            {
                string str = (string)data;
                float fullWidth = gr.MeasureString(str, this.TextFont).Width;
                // Trimming happens only when the measured width in the cell's font exceeds the
                // limit.
                if (fullWidth > MNPrefixWidthLimit)
                {
                    float ratio = ((float)MNPrefixWidthLimit) / fullWidth;

                    int fullLength = str.Length;
                    // Characters are kept in proportion to the width ratio. For 40 characters
                    // measuring 200 against a limit of 100, the ratio is 0.5 and 20 characters are
                    // kept. Since 40 - 20 > 3, the result is the ellipsis followed by the last 20
                    // characters.
                    int newLength = (int)(fullLength * ratio);
                    // If trimming would drop no more characters than the ellipsis adds, the text
                    // is left whole.
                    if (fullLength - newLength > MNEllipsis.Length)
                    {
                        // MNPrefixCharLimit sets a minimum number of kept characters, capped at
                        // the full length.
                        newLength = Math.Min(fullLength, Math.Max(MNPrefixCharLimit, newLength));
                        str = str.Substring(fullLength - newLength, newLength);
                        data = string.Format("{0}{1}", MNEllipsis, str);
                    }
                }
            }

            base.DrawContent(gr, drawbounds, data);
        }

        #endregion

    }
}
