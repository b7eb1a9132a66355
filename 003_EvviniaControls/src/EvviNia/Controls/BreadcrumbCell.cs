/*
 * Two custom cells for the Renvaren advanced list. BreadcrumbCell turns its data into a list of
 * trail items and measures every label. It then draws each item as a filled arrow followed by its
 * text, left to right. When the row is too wide it shifts the whole row left so the last items
 * stay visible, and it clips whatever falls left of the cell. Trail interfaces can add a
 * background box or override the text colour per item. ImageOrTextCell draws an Image scaled to
 * fit inside configurable borders at the cell's alignment, and hands any other data to the normal
 * text cell drawing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

using Renvaren.Controls.AdvancedList;

using Evvinia.ControlInterfaces;

namespace Evvinia.Controls
{
    public class BreadcrumbCell : Cell
    {
        public BreadcrumbCell()
        {
            // These sizes are unscaled; DrawContent passes them through Utils.Scale before use.
            this.ArrowHeight = 9;
            this.ArrowWidth = 5;
            this.ArrowColour = Color.Black;
            this.TextFont = new Font("Tahoma", 8, FontStyle.Regular);
            this.TextColour = Color.Black;
            this.SelectedTextColour = Color.White;
            this.TextLeftPadding = 3;
            this.ItemSpacing = 3;

            this.Selected = false;
        }

        /// <summary>
        /// Copy constructor used by Clone; TextFont is copied by reference, so the clone and the
        /// original share one Font object.
        /// </summary>
        public BreadcrumbCell(BreadcrumbCell other)
            : base(other)
        {
            this.ArrowHeight = other.ArrowHeight;
            this.ArrowWidth = other.ArrowWidth;
            this.ArrowColour = other.ArrowColour;
            this.TextFont = other.TextFont;
            this.TextColour = other.TextColour;
            this.SelectedTextColour = other.SelectedTextColour;
            this.TextLeftPadding = other.TextLeftPadding;
            this.ItemSpacing = other.ItemSpacing;

            this.Selected = other.Selected;
        }

        public int ArrowHeight
        {
            get;
            set;
        }

        public int ArrowWidth
        {
            get;
            set;
        }

        public Color ArrowColour
        {
            get;
            set;
        }

        public Font TextFont
        {
            get;
            set;
        }

        /// <summary>
        /// Stored in the base cell's ForeColor, so changing either one changes the other; it is the
        /// text colour used when Selected is false.
        /// </summary>
        public Color TextColour
        {
            get { return base.ForeColor; }
            set { base.ForeColor = value; }
        }

        public Color SelectedTextColour
        {
            get;
            set;
        }

        public int TextLeftPadding
        {
            get;
            set;
        }

        public int ItemSpacing
        {
            get;
            set;
        }

        /// <summary>
        /// Only chooses between TextColour and SelectedTextColour in DrawString; an IColourTrail
        /// item's own colour wins either way.
        /// </summary>
        public bool Selected
        {
            get;
            set;
        }

        public override Cell Clone()
        {
            return new BreadcrumbCell(this);
        }

        protected override void DrawContent(Graphics gr, Rectangle drawbounds, object data)
        {
            var x = drawbounds.X;
            var y = drawbounds.Y;
            var width = drawbounds.Width;
            // height is the arrow height and may be lowered inside the drawing loop; once lowered,
            // it stays lowered for every later item.
            var height = Utils.Scale.Height(this.ArrowHeight);
            var arrowWidth = Utils.Scale.Width(this.ArrowWidth);
            var stringPadding = Utils.Scale.Width(this.TextLeftPadding);
            var spacing = Utils.Scale.Width(this.ItemSpacing);

            var currentPos = x;

            // Null or unrecognised data gives an empty list, in which case nothing is drawn.
            var itemList = ParseInputData(data);

            if (itemList.Count > 0)
            {
                int size = itemList.Count;

                // Text sizes are measured once here and reused in the drawing pass, so totalWidth
                // and the drawn positions agree.
                var sizes = new SizeF[size];

                var totalWidth = 0;

                for (int i = 0; i < size; i++)
                {
                    var item = itemList[i];
                    var textSize = gr.MeasureString(item.Display, this.TextFont);
                    sizes[i] = textSize;

                    // Each item takes arrow, padding, truncated text width and spacing; the
                    // spacing after the last item is counted too.
                    totalWidth += arrowWidth + stringPadding + (int)textSize.Width + spacing;
                }

                // When the row overflows, the start moves left by the excess so the right end
                // fits: width 100 and totalWidth 130 start at x minus 30, and those first 30
                // pixels are cut against Bounds.X in DrawArrow and DrawString.
                if (totalWidth > width)
                {
                    var delta = totalWidth - width;
                    currentPos -= delta;
                }

                for (int i = 0; i < size; i++)
                {
                    var arrowX = currentPos;
                    var arrowY = y;
                    var arrowItem = itemList[i];
                    var arrowTextSize = sizes[i];

                    var textX = currentPos + arrowWidth + stringPadding;
                    var textY = y;
                    var textHeight = (int)arrowTextSize.Height;
                    var textWidth = (int)arrowTextSize.Width;

                    // An arrow taller than the text is shrunk to the text height; otherwise it is
                    // centred vertically, e.g. text 13 high and arrow 9 gives an offset of 2.
                    if (height > textHeight)
                    {
                        height = textHeight;
                    }
                    else
                    {
                        var heightDifference = textHeight - height;
                        var delta = heightDifference / 2;
                        arrowY += delta;
                    }

                    DrawArrow(arrowX, arrowY, height, arrowWidth, gr);
                    DrawString(arrowItem, textX, textY, textHeight, textWidth, gr);
                    // Advances by the same amount the measuring loop counted for this item.
                    currentPos += arrowWidth + stringPadding + textWidth + spacing;
                }
            }
        }

        /// <summary>
        /// Order of tests matters: covariance makes string and ITrail sequences also
        /// IEnumerable&lt;object&gt;, so the specific cases are tried first. Strings are wrapped in
        /// SimpleTrail; in a mixed object sequence any item that is neither a string nor an ITrail
        /// is skipped.
        /// </summary>
        private static List<ITrail> ParseInputData(object data)
        {
            var list = new List<ITrail>();

            if (data != null)
            {
                if (data is string)
                {
                    list.Add(new SimpleTrail((string)data));
                }
                else if (data is IEnumerable<string>)
                {
                    list.AddRange((((IEnumerable<string>)(data)).Select((d) => { return new SimpleTrail(d); })).Cast<ITrail>());
                }
                else if (data is ITrail)
                {
                    list.Add((ITrail)data);
                }
                else if (data is IEnumerable<ITrail>)
                {
                    list.AddRange((IEnumerable<ITrail>)data);
                }
                else if (data is IEnumerable<object>)
                {
                    foreach (var item in (IEnumerable<object>)data)
                    {
                        if (item is string)
                        {
                            list.Add(new SimpleTrail((string)item));
                        }
                        else if (item is ITrail)
                        {
                            list.Add((ITrail)item);
                        }
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// Fills a right-pointing triangle with its base at x and its tip at x+w, halfway down h.
        /// The part left of the cell's Bounds.X is cut by moving the base right and narrowing w,
        /// which keeps the tip in place; if nothing remains, nothing is drawn.
        /// </summary>
        private void DrawArrow(int x, int y, int h, int w, Graphics gr)
        {
            var boundX = this.Bounds.X;
            if (x < boundX)
            {
                w -= boundX - x;
                x = boundX;
            }

            if (w > 0)
            {
                var middle = y + (h / 2);

                var arrow = new Point[] { new Point(x, y), new Point(x + w, middle), new Point(x, y + h) };

                using (Brush arrowColour = new SolidBrush(this.ArrowColour))
                {
                    gr.FillPolygon(arrowColour, arrow);
                }
            }
        }

        private void DrawString(ITrail trail, int x, int y, int h, int w, Graphics gr)
        {
            var boundX = this.Bounds.X;
            // Text that starts left of the cell is treated as overflow: its box is narrowed to the
            // visible part, leading characters are dropped to fit, and it is right-aligned so the
            // end of the label stays in view.
            var isRightAligned = x < boundX;

            var format = new StringFormat(StringFormatFlags.NoWrap);

            var previousTextData = trail.Display;

            if (isRightAligned)
            {
                w -= boundX - x;
                x = boundX;

                previousTextData = TrimStringData(previousTextData, w, gr);
                format.Alignment = StringAlignment.Far;
            }



            if (w > 0)
            {
                // An IBoxedTrail gets a background rectangle one pixel wider on each side than the
                // text box.
                var boxedTrail = trail as IBoxedTrail;

                if (boxedTrail != null)
                {
                    using (Brush bgColour = new SolidBrush(boxedTrail.BackColour))
                    {
                        gr.FillRectangle(bgColour, x - 1, y, w + 2, h);
                    }
                }

                var textColour = Selected ? this.SelectedTextColour : this.TextColour;

                var colourTrail = trail as IColourTrail;

                // An IColourTrail's ForeColour overrides both the normal and the selected colour.
                if (colourTrail != null)
                    textColour = colourTrail.ForeColour;

                using (Brush fontColour = new SolidBrush(textColour))
                {
                    gr.DrawString(previousTextData, this.TextFont, fontColour, new RectangleF(x, y, w, h), format);
                }
            }
        }

        /// <summary>
        /// Drops leading characters one at a time, re-measuring with TextFont, until the rest is no
        /// wider than target. At least one character is always removed, even if data already fits;
        /// a target of 0 or less gives an empty string.
        /// </summary>
        private string TrimStringData(string data, int target, Graphics gr)
        {
            if (target <= 0)
                return string.Empty;

            int width;

            do
            {
                data = data.Remove(0, 1);
                width = (int)gr.MeasureString(data, this.TextFont).Width;
            }
            while (width > target);

            return data;
        }
    }

    /// <summary>
    /// Shows an Image when the data is one, otherwise behaves as a TextCell.
    /// </summary>
    public class ImageOrTextCell : TextCell
    {
        public ImageOrTextCell()
        {
        }

        public ImageOrTextCell(ImageOrTextCell cell)
            : base(cell)
        {
        }

        public override Cell Clone()
        {
            return new ImageOrTextCell(this);
        }

        /// <summary>
        /// Write-only shortcut that sets all four border widths to the same value.
        /// </summary>
        public int ImageBorderWidth
        {
            set
            {
                this.ImageBorderWidthTop = value;
                this.ImageBorderWidthRight = value;
                this.ImageBorderWidthBottom = value;
                this.ImageBorderWidthLeft = value;
            }
        }

        public int ImageBorderWidthTop
        {
            get;
            set;
        }

        public int ImageBorderWidthRight
        {
            get;
            set;
        }

        public int ImageBorderWidthBottom
        {
            get;
            set;
        }

        public int ImageBorderWidthLeft
        {
            get;
            set;
        }

        protected override void DrawContent(Graphics gr, Rectangle drawbounds, object data)
        {
            var image = data as Image;
            if (image != null)
            {
                // Rectangle is a struct, so shrinking drawbounds by the borders affects only this
                // call.
                drawbounds.X += this.ImageBorderWidthLeft;
                drawbounds.Y += this.ImageBorderWidthTop;
                drawbounds.Width -= this.ImageBorderWidthLeft + this.ImageBorderWidthRight;
                drawbounds.Height -= this.ImageBorderWidthTop + this.ImageBorderWidthBottom;

                var resizeWidth = ((float)drawbounds.Width / image.Width);
                var resizeHeight = ((float)drawbounds.Height / image.Height);
                // Uses the smaller ratio so the whole image fits while keeping its aspect: a
                // 100x50 area and a 200x50 image give ratios 0.5 and 1.0, so the image is drawn at
                // 100x25.
                var resizeAmount = (resizeHeight < resizeWidth) ? resizeHeight : resizeWidth;

                var width = (int)(image.Width * resizeAmount);
                var height = (int)(image.Height * resizeAmount);

                int posX;
                // Top, Center and Bottom centre the image horizontally, the right-hand alignments
                // put it against the right edge, and everything else starts at the left.
                switch (this.Alignment)
                {
                    case Alignment.Top:
                    case Alignment.Center:
                    case Alignment.Bottom:
                        posX = drawbounds.X + Math.Abs((drawbounds.Width - width) / 2);
                        break;
                    case Alignment.TopRight:
                    case Alignment.Right:
                    case Alignment.BottomRight:
                        posX = drawbounds.Right - width;
                        break;
                    case Alignment.TopLeft:
                    case Alignment.Left:
                    case Alignment.BottomLeft:
                    default:
                        posX = drawbounds.X;
                        break;
                }

                int posY;
                // Same idea vertically: Left, Center and Right centre it, the bottom alignments
                // put it on the bottom edge, and the rest at the top.
                switch (this.Alignment)
                {
                    case Alignment.Left:
                    case Alignment.Center:
                    case Alignment.Right:
                        posY = drawbounds.Y + Math.Abs((drawbounds.Height - height) / 2);
                        break;
                    case Alignment.BottomLeft:
                    case Alignment.Bottom:
                    case Alignment.BottomRight:
                        posY = drawbounds.Bottom - height;
                        break;
                    case Alignment.TopLeft:
                    case Alignment.Top:
                    case Alignment.TopRight:
                    default:
                        posY = drawbounds.Y;
                        break;
                }

                var imageDrawArea = new Rectangle(posX, posY, width, height);
                // The source rectangle is the whole image in pixels, so the image is only scaled,
                // not cropped.
                gr.DrawImage(image, imageDrawArea, new Rectangle(0, 0, image.Width, image.Height), GraphicsUnit.Pixel);
            }
            else
            {
                // Data that is not an Image falls back to the base TextCell drawing.
                base.DrawContent(gr, drawbounds, data);
            }
        }
    }
}
