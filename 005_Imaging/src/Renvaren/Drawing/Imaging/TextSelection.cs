/*
 * Finds the first occurrence of `selectedText` in `text` using invariant-culture comparison with
 * the given options. It stores its start and length together with the brushes that
 * `DrawAlignedString` highlights with. `StartIndex` stays -1 when nothing is found.
 */
using System;
using System.Drawing;
using System.Globalization;

namespace Renvaren.Drawing.Imaging
{
	internal struct TextSelection {
		public Brush ForeBrush;
		public Brush BackBrush;
		public int Length;
		public int StartIndex;
		public TextSelection(Brush selectedBrush) {
			ForeBrush = null;
			BackBrush = null;
			Length = 0;
			StartIndex = -1;
		}
		public TextSelection(string text, string selectedText, CompareOptions compareOptions, Brush selectedBrush, Brush selectedBackBrush) {
			StartIndex = -1;
			Length = 0;
			ForeBrush = selectedBrush;
			BackBrush = selectedBackBrush;
			if ((!string.IsNullOrEmpty(selectedText)) && (!string.IsNullOrEmpty(text))) {
				// -1 = not found, 0 = start of string, 1 and more = idx of text
				if ((StartIndex = CultureInfo.InvariantCulture.CompareInfo.IndexOf(text, selectedText, compareOptions)) >= 0) {
					Length = selectedText.Length;
				}
			}
		}
		/// <summary>
		/// No brushes and `StartIndex` -1, so nothing is ever highlighted.
		/// </summary>
		public static TextSelection Empty = new TextSelection(null);
	}
}
