/*
 * An image cell with a single fixed border that reads integer data as a percentage and fills that
 * share of the width from the left in ForeColor, e.g. width 200 and value 37 fill 74 pixels;
 * non-integer data draws nothing.
 */
using System.Drawing;
using Renvaren.Controls.AdvancedList;
namespace Evvinia.Controls
{
    public class ProgressBarCell : ImageCell
    {
        public ProgressBarCell()
        {
            Border = BorderType.FixedSingle;

        }


        protected override void DrawContent(Graphics gr, Rectangle drawbounds, object data)
        {
            if (data is int)
            {
                int value = (int)data;
                int newSize = (int)((drawbounds.Width * value) / 100);
                using (Brush progressBorder = new SolidBrush(ForeColor))
                {
                    gr.FillRectangle(progressBorder, drawbounds.Left, drawbounds.Top, newSize, drawbounds.Height);

                }
            }



        }
    }
}
