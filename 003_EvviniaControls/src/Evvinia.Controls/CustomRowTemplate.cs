/*
 * A row template that paints an optional coloured outer margin and then a coloured border before
 * the base template draws the row inside both insets. Margin and border are set per side or all at
 * once through the write-only MNMargin and MNBorder.
 */
using System.Drawing;
using Renvaren.Controls.AdvancedList;

namespace Evvinia.Controls
{
    public class CustomRowTemplate : RowTemplate
	{
        public int MNMargin
		{
			set 
			{
				MNMarginTop = value;
				MNMarginRight = value; 
				MNMarginBottom = value; 
				MNMarginLeft = value;
			}
		}
		public int MNMarginTop{get;set;}
		public int MNMarginRight{get;set;}
		public int MNMarginBottom{get;set;}
        public int MNMarginLeft{get;set;}
		public Color MNMarginColor{get;set;}

        public int MNBorder
		{
			set 
			{
				MNBorderTop = value;
				MNBorderRight = value; 
				MNBorderBottom = value; 
				MNBorderLeft = value;
			}
		}
		public int MNBorderTop{get;set;}
        public int MNBorderRight { get; set; }
        public int MNBorderBottom { get; set; }
        public int MNBorderLeft { get; set; }
        public Color MNBorderColor { get; set; }

        public CustomRowTemplate()
        {
        }

		protected override void Draw(
			Graphics gr,
			int xOffset, 
			int yOffset, 
			Row row, 
			int width,  
			int height)
		{
			// The margin is filled and subtracted only when at least one side is positive.
			if(MNMarginTop > 0 || MNMarginRight > 0 || MNMarginLeft > 0 || MNMarginBottom > 0)
			{
				using (Brush brFill = new SolidBrush(MNMarginColor))
				{
					gr.FillRectangle(brFill, new Rectangle(xOffset, yOffset, width, height));
				}
				xOffset += MNMarginLeft;
				yOffset += MNMarginTop;
				height -= (MNMarginBottom + MNMarginTop);
				width -= (MNMarginRight + MNMarginLeft);
			}
			int marginXOffset = xOffset + MNBorderLeft;
			int marginYOffset = yOffset + MNBorderTop;
			int marginWidth = width - (MNBorderLeft + MNBorderRight);
			int marginHeight = height - (MNBorderTop + MNBorderBottom);
			// The border colour is always filled over the area left after the margin, even when
			// every border width is zero. The base draw then covers the inner part.
			using (Brush brFill = new SolidBrush(MNBorderColor))
			{
				gr.FillRectangle(brFill, new Rectangle(xOffset, yOffset, width, height));
			}
			// With offset 0, width 100, margin 2 and border 1 on each side, the base draws at x 3
			// with width 94.
			base.Draw(
				gr, 
				marginXOffset, 
				marginYOffset, 
				row, 
				marginWidth,
				marginHeight);
		}
    }
}
