// Stand-in for the enums and small value types of Renvaren.Controls.AdvancedList (the owner-drawn list of the
// Renvaren control suite).
using System;
using System.Drawing;

namespace Renvaren.Controls.AdvancedList
{
	/// <summary>Placement of a cell's content. Left/Center/Right are the middle row, Top/Bottom the centre column.</summary>
	public enum Alignment
	{
		TopLeft = 0, TopCenter = 1, TopRight = 2,
		MiddleLeft = 3, MiddleCenter = 4, MiddleRight = 5,
		BottomLeft = 6, BottomCenter = 7, BottomRight = 8,
		Left = MiddleLeft, Center = MiddleCenter, Right = MiddleRight,
		Top = TopCenter, Bottom = BottomCenter
	}

	public enum BorderType
	{
		None = 0,
		FixedSingle = 1,
		SingleLine = 2,
		Flat = 3,
		Thick = 4,
		BottomLine = 5,
		SingleRight = 6
	}

	/// <summary>
	/// Where a cell takes its value from. The names fall into three groups: a column of the row's data by name
	/// (CellSource.ColumnName) or index (ColumnIndex), and a constant (CellSource.ConstantData).
	/// </summary>
	public enum CellSourceType
	{
		// a column of the row's data
		Column = 0, ColumnName, DataBinding, DataColumn, DataRow, DataSource, Field, InputColumn, LocalDataSource,
		RowCellTemplate, RowData, Orignal, Grid, ConstantColumn, Static, Cell,
		// a constant text
		Constant = 100, ConstantData, Hardcode, Fixed, Text
	}

	public enum SelectionMode
	{
		None = 0,
		NoSelect = 0,
		FullRow = 1,
		CompleteRow = 1,
		One = 1,
		CellSelect = 2
	}

	public enum FillDirection
	{
		Horizontal = 0,
		Vertical = 1,
		TopBottom = Vertical,
		TopToBottom = Vertical
	}

	public enum ToolTipType
	{
		Fixed = 0, Item, Short, Custom, OnLongCellText, Scrolling, WholeTextIfEllipse
	}

	public enum TouchScrollDirection
	{
		Up = 1
	}

	/// <summary>A background of up to four colours (start, two middle, end) filled along a direction.</summary>
	public class GradientColor
	{
		public GradientColor()
		{
			StartColor = MiddleColor1 = MiddleColor2 = EndColor = Color.Transparent;
			FillDirection = FillDirection.Vertical;
		}

		public GradientColor(Color startColor, Color middleColor1, Color middleColor2, Color endColor, FillDirection fillDirection)
		{
			StartColor = startColor;
			MiddleColor1 = middleColor1;
			MiddleColor2 = middleColor2;
			EndColor = endColor;
			FillDirection = fillDirection;
		}

		public Color StartColor { get; set; }
		public Color MiddleColor1 { get; set; }
		public Color MiddleColor2 { get; set; }
		public Color EndColor { get; set; }
		public FillDirection FillDirection { get; set; }

		internal bool CanDraw
		{
			get { return !(IsClear(StartColor) && IsClear(MiddleColor1) && IsClear(MiddleColor2) && IsClear(EndColor)); }
		}

		static bool IsClear(Color c) { return c.IsEmpty || c.A == 0; }

		internal GradientColor Clone() { return (GradientColor)MemberwiseClone(); }

		internal void Fill(Graphics g, Rectangle rect)
		{
			Drawing.GradientFill.Fill(g, rect, StartColor, MiddleColor1, MiddleColor2, EndColor, FillDirection == FillDirection.Horizontal);
		}
	}
}

namespace Renvaren.Drawing
{
	/// <summary>Fills a rectangle with a two-part gradient (start to middle1, middle2 to end).</summary>
	internal static class GradientFill
	{
		public static void Fill(Graphics g, Rectangle rect, Color start, Color middle1, Color middle2, Color end, bool horizontal)
		{
			if (rect.Width <= 0 || rect.Height <= 0) return;
			if (middle1.IsEmpty) middle1 = start;
			if (middle2.IsEmpty) middle2 = middle1;
			if (end.IsEmpty) end = middle2;
			Rectangle first, second;
			if (horizontal)
			{
				int half = rect.Width / 2;
				first = new Rectangle(rect.X, rect.Y, Math.Max(1, half), rect.Height);
				second = new Rectangle(rect.X + half, rect.Y, Math.Max(1, rect.Width - half), rect.Height);
			}
			else
			{
				int half = rect.Height / 2;
				first = new Rectangle(rect.X, rect.Y, rect.Width, Math.Max(1, half));
				second = new Rectangle(rect.X, rect.Y + half, rect.Width, Math.Max(1, rect.Height - half));
			}
			FillPart(g, first, start, middle1, horizontal);
			FillPart(g, second, middle2, end, horizontal);
		}

		static void FillPart(Graphics g, Rectangle r, Color a, Color b, bool horizontal)
		{
			if (r.Width <= 0 || r.Height <= 0) return;
			if (a == b)
			{
				using (SolidBrush sb = new SolidBrush(a)) g.FillRectangle(sb, r);
				return;
			}
			// the brush rectangle is one pixel larger so that the last line is not wrapped round to the start colour
			Rectangle br = horizontal ? new Rectangle(r.X - 1, r.Y, r.Width + 2, r.Height) : new Rectangle(r.X, r.Y - 1, r.Width, r.Height + 2);
			using (System.Drawing.Drawing2D.LinearGradientBrush lb = new System.Drawing.Drawing2D.LinearGradientBrush(br, a, b,
				horizontal ? System.Drawing.Drawing2D.LinearGradientMode.Horizontal : System.Drawing.Drawing2D.LinearGradientMode.Vertical))
			{
				g.FillRectangle(lb, r);
			}
		}
	}
}
