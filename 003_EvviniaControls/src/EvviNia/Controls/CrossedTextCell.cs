/*
 * A text cell that, after the normal background, strikes through the cell with a diagonal line
 * from bottom-left to top-right, inset 5 pixels, in LineColor (red by default) with a pen width
 * scaled from 2.5.
 */
using System.Drawing;
using Renvaren.Controls.AdvancedList;
using Evvinia.Utils;

namespace Evvinia.Controls
{
    public class CrossedTextCell : TextCell
    {
        public Color LineColor;

        public CrossedTextCell()
        {
            LineColor = Color.Red;
        }

        protected override void DrawBackground(Graphics gr, Rectangle drawbounds)
        {
            base.DrawBackground(gr, drawbounds);
            using (Pen pen = new Pen(LineColor, Scale.HeightF(2.5f)))
            {
                gr.DrawLine(pen, drawbounds.Left + 5, drawbounds.Bottom - 5, drawbounds.Right - 5, drawbounds.Top + 5);
            }
        }
    }
}
