/*
 * Measures, wraps and draws text with GDI+ `Graphics`. `WrapText` splits a string first at
 * newlines and then at the pixel width limit, and records each resulting line as an index, length
 * and width into the original text. It caches each result in `WrapTextCache` under a hash of the
 * text. `DrawAlignedString` wraps the text through `WrapText` and clips drawing to the layout
 * rectangle. It then aligns the lines, cuts them vertically, adds an ellipsis to the last visible
 * line when needed and paints any `TextSelection` highlight. It draws each piece through an
 * `IDrawText` strategy. Measuring and drawing use `Graphics` overloads taking a `StringFormat`,
 * found by reflection and used with `GenericTypographic`. They fall back to the plain overloads on
 * WinCE or when those overloads are not found.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using System.Collections;
using Renvaren;

namespace Renvaren.Drawing.Imaging
{
	/// <summary>
	/// Draws text on Screen
	/// </summary>
	internal static class DrawTextHelper {
		#region WrapText
		/// <summary>
		/// Returns null when `gr` is null; otherwise returns a `WrapTextData` whose `Lines` index
		/// into `text`, never copies of it. A `scaleFactor` height other than 1 rescales the font
		/// to `Size * Height / 96`, so 12pt with height 144 gives 18pt.
		/// </summary>
		public static WrapTextData WrapText(Graphics gr, string text, Font font, int maxWidth, bool rtl, SizeF? scaleFactor) {
			if (gr == null) { return null; }

			// find in cache
			object key = WrapTextCache.GetHashKey(text);
			// One cache key can hold several layouts of the same text, differing by width, font or
			// direction, so the entry is an array of `WrapTextData`.
			WrapTextData[] cachedData = (WrapTextData[])WrapTextCache.Cache[key];
			bool scaledFont = false;
			Font f = font;
			try {
				if ((scaleFactor != null) && scaleFactor.HasValue) {
					SizeF sf = scaleFactor.Value;
					if (sf.Height != 1f) { // zatial iba na y-triedu sa scale font
						f = new Font(font.Name, (font.Size * scaleFactor.Value.Height / 96f), font.Style);
						scaledFont = true;
					}
				}
				if (cachedData != null) {
					for (int j = cachedData.Length - 1; j >= 0; j--) {
						// A cached layout is reused only when text length, `maxWidth`, font
						// equality and direction all match under the same key.
						if (cachedData[j].TextLength == text.Length && cachedData[j].MaxWidth == maxWidth && cachedData[j].Font.Equals(f) && cachedData[j].RightToLeft == rtl) {
							return cachedData[j];
						}
					}
				}

				// measure text
				WrapTextData wtd = new WrapTextData(text.Length, f, maxWidth, rtl);
				// When the widest measured line already fits in `maxWidth`, lines are split only
				// at newlines and never at width.
				Size size = MeasureString(gr, text, f);
				float measuredWidth = size.Width;
				if (measuredWidth <= maxWidth) { // text is small --> no wrapping needed
					if (text.IndexOf('\n') == -1) {
						wtd.Width = (int)Math.Ceiling(measuredWidth);
						wtd.Height = size.Height;
						// Single line without newlines: line height equals the whole measured
						// height.
						wtd.LineHeight = wtd.Height;
						wtd.Lines = new DrawLineData[] { new DrawLineData(0, text.Length, (int)Math.Ceiling(measuredWidth)) };
					} else { // wrapping needed because of '\n' -> in this case, drawing will not use rtl
						int len = text.Length;
						int index = 0, startIndex = 0, textLength = 0;
						int height = size.Height;
						ArrayList lst = new ArrayList();
						do {
							index = text.IndexOf('\n', startIndex);
							textLength = (index == -1) ? len - startIndex : index - startIndex;
							// Drops a trailing `'\r'` so that CRLF line ends are not measured or
							// drawn.
							if ((textLength > 0) && (text[startIndex + textLength - 1] == '\r')) textLength--;
							string s = text.Substring(startIndex, textLength);
							size = MeasureString(gr, s, f);
							int measuredSubWidth = size.Width;
							lst.Add(new DrawLineData(startIndex, textLength, measuredSubWidth));
							wtd.Width = (measuredSubWidth > wtd.Width) ? measuredSubWidth : wtd.Width;
							startIndex = index + 1;
							// A `'\n'` at the very end of the text adds no empty trailing line.
							if (startIndex >= len) break;
							// Skips a `'\r'` that directly follows a `'\n'`, so LF CR pairs also
							// count as one break.
							if (text[startIndex] == '\r') {
								startIndex++;
								if (startIndex >= len) break;
							}
						} while (index > -1);
						wtd.Lines = (DrawLineData[])lst.ToArray(typeof(DrawLineData));
						wtd.Height = height;
						// Lines share the measured height equally; 3 lines measured at 45 px give
						// 15 px each, using integer division.
						wtd.LineHeight = height / wtd.Lines.Length;
					}
				} else {
					// split the text to lines according to '\n'
					int len = text.Length;
					int index = 0, startIndex = 0, textLength = len;
					int height = size.Height, maxHeight = 0;
					ArrayList lst = new ArrayList();
					// First pass: collect every newline-separated line with its own width, and
					// keep the tallest line height for use as the uniform line height.
					if ((index = text.IndexOf('\n', startIndex)) != -1) // multi-lines
					{
						while (index > -1) {
							// Make sure we don't include '\r'
							textLength = index - startIndex;
							if ((textLength > 0) && (text[startIndex + textLength - 1] == '\r')) textLength--;

							string s = text.Substring(startIndex, textLength);
							size = MeasureString(gr, s, f);
							maxHeight = Math.Max(maxHeight, size.Height);
							lst.Add(new DrawLineData(startIndex, textLength, size.Width));
							startIndex = index + 1;
							if (startIndex >= len) break;
							if(text[startIndex] == '\r') {
								startIndex++;
								if(startIndex >= len) break;
							}
							index = text.IndexOf('\n', startIndex);
						}
					} else { // single line of text
						maxHeight = size.Height;
						lst.Add(new DrawLineData(0, len, size.Width));
						startIndex = len; // the whole text is that line
					}
					// Adds the text after the last newline, which the loop above does not emit.
					if (startIndex < len) {
						textLength = len - startIndex;
						string runningText = text.Substring(startIndex, textLength);
						size = MeasureString(gr, runningText, f);
						maxHeight = Math.Max(maxHeight, size.Height);
						lst.Add(new DrawLineData(startIndex, textLength, size.Width));
					}

					// some line might exceed MaxWidth -> break it to more lines -> wrap it
					ArrayList lines = new ArrayList(2 * lst.Count);
					for (int i = 0, count = lst.Count; i < count; i++) {
						DrawLineData dld = (DrawLineData)lst[i];
						int w = dld.Width;
						if (w <= maxWidth) { // line fits in maxWidth
							lines.Add(dld);
							wtd.Width = (w > wtd.Width) ? w : wtd.Width;
							continue;
						}

						// lenght of line exceeds maxWidth -> find where to cut it
						int length = dld.Length;
						// Estimates how many characters fit by proportion, using integer
						// arithmetic: 20 characters 300 px wide with `maxWidth` 150 gives 10.
						int cutRange = (int)Math.Ceiling((double)(length * maxWidth / w));
						// When not even one character is estimated to fit, the first character
						// becomes a line on its own so that the loop always makes progress. The
						// rest is remeasured and retried.
						if (cutRange < 1) {
							size = MeasureString(gr, text.Substring(dld.Index, 1), f);
							int singleCharWidth = size.Width;
							lines.Add(new DrawLineData(dld.Index, 1, singleCharWidth));
							wtd.Width = (singleCharWidth > wtd.Width) ? singleCharWidth : wtd.Width;
							if (length > 1) {
								dld.Index += 1;
								dld.Length -= 1;
								size = MeasureString(gr, text.Substring(dld.Index, dld.Length), f);
								dld.Width = size.Width;
								i--;
							}
							continue;
						}
						// For right-to-left, the cut is taken from the end of the line. With
						// `Index` 10, length 20 and `cutRange` 8, the offset is 22, covering
						// characters 22 to 29.
						int offset = (!rtl) ? dld.Index : (length + dld.Index - cutRange); // when rtl, we have to start line with last chars from line
						size = MeasureString(gr, text.Substring(offset, cutRange), f); // compare if it's not too short
						float cutWidth = size.Width;
						// The estimate is only a guess. The text is shrunk one character at a time
						// until it fits, or down to one character. In rtl the offset moves right
						// so that the line end stays fixed.
						if (cutWidth > maxWidth) { // if it's too long, shorten it
							while (true) {
								if (cutRange <= 1) break;
								cutRange--;
								if (rtl) offset++;
								size = MeasureString(gr, text.Substring(offset, cutRange), f); // compare if it's not too short
								cutWidth = size.Width;
								if (cutWidth <= maxWidth) break;
							}
						} else { // if it's not too long, try to fill maximum char into line
							while (true) {
								if (cutRange >= (length - 1)) break; // if it was already tried whole line --> break
								// Grows the run one character at a time while it still fits,
								// stopping before it spans the whole line. In rtl the run extends
								// leftward.
								size = MeasureString(gr, text.Substring(offset - ((rtl) ? 1 : 0), cutRange + 1), f);
								if (size.Width > maxWidth) break;
								cutRange++;
								if (rtl) offset--;
								cutWidth = size.Width;
							}
						}

						// try to make wrapping more visual (wrap on spaces or tabs)
						int wrapAt = offset + ((!rtl) ? cutRange : 0);
						// if directly at wrapping point is space or tab
						if (Char.IsWhiteSpace(text[wrapAt])) {
							// In ltr, `wrapAt` is the first character after the fitted run. If
							// that character is whitespace, the remainder starts after it.
							if (!rtl) wrapAt++; // wrappingPoint is not wrapped
						} else { // try find space or tab in the chars down the wrapping point
							// Otherwise the code looks inside the fitted run for the nearest space
							// or tab, searching backward in ltr and forward in rtl, to break on a
							// word boundary. A match at position 0 is not used.
							int lastSpace = 0;
							if (!rtl)
								lastSpace = text.LastIndexOfAny(new char[] { ' ', '\t' }, wrapAt - 1, cutRange - 1);
							else
								lastSpace = text.IndexOfAny(new char[] { ' ', '\t' }, wrapAt, cutRange);
							if (lastSpace > 0) wrapAt = lastSpace + ((rtl) ? 0 : 1); // non-wrapped char is in between
						}
						// wrap the line there
						if (wrapAt < (dld.Index + dld.Length)) { // if wrapAt is smaller than last char position of the line
							// Length of the emitted piece, capped at `cutRange` so that it never
							// exceeds what was measured to fit.
							int shortenLength = (!rtl) ? wrapAt - offset : dld.Index + dld.Length - wrapAt;
							if (shortenLength > cutRange) shortenLength = cutRange;
							size = MeasureString(gr, text.Substring(!rtl ? offset : wrapAt, shortenLength), f);
							cutWidth = size.Width;
							DrawLineData dldLine = new DrawLineData(!rtl ? offset : wrapAt, shortenLength, (int)Math.Ceiling(cutWidth));
							// `CutLength` keeps the count of characters that fitted before the
							// word-boundary adjustment. `DrawAlignedString` uses it for the
							// truncated last line.
							dldLine.CutLength = cutRange;
							lines.Add(dldLine);
							wtd.Width = (dldLine.Width > wtd.Width) ? dldLine.Width : wtd.Width;
							dld.Index = !rtl ? wrapAt : dld.Index;
							// Remainder length. In ltr with `Index` 0, length 20 and `wrapAt` 9,
							// the remainder is `Index` 9 with length 11. In rtl it is the part
							// left of `wrapAt`, so `Index` is kept and the length becomes `wrapAt
							// - Index`.
							length += !rtl ? offset - wrapAt : -dld.Index - length + wrapAt; // new length
							dld.Length = length;
							size = MeasureString(gr, text.Substring(dld.Index, length), f); // new length with the index
							dld.Width = size.Width; // new width
							i--;
						} else { // wrapping is not needed
							lines.Add(dld);
							wtd.Width = (dld.Width > wtd.Width) ? dld.Width : wtd.Width;
						}
					}
					wtd.Lines = (DrawLineData[])lines.ToArray(typeof(DrawLineData));
					// Every wrapped line is given the height of the tallest source line.
					wtd.Height = maxHeight * wtd.Lines.Length;
					wtd.LineHeight = maxHeight;
				}

				// cache new WrapTextData
				if (cachedData == null) cachedData = new WrapTextData[] { wtd };
				else {
					WrapTextData[] newCachedData = new WrapTextData[cachedData.Length + 1];
					newCachedData[0] = wtd;
					cachedData.CopyTo(newCachedData, 1);
					cachedData = newCachedData;
				}
				// When the cache reaches `CacheCapacity` it is emptied completely before the new
				// entry is stored. The newest layout is kept at index 0 of its key's array.
				if (WrapTextCache.Cache.Count >= WrapTextCache.CacheCapacity) WrapTextCache.Cache.Clear();
				WrapTextCache.Cache[key] = cachedData;
				return wtd;
			} finally {
				// Disposes only the font created here for scaling; the caller's font is never
				// disposed.
				if (scaledFont)
					f.Dispose();
				f = null;
			}
		}
		/// <summary>
		/// A line as a slice of the source text. `Index` and `Length` are character positions,
		/// `Width` is in pixels, and `CutLength` equals `Length` unless a width wrap set it.
		/// </summary>
		public class DrawLineData {
			public int Index;
			public int Length;
			public int Width;
			public int CutLength;
			public DrawLineData(int index, int length, int width) {
				Index = index;
				Length = length;
				Width = width;
				CutLength = length;
			}
		}
		/// <summary>
		/// Wrap result. `TextLength`, `RightToLeft`, `Font` and `MaxWidth` form the cache match.
		/// `Width` is the widest line, `Height` the total height and `LineHeight` the per-line step
		/// used when drawing.
		/// </summary>
		public class WrapTextData {
			public int TextLength;
			public bool RightToLeft;
			public Font Font;
			public int MaxWidth;
			public int Width;
			public int Height;
			public int LineHeight;
			public DrawLineData[] Lines;
			public WrapTextData(int textLength, Font font, int maxWidth, bool rtl) {
				TextLength = textLength;
				Font = font;
				RightToLeft = rtl;
				Width = 0;
				MaxWidth = maxWidth;
				Height = 0;
				LineHeight = 0;
				Lines = null;
			}
		}
		#endregion

		#region MeasureString
		private static bool m_genericTypographicQueried = false;
		private static StringFormat m_genericTypographic = null;
		/// <summary>
		/// Resolves `StringFormat.GenericTypographic` by reflection on first use only. A plain
		/// `StringFormat` is used when the property is not found.
		/// </summary>
		internal static StringFormat GenericTypographic {
			get {
				if ((m_genericTypographic == null) && (!m_genericTypographicQueried)) {
					PropertyInfo pi = typeof(StringFormat).GetProperty("GenericTypographic", BindingFlags.Static | BindingFlags.Public);
					if (pi != null) m_genericTypographic = (StringFormat)pi.GetValue(null, null);
					else m_genericTypographic = new StringFormat();
					m_genericTypographicQueried = true;
				}
				return m_genericTypographic;
			}
		}
		private static bool m_measureStringQueried = false;
		private static MethodInfo m_measureString = null;
		/// <summary>
		/// On WinCE this uses the two-argument overload. Elsewhere it calls, through reflection,
		/// the overload taking layout width 0 and `GenericTypographic`. Both results are rounded
		/// up, so 12.2 x 15.01 becomes 13 x 16.
		/// </summary>
		public static Size MeasureString(Graphics graphics, string text, Font font) {
			SizeF size = SizeF.Empty;
			if (Environment.OSVersion.Platform == PlatformID.WinCE) size = graphics.MeasureString(text, font);
			else {
				if ((m_measureString == null) && (!m_measureStringQueried)) {
					m_measureString = typeof(Graphics).GetMethod("MeasureString", new Type[] { typeof(string), typeof(Font), typeof(int), typeof(StringFormat) });
					m_measureStringQueried = true;
				}
				if (m_measureString != null) size = (SizeF)m_measureString.Invoke(graphics, new object[] { text, font, 0, GenericTypographic });
				else size = graphics.MeasureString(text, font);
			}
			return new Size((int)Math.Ceiling(size.Width), (int)Math.Ceiling(size.Height));
		}
		#endregion


		/// <summary>
		/// Pixel offset added to both x and y for the shadow pass, which is drawn before the main
		/// text.
		/// </summary>
		public static int ShadowOffset = 1;

		/// <summary>
		/// Returns false when lines were cut vertically, or when unwrapped text is wider than the
		/// rectangle. Returns true for empty text, for a rectangle with zero width or height, and
		/// when everything fits. `ellipsisArea` is set only when an ellipsis is drawn.
		/// </summary>
		public static bool DrawAlignedString(Graphics gr, string text, Font textFont, Brush brush, Brush shadowBrush, ref TextSelection selection, Rectangle layoutRectangle, Alignment textAlignment, DrawStringOptions options, SizeF? scaleFactor, out Rectangle ellipsisArea, GraphicsEx.DrawTextLine drawTextLineDelegate) {
			ellipsisArea = Rectangle.Empty;
			if (String.IsNullOrEmpty(text)) { return true; }

			int maxWidth = 0, maxHeight = 0;
			maxWidth = layoutRectangle.Width;
			maxHeight = layoutRectangle.Height;
			if ((maxWidth < 1) || (maxHeight < 1)) { return true; }

			// parse options
			bool rightToLeft = ((options & DrawStringOptions.RightToLeft) == DrawStringOptions.RightToLeft);
			bool ellipsis = ((options & DrawStringOptions.DrawEllipsis) == DrawStringOptions.DrawEllipsis);
			// `NoWrap` passes `int.MaxValue` as the width limit, so lines are split only at
			// newlines.
			bool wrap = ((options & DrawStringOptions.NoWrap) != DrawStringOptions.NoWrap);
			bool clip = ((options & DrawStringOptions.NoClip) != DrawStringOptions.NoClip);
			bool selectionFromStart = ((options & DrawStringOptions.RestrictSelectedTextToStart) == DrawStringOptions.RestrictSelectedTextToStart);

			// `TopLeft` and any value not listed below keep the default Left/Top.
			HorizontalAlignment alignH = HorizontalAlignment.Left;
			VerticalAlignment alignV = VerticalAlignment.Top;
			switch (textAlignment) {
				case Alignment.TopCenter:
					alignH = HorizontalAlignment.Center;
					alignV = VerticalAlignment.Top;
					break;
				case Alignment.MiddleCenter:
					alignH = HorizontalAlignment.Center;
					alignV = VerticalAlignment.Middle;
					break;
				case Alignment.BottomCenter:
					alignH = HorizontalAlignment.Center;
					alignV = VerticalAlignment.Bottom;
					break;
				case Alignment.MiddleLeft:
					alignH = HorizontalAlignment.Left;
					alignV = VerticalAlignment.Middle;
					break;
				case Alignment.BottomLeft:
					alignH = HorizontalAlignment.Left;
					alignV = VerticalAlignment.Bottom;
					break;
				case Alignment.TopRight:
					alignH = HorizontalAlignment.Right;
					alignV = VerticalAlignment.Top;
					break;
				case Alignment.MiddleRight:
					alignH = HorizontalAlignment.Right;
					alignV = VerticalAlignment.Middle;
					break;
				case Alignment.BottomRight:
					alignH = HorizontalAlignment.Right;
					alignV = VerticalAlignment.Bottom;
					break;
			}

			bool complete = true;
			bool scaledFont = false;
			Font f = textFont;
			SizeF defScaleFactor = new SizeF(1, 1);
			Region oldClip = null;
			Region newClip = null;
			try {
				// The clip is the intersection of the layout rectangle with the existing clip. The
				// `finally` block restores the previous clip.
				if (clip) {
					oldClip = gr.Clip;
					newClip = new Region(layoutRectangle);
					newClip.Intersect(oldClip);
					gr.Clip = newClip;
				}
				if ((scaleFactor != null) && (scaleFactor.HasValue)) {
					SizeF sf = scaleFactor.Value;
					if (sf.Height != 1f) { // zatial iba na y-triedu sa scale font
						f = new Font(f.Name, (f.Size * scaleFactor.Value.Height / 96f), f.Style);
						scaledFont = true;
					}
				}
				// wrap text
				WrapTextData wrappedText = WrapText(gr, text, f, (wrap ? layoutRectangle.Width : int.MaxValue), rightToLeft, defScaleFactor);
				if (wrappedText == null)
					return true;

				// The strategy is chosen in this order: the caller's delegate, then the reflected
				// `DrawString` overload with `StringFormat`, then plain `DrawString`.
				IDrawText drw = null;
				if (drawTextLineDelegate != null) {
					drw = new DrawTextWithDelegateFunc(gr, drawTextLineDelegate, f, shadowBrush);
				} else {
					// The lookup is skipped on WinCE, which leaves `m_drawString` null there and
					// selects `SimpleDrawText`.
					if ((Environment.OSVersion.Platform != PlatformID.WinCE) && (m_drawString == null) && (!m_drawStringQueried)) {
						m_drawString = typeof(Graphics).GetMethod("DrawString", new Type[] { typeof(string), typeof(Font), typeof(Brush), typeof(float), typeof(float), typeof(StringFormat) });
						m_drawStringQueried = true;
					}
					if (m_drawString != null) {
						drw = new DrawTextWithInvoke(gr, m_drawString, f, shadowBrush);
					} else {
						drw = new SimpleDrawText(gr, f, shadowBrush);
					}
				}

				int linesToDraw = wrappedText.Lines.Length;
				int lineHeight = wrappedText.LineHeight;
				int boundsHeight = wrappedText.Height;
				int lineToStart = 0;
				// Example: `maxHeight` 50, `lineHeight` 15 and 4 lines (60 px) give 3 lines drawn
				// and `complete` false. When even one line is too tall, one line is still drawn
				// and the result is marked incomplete.
				if (maxHeight < wrappedText.Height) { // cut text vertically
					linesToDraw = (maxHeight / lineHeight);
					if (linesToDraw < 1) {
						linesToDraw = 1;
						complete = false;
					}
					complete = complete && (wrappedText.Lines.Length <= linesToDraw);
					boundsHeight = (linesToDraw * lineHeight);
				}
				if ((!wrap) && (wrappedText.Width > layoutRectangle.Width)) { complete = false; }

				// shift text to needed Y
				int textRectY = layoutRectangle.Y;
				// Bottom alignment shifts by the free height and Middle by half of it. A height of
				// 100 with 45 used gives 55 for Bottom and 27 for Middle.
				if (alignV != VerticalAlignment.Top) {
					int dy = maxHeight - boundsHeight;
					if (alignV == VerticalAlignment.Middle) dy /= 2;
					textRectY += dy;
				}
				int textRectX = layoutRectangle.X;
				int textRectWidth = 0;
				// Lines lying fully above y = 0 are skipped. A Y of -20 with line height 15 skips
				// one line and starts at -5.
				if (textRectY < 0) {
					int shift = (-textRectY / lineHeight);
					textRectY += shift * lineHeight;
					lineToStart += shift;
				}
				int textRectBottom = layoutRectangle.Bottom;

				int selStart = selection.StartIndex;
				int selLength = selection.Length;

				// draw text
				for (int i = lineToStart; i < linesToDraw; i++) {
					DrawLineData dld = wrappedText.Lines[i];
					int lineLength = 0;
					int elLeft = 0;
					string line;
					Size dims;
					int textWidth;

					// if last and not complete... cut line and drow ...
					if ((!complete) && (i == (linesToDraw - 1))) {
						// The last visible line of incomplete text shows only the characters that
						// fitted (`CutLength`). It falls back to `Length` if that would run past
						// the text end.
						int length = dld.CutLength;
						if ((dld.Index + length) > text.Length) { length = dld.Length; }
						line = text.Substring(dld.Index, length);
						textWidth = (length == dld.Length) ? dld.Width : maxWidth;
						if (ellipsis && (wrap || (dld.Width > layoutRectangle.Width))) {
							Size three = MeasureString(gr, "...", f);
							lineLength = three.Width;
							int newWidth = (maxWidth - lineLength);
							dims = MeasureString(gr, line, f);
							textWidth = dims.Width;
							// Trims characters from the end until the text plus "..." fits within
							// `maxWidth`.
							while ((line.Length > 0) && (textWidth >= newWidth)) {
								line = line.Remove(line.Length - 1, 1);
								textWidth = MeasureString(gr, line, f).Width;
							}
							elLeft = 0;
							// `ellipsisArea` covers the ellipsis and the free space on its side of
							// the line. That space is reduced by the alignment offset in ltr and
							// widened by it in rtl.
							int elWidth = rightToLeft ? lineLength : (maxWidth - textWidth);
							if (alignH != HorizontalAlignment.Left) {
								elLeft = (maxWidth - (textWidth + lineLength));
								if (alignH == HorizontalAlignment.Center) elLeft = elLeft / 2;
								elWidth += rightToLeft ? elLeft : -elLeft;
							}
							int tmpDrw = textRectX + elLeft + ((rightToLeft) ? 0 : textWidth);

							drw.DrawText(brush, "...", tmpDrw, textRectY, lineLength, lineHeight, 0);

							ellipsisArea = new Rectangle(rightToLeft ? textRectX : tmpDrw, textRectY, elWidth, lineHeight);
							textWidth += lineLength;
						}
					} else {
						line = text.Substring(dld.Index, dld.Length);
						textWidth = dld.Width;
					}

					// `textRectWidth` is used as the horizontal alignment offset: free width for
					// Right and half of it for Center.
					if (alignH != HorizontalAlignment.Left) {
						textRectWidth = maxWidth - textWidth;
						if (alignH == HorizontalAlignment.Center) textRectWidth = textRectWidth / 2;
					}
					if (rightToLeft) textRectWidth += lineLength;

					// `StartIndex` -1 (no match) never highlights. With
					// `RestrictSelectedTextToStart`, only a match at index 0 is highlighted.
					if (((selStart > 0) && !selectionFromStart) || (selStart == 0)) {
						int exclusivePosition = (selStart + selLength);
						int lineTextPosition = dld.Index;
						int lineStart = lineTextPosition;
						// Tests whether the selection overlaps this line's characters.
						// `selectionStart` below becomes negative when the selection began on an
						// earlier line, which leads to the beginning-of-line branch.
						if ((exclusivePosition > lineTextPosition) && (selStart < (lineStart + line.Length))) { // spai na stranke ,mozem zvyraznit
							int selectionStart = selStart - lineStart;
							if (selectionStart > 0) { // normal text is between linestart and selection start
								string normalRun = line.Substring(0, selectionStart);
								drw.DrawText(brush, normalRun, textRectX + textRectWidth, textRectY, textWidth, lineHeight, dld.Index);
								Size sizeSelection = MeasureString(gr, normalRun, f);
								int widthSelection = sizeSelection.Width;
								if (selectionStart + selLength < line.Length) { // selected text ends inside the line
									string selRun = line.Substring(selectionStart, selLength);
									sizeSelection = MeasureString(gr, selRun, f);
									int widthRun = sizeSelection.Width;
									// The selection background is filled first, and the selected
									// run is then drawn on top of it in `ForeBrush`.
									gr.FillRectangle(selection.BackBrush, textRectX + textRectWidth + widthSelection, textRectY, widthRun, lineHeight);
									drw.DrawText(selection.ForeBrush, selRun, textRectX + textRectWidth + widthSelection, textRectY, textWidth - widthSelection, lineHeight, dld.Index);
									widthSelection += widthRun; // selected text width
									string notSelRun = line.Substring(selectionStart + selLength, line.Length - (selectionStart + selLength));
									drw.DrawText(brush, notSelRun, textRectX + textRectWidth + widthSelection, textRectY, textWidth - widthSelection, lineHeight, dld.Index);
								} else { // selected text runs to the end of the line
									string selRun = line.Substring(selectionStart, lineStart + line.Length - selStart);
									gr.FillRectangle(selection.BackBrush, textRectX + textRectWidth + widthSelection, textRectY, textWidth - widthSelection, lineHeight);
									drw.DrawText(selection.ForeBrush, selRun, textRectX + textRectWidth + widthSelection, textRectY, textWidth - widthSelection, lineHeight, dld.Index);
								}
							} else { // selection is on the beginning of the line
								string newLine;
								if (selectionStart + selLength < line.Length) {
									newLine = line.Substring(0, selectionStart + selLength);
								} else newLine = line;
								Size sizeSelection = MeasureString(gr, newLine, f);
								int widthSelection = sizeSelection.Width;
								gr.FillRectangle(selection.BackBrush, textRectX + textRectWidth, textRectY, widthSelection, lineHeight);
								drw.DrawText(selection.ForeBrush, newLine, textRectX + textRectWidth, textRectY, textWidth, lineHeight, dld.Index);
								if (selectionStart + selLength < line.Length) {
									string restOfLine = line.Substring(selLength + selectionStart, line.Length - (selLength + selectionStart));
									drw.DrawText(brush, restOfLine, textRectX + textRectWidth + widthSelection, textRectY, textWidth - widthSelection, lineHeight, dld.Index);
								}
							}
						} else drw.DrawText(brush, line, textRectX + textRectWidth, textRectY, textWidth, lineHeight, dld.Index);
					} else
						drw.DrawText(brush, line, textRectX + textRectWidth, textRectY, textWidth, lineHeight, dld.Index);
					textRectY += lineHeight;
					// Stops once the next line would start below the layout rectangle.
					if (textRectY > textRectBottom) break; // prekrocenie cielovej vysky textu
				}
				return complete;
			} finally {
				// Disposes the scaled font, restores the caller's clip and disposes both regions,
				// including on early return.
				if (scaledFont)
					f.Dispose();
				f = null;
				if (newClip != null) {
					gr.Clip = oldClip;
					newClip.Dispose();
				}
				newClip = null;
				if (oldClip != null) {
					oldClip.Dispose();
				}
				oldClip = null;
			}
		}

		#region DrawString
		private static bool m_drawStringQueried = false;
		private static MethodInfo m_drawString = null;
		#endregion

		internal enum VerticalAlignment { Top, Bottom, Middle };
	}

	/// <summary>
	/// Draws through the caller's delegate, passing `width`, `height` and the line's source index.
	/// An optional shadow pass comes first, offset by `ShadowOffset`.
	/// </summary>
	internal struct DrawTextWithDelegateFunc : IDrawText {
		private Font font;
		private Brush shadowBrush;
		private Graphics graphics;
		private GraphicsEx.DrawTextLine drawTextLineDelegate;
		public DrawTextWithDelegateFunc(Graphics gr, GraphicsEx.DrawTextLine drawDelegate, Font fnt, Brush shadowBrsh) {
			font = fnt;
			graphics = gr;
			shadowBrush = shadowBrsh;
			drawTextLineDelegate = drawDelegate;
		}
		public void DrawText(Brush brush, string line, int x, int y, int width, int height, int textIndex) {		
			if (shadowBrush != null) {
				drawTextLineDelegate(graphics, line, font, shadowBrush, x + DrawTextHelper.ShadowOffset, y + DrawTextHelper.ShadowOffset, width, height, textIndex);
			}
				drawTextLineDelegate(graphics, line, font, brush, x, y, width, height, textIndex);
		}
	}

	/// <summary>
	/// Fallback that uses the plain `DrawString` overload; `width`, `height` and `textIndex` are
	/// ignored.
	/// </summary>
	internal struct SimpleDrawText : IDrawText {
		private Font font;
		private Brush shadowBrush;
		private Graphics graphics;
		public SimpleDrawText(Graphics gr, Font fnt, Brush shadowBrsh) {
			font = fnt;
			graphics = gr;
			shadowBrush = shadowBrsh;
		}
		public void DrawText(Brush brush, string line, int x, int y, int width, int height, int textIndex) {		
			if (shadowBrush != null) {
				graphics.DrawString(line, font, shadowBrush, x + DrawTextHelper.ShadowOffset, y + DrawTextHelper.ShadowOffset);
			}
				graphics.DrawString(line, font, brush, x, y);
		}
	}

	/// <summary>
	/// Invokes the reflected `DrawString` overload with `GenericTypographic`, so drawing matches
	/// how `MeasureString` measured the text.
	/// </summary>
	internal struct DrawTextWithInvoke : IDrawText {
		private Font font;
		private Brush shadowBrush;
		private Graphics graphics;
		private MethodInfo m_drawString;
		public DrawTextWithInvoke(Graphics gr, MethodInfo drawString, Font fnt, Brush shadowBrsh) {
			font = fnt;
			graphics = gr;
			m_drawString = drawString;
			shadowBrush = shadowBrsh;
		}
		public void DrawText(Brush brush, string line, int x, int y, int width, int height, int textIndex) {
			if (shadowBrush != null) {
				m_drawString.Invoke(graphics, new object[] { line, font, shadowBrush, x + DrawTextHelper.ShadowOffset, y + DrawTextHelper.ShadowOffset, DrawTextHelper.GenericTypographic });
			}
			m_drawString.Invoke(graphics, new object[] { line, font, brush, x, y, DrawTextHelper.GenericTypographic });
		}
	}
}
