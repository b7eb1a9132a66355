/*
 * An image cell for the advanced list that gets its image for each row from a caller-supplied
 * converter. When MNBorder is on, it draws its own per-side border and inner margin instead of the
 * base border. It then scales the image to fit the remaining area, keeping aspect ratio, and
 * places it by the cell's Alignment. If the data is not an image, it can fall back to an
 * ImageListEx entry.
 */
using System;

using System.Drawing;

using Renvaren.Controls.AdvancedList;

namespace Evvinia.Controls
{
    public class CustomImageCell : ImageCell
    {
        /// <summary>
        /// Called by GetImage with the current row. It must be assigned before the cell draws.
        /// </summary>
        public System.Converter<BoundRow, Image> GetImageAdapter;
		///Border Parameters
		///Border Parameters
		///Border Parameters
		private const bool DefaultMNBorderEnabled = false;
        private bool mnBorderEnabled;
        public bool MNBorder
        {
            get { return mnBorderEnabled; }
            set { mnBorderEnabled = value; }
        }

		
        private Color borderColor;
        public Color MNBorderColor
        {
            get { return borderColor; }
            set { borderColor = value; }
        }

		private const int DefaultMNBorderWidth = 0;
		/// <summary>
		/// Write-only shortcut that gives all four side widths the same value.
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
        private int borderWidthTop;
        public int MNBorderWidthTop
		{
			get { return borderWidthTop; }
			set { borderWidthTop = value; }
		}
        private int borderWidthRight;
        public int MNBorderWidthRight
		{
			get { return borderWidthRight; }
			set { borderWidthRight = value; }
		}

        private int borderWidthBottom;
        public int MNBorderWidthBottom
		{
			get { return borderWidthBottom; }
			set { borderWidthBottom = value; }
		}

        private int borderWidthLeft;
        public int MNBorderWidthLeft
		{
			get { return borderWidthLeft; }
			set { borderWidthLeft = value; }
		}
		
		///Margin Parameters
		///Margin Parameters
		///Margin Parameters
		private const int DefaultMNMarginSize = 0;
        private int mnMarginSize;
        /// <summary>
        /// Unscaled inner gap between the border and the image. It is scaled through
        /// Evvinia.Utils.Scale when drawn.
        /// </summary>
        public int MNMarginSize
        {
            get { return mnMarginSize; }
            set { mnMarginSize = value; }
        }

        private Font textFont;
        public Font TextFont
        {
            get { return textFont; }
            set { textFont = value; }
        }

        private Renvaren.Controls.AdvancedList.Alignment imageAlignment;
        public Renvaren.Controls.AdvancedList.Alignment ImageAlignment
        {
            get { return imageAlignment; }
            set { imageAlignment = value; }
        }


        public CustomImageCell()
        {
            // borders
            MNBorder = CustomImageCell.DefaultMNBorderEnabled;
            MNBorderColor = Color.Black;
            MNBorderWidth = DefaultMNBorderWidth;
			MNMarginSize = CustomImageCell.DefaultMNMarginSize;
        }

        protected override Image GetImage(object data)
        {
            // The data argument is ignored. The image comes only from the adapter, given
            // CurrentRow cast to BoundRow, which is null if the row is not a BoundRow.
            return GetImageAdapter((this.CurrentRow as BoundRow));
        }

        public Image ByColumnName(BoundRow row)
        {
            return null;
        } // ByColumnName()

        /// <summary>
        /// The base border is drawn only when the custom border is off, so the two borders never
        /// overlap.
        /// </summary>
        protected override void DrawBorder(Graphics gr, Rectangle drawbounds)
        {
            if (!mnBorderEnabled)
            {
                base.DrawBorder(gr, drawbounds);
            }
        }

