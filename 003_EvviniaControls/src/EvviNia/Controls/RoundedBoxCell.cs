/*
 * A cell whose background is a filled rounded rectangle in BoxColor, outlined with an EdgeColor
 * pen, with Roundness used for both corner dimensions. If DrawFunction is set, it is then called
 * with the same Graphics and bounds so callers can paint extra content over the box; the pen is
 * disposed only after that callback returns.
 */
using System;
using System.Drawing;

using Renvaren;
using Renvaren.Controls.AdvancedList;

namespace Evvinia.Controls.Cells
{
    public class RoundedBoxCell : Cell
    {
        private System.Action<System.Drawing.Graphics, System.Drawing.Rectangle> drawFunction;


        public Color BoxColor
        {
            get;
            set;
        }

        public Color EdgeColor
        {
            get;
            set;
        }

        public int Roundness
        {
            get;
            set;
        }

        public Action<Graphics, Rectangle> DrawFunction
        {
            get
            {
                return drawFunction;
            }
            set
            {
                drawFunction = value;
            }
        }



        protected override void DrawBackground(Graphics gr, Rectangle drawbounds)
        {
            using (Pen pen = new Pen(EdgeColor))
            {
                NativeMethods.Graphics.FillRoundedRectangle(gr, pen, BoxColor, drawbounds, new Size(Roundness, Roundness));
                if (DrawFunction != null)
                    DrawFunction(gr, drawbounds);
            }
        }

    }
}
