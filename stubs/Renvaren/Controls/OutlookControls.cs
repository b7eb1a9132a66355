// Stand-in for Renvaren.Controls.OutlookControls (ImageButton, GradientColor, Alignment): a button that draws an
// image (normal and pressed) with borders, painted in OnPaint.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Renvaren.Controls.OutlookControls
{
	/// <summary>Where the image sits in the button (numbered from 1: the designer code's 5 is the centre).</summary>
	public enum Alignment
	{
		TopLeft = 1, TopCenter = 2, TopRight = 3,
		MiddleLeft = 4, MiddleCenter = 5, MiddleRight = 6,
		BottomLeft = 7, BottomCenter = 8, BottomRight = 9
	}

	/// <summary>A background of up to four colours (start, two middle, end).</summary>
	public class GradientColor
	{
		public GradientColor()
		{
			StartColor = MiddleColor1 = MiddleColor2 = EndColor = Color.Transparent;
		}

		public Color StartColor { get; set; }
		public Color MiddleColor1 { get; set; }
		public Color MiddleColor2 { get; set; }
		public Color EndColor { get; set; }
	}

	public class ImageButton : Control, System.ComponentModel.ISupportInitialize
	{
		bool pressed;
		bool initializing;

		/// <summary>Designer code brackets its settings with BeginInit/EndInit; the button is drawn once at the end.</summary>
		public void BeginInit() { initializing = true; }

		public void EndInit()
		{
			initializing = false;
			Invalidate();
		}

		public ImageButton()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.Selectable | ControlStyles.SupportsTransparentBackColor, true);
			ImageAlignment = Alignment.MiddleCenter;
			ImageIndexDefault = -1;
			ImageIndexPressed = -1;
			BorderColor = Color.Empty;
			FocusedBorderColor = Color.Empty;
			PressedBackColor = Color.Empty;
			PressedBorderColor = Color.Empty;
		}

		public bool AutoFocus { get; set; }
		public bool Checked { get { return isChecked; } set { isChecked = value; Invalidate(); } }
		bool isChecked;
		public Color BorderColor { get; set; }
		public Color FocusedBorderColor { get; set; }
		public Color PressedBackColor { get; set; }
		public Color PressedBorderColor { get; set; }
		public Alignment ImageAlignment { get; set; }
		public Image ImageDefault { get { return imageDefault; } set { imageDefault = value; Invalidate(); } }
		Image imageDefault;
		public Image ImagePressed { get; set; }
		public Image ImageVgaDefault { get; set; }
		public Image ImageVgaPressed { get; set; }
		public ImageList ImageList { get; set; }
		public int ImageIndexDefault { get; set; }
		public int ImageIndexPressed { get; set; }
		/// <summary>Scale the image to the button (not above MaxStretchImageSize when that is set).</summary>
		public bool StretchImage { get; set; }
		public Size MaxStretchImageSize { get; set; }
		public Size VistaButtonInflate { get; set; }

		bool Down { get { return pressed || isChecked; } }

		Image CurrentImage
		{
			get
			{
				bool vga = false;
				Image img = null;
				if (Down) img = (vga ? ImageVgaPressed : null) ?? ImagePressed ?? FromList(ImageIndexPressed);
				if (img == null) img = (vga ? ImageVgaDefault : null) ?? ImageDefault ?? FromList(ImageIndexDefault);
				if (img == null) img = ImageVgaDefault;
				return img;
			}
		}

		Image FromList(int index)
		{
			if (ImageList == null || index < 0 || index >= ImageList.Images.Count) return null;
			return ImageList.Images[index];
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (AutoFocus && CanFocus) Focus();
			pressed = true;
			Invalidate();
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			pressed = false;
			Invalidate();
		}

		protected override void OnGotFocus(EventArgs e) { base.OnGotFocus(e); Invalidate(); }
		protected override void OnLostFocus(EventArgs e) { base.OnLostFocus(e); Invalidate(); }

		protected override void OnPaint(PaintEventArgs e)
		{
			if (initializing) return;
			Graphics g = e.Graphics;
			Rectangle r = ClientRectangle;
			Color back = Down && !PressedBackColor.IsEmpty ? PressedBackColor : BackColor;
			using (SolidBrush b = new SolidBrush(back)) g.FillRectangle(b, r);

			Image img = CurrentImage;
			if (img != null)
			{
				int w = img.Width, h = img.Height;
				if (StretchImage)
				{
					int maxW = r.Width, maxH = r.Height;
					if (MaxStretchImageSize.Width > 0) maxW = Math.Min(maxW, MaxStretchImageSize.Width);
					if (MaxStretchImageSize.Height > 0) maxH = Math.Min(maxH, MaxStretchImageSize.Height);
					float f = Math.Min((float)maxW / w, (float)maxH / h);
					w = Math.Max(1, (int)(w * f));
					h = Math.Max(1, (int)(h * f));
				}
				int a = Math.Max(0, Math.Min(8, (int)ImageAlignment - 1));
				int col = a % 3, row = a / 3;
				int x = col == 0 ? 0 : col == 1 ? (r.Width - w) / 2 : r.Width - w;
				int y = row == 0 ? 0 : row == 1 ? (r.Height - h) / 2 : r.Height - h;
				try
				{
					g.DrawImage(img, new Rectangle(x, y, w, h), new Rectangle(0, 0, img.Width, img.Height), GraphicsUnit.Pixel);
				}
				catch (ObjectDisposedException)
				{
				}
			}
			if (!string.IsNullOrEmpty(Text))
			{
				TextRenderer.DrawText(g, Text, Font, r, ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak);
			}

			Color border = Down && !PressedBorderColor.IsEmpty ? PressedBorderColor : Focused && !FocusedBorderColor.IsEmpty ? FocusedBorderColor : BorderColor;
			if (!border.IsEmpty && border.A != 0)
				using (Pen p = new Pen(border)) g.DrawRectangle(p, 0, 0, r.Width - 1, r.Height - 1);
			base.OnPaint(e);
		}
	}
}
