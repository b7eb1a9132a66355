/*
 * A cell whose background pass draws an outline rectangle in the cell's ForeColor around the draw
 * bounds. It uses a 1-pixel pen when Utils.Scale.Height(1) returns 1 and a 2-pixel pen otherwise.
 * Its Border property always reports BorderType.None and ignores any value assigned to it.
 */
using System.Drawing;

using Renvaren.Controls.AdvancedList;

using Evvinia.Utils;

namespace Evvinia.Controls.Cells
{
    public class CustomBorderCell : Renvaren.Controls.AdvancedList.Cell
    {
        public CustomBorderCell()
        {

        }

        public CustomBorderCell(CustomBorderCell cell)
            : base(cell)
        {
        }

        public override Cell Clone()
        {
            return new CustomBorderCell(this);
        }

        protected override void DrawBackground(Graphics gr, Rectangle drawbounds)
        {
            base.DrawBackground(gr, drawbounds);
            float penSize = ((Utils.Scale.Height(1) == 1) ? 1 : 2);
            using (Pen border = new Pen(ForeColor, penSize))
            {
                gr.DrawRectangle(border, drawbounds.X, drawbounds.Y, drawbounds.Width, drawbounds.Height);
            }

        }

        public override BorderType Border
        {
            get
            {
                return BorderType.None;
            }
            set
            {
            }
        }
    }
}