        protected override void DrawContent(Graphics gr, Rectangle drawbounds, object data)
        {
            // Fills the whole cell with the border colour and then the inset area with BackColor,
            // leaving a frame. With bounds 0,0,100×50 and 2 on each side, the inner area is
            // 2,2,96×46.
            if (MNBorder)
            {
                int x = MNBorderWidthLeft + drawbounds.X;
                int y = MNBorderWidthTop + drawbounds.Y;
                int width = (drawbounds.Width - (MNBorderWidthLeft + MNBorderWidthRight));
                int height = (drawbounds.Height - (MNBorderWidthBottom + MNBorderWidthTop));
                using (Brush brFill = new SolidBrush(MNBorderColor))
                {
                    gr.FillRectangle(brFill, new Rectangle(drawbounds.X, drawbounds.Y, drawbounds.Width, drawbounds.Height));
                }
                using (Brush brFill = new SolidBrush(this.BackColor))
                {
                    gr.FillRectangle(brFill, new Rectangle(x, y, width, height));
                }
                // The image area shrinks by the scaled margin on every side, e.g. a scaled margin
                // of 3 turns 96×46 into 90×40.
                drawbounds.Location = new Point(x + Evvinia.Utils.Scale.Width(MNMarginSize), y + Evvinia.Utils.Scale.Height(MNMarginSize));
                drawbounds.Size = new Size(width - 2 * Evvinia.Utils.Scale.Width(MNMarginSize), height - 2 * Evvinia.Utils.Scale.Height(MNMarginSize));
            }
            // Falls back to the ImageListIndex entry only when the data is not already an image
            // and the list is an ImageListEx with at least one image.
            if (!(data is Image) && this.ImageList != null && this.ImageList is Renvaren.Controls.ImageListEx)
            {
                Renvaren.Controls.ImageListEx imglist = (Renvaren.Controls.ImageListEx)this.ImageList;
                if (imglist.Images.Count > 0)
                    data = imglist.Images[this.ImageListIndex];
            }
            if (data is Image)
            {
                Image img = data as Image;
                // Uses the smaller ratio so the whole image fits. For a 200×100 image in 96×46,
                // the ratios are 0.48 and 0.46, so 0.46 gives 92×46.
                float hMulti = (float)drawbounds.Width / (float)img.Width;
                float vMulti = (float)drawbounds.Height / (float)img.Height;
                float multi = vMulti < hMulti ? vMulti : hMulti;
                int width = (int)(img.Width * multi);
                int height = (int)(img.Height * multi);
                int x;
                switch (this.Alignment)
                {
                    case Renvaren.Controls.AdvancedList.Alignment.TopCenter:
                    case Renvaren.Controls.AdvancedList.Alignment.MiddleCenter:
                    case Renvaren.Controls.AdvancedList.Alignment.BottomCenter:
                        // Centres horizontally, e.g. (96 − 92) / 2 = 2 pixels in from the left.
                        x = drawbounds.X + (Math.Abs(drawbounds.Width - width) / 2);
                        break;
                    case Renvaren.Controls.AdvancedList.Alignment.TopRight:
                    case Renvaren.Controls.AdvancedList.Alignment.MiddleRight:
                    case Renvaren.Controls.AdvancedList.Alignment.BottomRight:
                        x = drawbounds.Right - width;
                        break;
                    case Renvaren.Controls.AdvancedList.Alignment.TopLeft:
                    case Renvaren.Controls.AdvancedList.Alignment.MiddleLeft:
                    case Renvaren.Controls.AdvancedList.Alignment.BottomLeft:
                    default:
                        x = drawbounds.X;
                        break;
                }
                int y;
                switch (this.Alignment)
                {
                    case Renvaren.Controls.AdvancedList.Alignment.MiddleLeft:
                    case Renvaren.Controls.AdvancedList.Alignment.MiddleCenter:
                    case Renvaren.Controls.AdvancedList.Alignment.MiddleRight:
                        y = drawbounds.Y + (Math.Abs(drawbounds.Height - height) / 2);
                        break;
                    case Renvaren.Controls.AdvancedList.Alignment.BottomLeft:
                    case Renvaren.Controls.AdvancedList.Alignment.BottomCenter:
                    case Renvaren.Controls.AdvancedList.Alignment.BottomRight:
                        y = drawbounds.Bottom - height;
                        break;
                    case Renvaren.Controls.AdvancedList.Alignment.TopLeft:
                    case Renvaren.Controls.AdvancedList.Alignment.TopCenter:
                    case Renvaren.Controls.AdvancedList.Alignment.TopRight:
                    default:
                        y = drawbounds.Y;
                        break;
                }
                Rectangle rect = new Rectangle(x, y, width, height);
                // An image disposed before drawing is silently skipped, leaving the background
                // already painted.
                try
                {
                    gr.DrawImage(img, rect, new Rectangle(0, 0, img.Width, img.Height), GraphicsUnit.Pixel);
                }
                catch (ObjectDisposedException)
                {
                    // do nothing
                }
            }
        }
  	}
}
