// Stand-in for Renvaren.Drawing (GraphicsEx, Alignment, DrawStringOptions, RoundedCornerStyles) of the Renvaren
// control suite, plus the internal types its text engine (005_Imaging) needs; text is drawn through DrawTextHelper.
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using Renvaren.Drawing.Imaging;

namespace Renvaren.Drawing
{
	/// <summary>Where text sits in its rectangle (same numbering as the list cells' Alignment).</summary>
	public enum Alignment
	{
		TopLeft = 0, TopCenter = 1, TopRight = 2,
		MiddleLeft = 3, MiddleCenter = 4, MiddleRight = 5,
		BottomLeft = 6, BottomCenter = 7, BottomRight = 8
	}

	[Flags]
	public enum DrawStringOptions
	{
		None = 0,
		RightToLeft = 1,
		DrawEllipsis = 2,
		NoWrap = 4,
		NoClip = 8,
		RestrictSelectedTextToStart = 16
	}

	public enum RoundedCornerStyles
	{
		None = 0
	}

	public static class GraphicsEx
	{
		public delegate void DrawTextLine(Graphics gr, string line, Font font, Brush brush, int x, int y, int width, int height, int textIndex);

		/// <summary>Draws text wrapped and aligned in the rectangle; false when it did not fit.</summary>
		public static bool DrawAlignedString(Graphics gr, string text, Font font, Brush brush, Rectangle layoutRectangle, Alignment alignment, DrawStringOptions options)
		{
			TextSelection selection = TextSelection.Empty;
			Rectangle ellipsis;
			return DrawTextHelper.DrawAlignedString(gr, text, font, brush, null, ref selection, layoutRectangle, alignment, options, null, out ellipsis, null);
		}

		internal static bool DrawAlignedString(Graphics gr, string text, Font font, Brush brush, Rectangle layoutRectangle, Alignment alignment, DrawStringOptions options, ref TextSelection selection)
		{
			Rectangle ellipsis;
			return DrawTextHelper.DrawAlignedString(gr, text, font, brush, null, ref selection, layoutRectangle, alignment, options, null, out ellipsis, null);
		}

		/// <summary>Size of the text on one line per text line (no wrapping).</summary>
		public static Size MeasureString(Graphics gr, string text, Font font, int maxWidth)
		{
			return MeasureString(gr, text, font, maxWidth, false);
		}

		/// <summary>Size of the text; when wrap is set, lines are wrapped at maxWidth.</summary>
		public static Size MeasureString(Graphics gr, string text, Font font, int maxWidth, bool wrap)
		{
			if (string.IsNullOrEmpty(text)) return Size.Empty;
			DrawTextHelper.WrapTextData wtd = DrawTextHelper.WrapText(gr, text, font, wrap ? Math.Max(1, maxWidth) : int.MaxValue, false, null);
			if (wtd == null) return Size.Empty;
			return new Size(wtd.Width, wtd.Height);
		}

		public static void FillRoundedRectangle(Graphics gr, Brush brush, Rectangle rect, RoundedCornerStyles style)
		{
			gr.FillRectangle(brush, rect);
		}

		public static void DrawRoundedRectangle(Graphics gr, Pen pen, Rectangle rect, RoundedCornerStyles style)
		{
			gr.DrawRectangle(pen, rect);
		}
	}
}

namespace Renvaren.Drawing.Imaging
{
	internal interface IDrawText
	{
		void DrawText(Brush brush, string line, int x, int y, int width, int height, int textIndex);
	}

	/// <summary>Cache of wrapped text, keyed by the text.</summary>
	internal static class WrapTextCache
	{
		public static Hashtable Cache = new Hashtable();
		public static int CacheCapacity = 500;
		public static object GetHashKey(string text)
		{
			return text ?? string.Empty;
		}
	}
}
