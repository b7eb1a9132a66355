// Stand-in for the cells of Renvaren.Controls.AdvancedList (Cell, TextCell, ImageCell, CellSource): the parts of a
// row template that draw one value of a row.
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Renvaren.Drawing;
using Renvaren.Drawing.Imaging;

namespace Renvaren.Controls.AdvancedList
{
	/// <summary>Where a cell takes its value from: a column of the row (by name or index) or a constant.</summary>
	public class CellSource
	{
		public CellSource()
		{
			ColumnIndex = -1;
			SourceType = CellSourceType.Column;
		}

		public CellSource(CellSourceType sourceType, string source) : this()
		{
			SourceType = sourceType;
			if (IsConstantType(sourceType)) ConstantData = source;
			else ColumnName = source;
		}

		public CellSourceType SourceType { get; set; }
		public string ColumnName { get; set; }
		public int ColumnIndex { get; set; }
		public string ConstantData { get; set; }

		internal static bool IsConstantType(CellSourceType t)
		{
			return (int)t >= (int)CellSourceType.Constant;
		}

		internal CellSource Clone() { return (CellSource)MemberwiseClone(); }

		/// <summary>
		/// The value this source gives for a row, for the cell at cellIndex of its template: a constant, the column named,
		/// the column at ColumnIndex, or (nothing set) the column at the cell's own index.
		/// </summary>
		internal object GetValue(Row row, int cellIndex)
		{
			if (IsConstantType(SourceType)) return ConstantData;
			if (row == null) return null;
			if (!string.IsNullOrEmpty(ColumnName)) return row.GetValue(ColumnName);
			if (ConstantData != null) return ConstantData;
			return row.GetValue(ColumnIndex >= 0 ? ColumnIndex : cellIndex);
		}
	}

	/// <summary>A rectangle of a row template that draws background, content and border.</summary>
	public class Cell
	{
		Rectangle bounds;
		Color foreColor = Color.Empty;
		Color backColor = Color.Transparent;
		CellSource cellSource = new CellSource();
		BorderType border = BorderType.None;

		// drawing context, set by the template before the cell is drawn or hit
		internal RowTemplate ContextTemplate;
		internal AdvancedList ContextList;
		Row currentRow;
		object currentData;

		public Cell()
		{
			Visible = true;
			Alignment = Alignment.MiddleLeft;
			Anchor = AnchorStyles.Left | AnchorStyles.Top;
			SelectedBackColor = Color.Empty;
			SelectedForeColor = Color.Empty;
			bounds = new Rectangle(0, 0, -1, 16);
		}

		public Cell(Cell cell) : this()
		{
			if (cell == null) return;
			bounds = cell.bounds;
			foreColor = cell.foreColor;
			backColor = cell.backColor;
			cellSource = cell.cellSource.Clone();
			border = cell.border;
			Alignment = cell.Alignment;
			Anchor = cell.Anchor;
			AutoHeight = cell.AutoHeight;
			CustomizeCell = cell.CustomizeCell;
			DesignName = cell.DesignName;
			Name = cell.Name;
			Selectable = cell.Selectable;
			SelectedBackColor = cell.SelectedBackColor;
			SelectedForeColor = cell.SelectedForeColor;
			Visible = cell.Visible;
		}

		public virtual Cell Clone()
		{
			Cell c = (Cell)MemberwiseClone();
			c.cellSource = cellSource.Clone();
			return c;
		}

		public string Name { get; set; }
		public string DesignName { get; set; }
		public Alignment Alignment { get; set; }
		public AnchorStyles Anchor { get; set; }
		/// <summary>The cell grows to fit its content, and its row with it.</summary>
		public bool AutoHeight { get; set; }
		/// <summary>When set, the list raises CustomizeCell before the cell is drawn.</summary>
		public bool CustomizeCell { get; set; }
		public bool Selectable { get; set; }
		public bool Visible { get; set; }
		public Color SelectedBackColor { get; set; }
		public Color SelectedForeColor { get; set; }

		/// <summary>Position and size in the row; a width or height of -1 stretches to the row's right or bottom edge.</summary>
		public Rectangle Bounds
		{
			get { return bounds; }
			set { bounds = value; }
		}

		public Point Location
		{
			get { return bounds.Location; }
			set { bounds.Location = value; }
		}

		public Size Size
		{
			get { return bounds.Size; }
			set { bounds.Size = value; }
		}

		public CellSource CellSource
		{
			get { return cellSource; }
			set { cellSource = value ?? new CellSource(); }
		}

		public virtual BorderType Border
		{
			get { return border; }
			set { border = value; }
		}

		/// <summary>Colour of the content; empty means the template's (or the list's) colour.</summary>
		public Color ForeColor
		{
			get
			{
				if (!foreColor.IsEmpty) return foreColor;
				if (ContextTemplate != null && !ContextTemplate.ForeColor.IsEmpty) return ContextTemplate.ForeColor;
				if (ContextList != null) return ContextList.ForeColor;
				return Color.Black;
			}
			set { foreColor = value; }
		}

		public Color BackColor
		{
			get { return backColor; }
			set { backColor = value; }
		}

		/// <summary>The row being drawn (or hit) with this cell.</summary>
		public Row CurrentRow { get { return currentRow; } }
		public Row DataRow { get { return currentRow; } }
		/// <summary>The value being drawn.</summary>
		protected object CurrentData { get { return currentData; } }

		internal void SetContext(AdvancedList list, RowTemplate template, Row row, object data)
		{
			ContextList = list;
			ContextTemplate = template;
			currentRow = row;
			currentData = data;
		}

		/// <summary>The rectangle the cell takes in a row drawn at (x, y) with the given width and height.</summary>
		internal Rectangle Resolve(int x, int y, int width, int height)
		{
			int w = bounds.Width < 0 ? width - bounds.X : bounds.Width;
			int h = bounds.Height < 0 ? height - bounds.Y : bounds.Height;
			return new Rectangle(x + bounds.X, y + bounds.Y, Math.Max(0, w), Math.Max(0, h));
		}

		/// <summary>Height the content needs at the given width (used for automatic row heights).</summary>
		internal virtual int MeasureHeight(Graphics g, object data, int width)
		{
			return bounds.Height < 0 ? 0 : bounds.Height;
		}

		/// <summary>The value handed to DrawContent for a raw cell value.</summary>
		internal virtual object PrepareData(object raw) { return raw; }

		internal void Paint(Graphics g, Rectangle r, object data)
		{
			DrawBackground(g, r);
			DrawContent(g, r, data);
			DrawBorder(g, r);
		}

		protected virtual void DrawBackground(Graphics gr, Rectangle drawbounds)
		{
			Color c = BackColor;
			if (IsSelectedCell && !SelectedBackColor.IsEmpty) c = SelectedBackColor;
			if (c.IsEmpty || c.A == 0) return;
			using (SolidBrush b = new SolidBrush(c)) gr.FillRectangle(b, drawbounds);
		}

		protected virtual void DrawContent(Graphics gr, Rectangle drawbounds, object data)
		{
		}

		protected virtual void DrawBorder(Graphics gr, Rectangle drawbounds)
		{
			BorderType b = Border;
			if (b == BorderType.None || drawbounds.Width <= 0 || drawbounds.Height <= 0) return;
			using (Pen p = new Pen(ForeColor, b == BorderType.Thick ? 2 : 1))
			{
				switch (b)
				{
					case BorderType.BottomLine:
						gr.DrawLine(p, drawbounds.Left, drawbounds.Bottom - 1, drawbounds.Right - 1, drawbounds.Bottom - 1);
						break;
					case BorderType.SingleRight:
						gr.DrawLine(p, drawbounds.Right - 1, drawbounds.Top, drawbounds.Right - 1, drawbounds.Bottom - 1);
						break;
					case BorderType.Thick:
						gr.DrawRectangle(p, drawbounds.X + 1, drawbounds.Y + 1, drawbounds.Width - 2, drawbounds.Height - 2);
						break;
					default:
						gr.DrawRectangle(p, drawbounds.X, drawbounds.Y, drawbounds.Width - 1, drawbounds.Height - 1);
						break;
				}
			}
		}

		/// <summary>True while this cell is drawn as the selected cell of the active row (cell selection).</summary>
		internal bool IsSelectedCell
		{
			get
			{
				return ContextList != null && currentRow != null && ContextList.IsSelectedCell(currentRow, this);
			}
		}

		/// <summary>Colour of the content as drawn now (selected colour for the selected cell).</summary>
		internal Color DrawForeColor
		{
			get { return (IsSelectedCell && !SelectedForeColor.IsEmpty) ? SelectedForeColor : ForeColor; }
		}
	}

	/// <summary>A cell that draws its value as text (wrapped, aligned, optionally formatted).</summary>
	public class TextCell : Cell
	{
		static readonly Font DefaultFont = new Font("Tahoma", 8f, FontStyle.Regular);

		public TextCell()
		{
			TextFont = DefaultFont;
			SelectedTextCompareOptions = CompareOptions.None;
		}

		public TextCell(TextCell cell) : base(cell)
		{
			if (cell == null) return;
			TextFont = cell.TextFont;
			FormatString = cell.FormatString;
			SelectedTextCompareOptions = cell.SelectedTextCompareOptions;
		}

		public Font TextFont { get; set; }
		/// <summary>Composite format ("{0:HH:mm}") or plain format ("N2") for the value.</summary>
		public string FormatString { get; set; }
		public CompareOptions SelectedTextCompareOptions { get; set; }

		internal string FormatValue(object data)
		{
			if (data == null || data == DBNull.Value) return string.Empty;
			if (!string.IsNullOrEmpty(FormatString))
			{
				try
				{
					if (FormatString.IndexOf('{') >= 0) return string.Format(CultureInfo.CurrentCulture, FormatString, data);
					IFormattable f = data as IFormattable;
					if (f != null) return f.ToString(FormatString, CultureInfo.CurrentCulture);
				}
				catch (FormatException)
				{
				}
			}
			return Convert.ToString(data, CultureInfo.CurrentCulture);
		}

		internal override int MeasureHeight(Graphics g, object data, int width)
		{
			if (!AutoHeight) return base.MeasureHeight(g, data, width);
			string text = FormatValue(data);
			if (text.Length == 0) return base.MeasureHeight(g, data, width);
			Size s = GraphicsEx.MeasureString(g, text, TextFont ?? DefaultFont, Math.Max(1, width), true);
			return Math.Max(s.Height, Bounds.Height < 0 ? 0 : Bounds.Height);
		}

		protected override void DrawContent(Graphics gr, Rectangle drawbounds, object data)
		{
			string text = FormatValue(data);
			if (text.Length == 0 || drawbounds.Width <= 0 || drawbounds.Height <= 0) return;
			Font font = TextFont ?? DefaultFont;
			// a cell always shows at least one line, even when the font is taller than the cell was made for
			int lineHeight = (int)Math.Ceiling(font.GetHeight(gr));
			if (drawbounds.Height < lineHeight)
			{
				int row = (int)Alignment / 3;
				int dy = row == 0 ? 0 : row == 1 ? (lineHeight - drawbounds.Height) / 2 : lineHeight - drawbounds.Height;
				drawbounds = new Rectangle(drawbounds.X, drawbounds.Y - dy, drawbounds.Width, lineHeight);
			}
			using (SolidBrush b = new SolidBrush(DrawForeColor))
			{
				GraphicsEx.DrawAlignedString(gr, text, font, b, drawbounds,
					(Renvaren.Drawing.Alignment)(int)Alignment, DrawStringOptions.DrawEllipsis | DrawStringOptions.NoClip);
			}
		}
	}

	/// <summary>A cell that draws an image: the value itself, or an index into ImageList.</summary>
	public class ImageCell : Cell
	{
		int lastIndex = -1;

		public ImageCell()
		{
			ImageIndex = -1;
			Alignment = Alignment.MiddleCenter;
		}

		public ImageCell(ImageCell cell) : base(cell)
		{
			if (cell == null) return;
			AutoResize = cell.AutoResize;
			AutoTransparent = cell.AutoTransparent;
			ImageIndex = cell.ImageIndex;
			ImageList = cell.ImageList;
		}

		/// <summary>Scale the image down to the cell.</summary>
		public bool AutoResize { get; set; }
		/// <summary>Draw the colour of the image's top-left pixel as transparent.</summary>
		public bool AutoTransparent { get; set; }
		/// <summary>Index into ImageList used when the value gives none.</summary>
		public int ImageIndex { get; set; }
		/// <summary>A System.Windows.Forms.ImageList or a Renvaren.Controls.ImageListEx.</summary>
		public object ImageList { get; set; }
		/// <summary>The ImageList index of the value being drawn.</summary>
		public int ImageListIndex { get { return lastIndex >= 0 ? lastIndex : ImageIndex; } }

		internal override object PrepareData(object raw)
		{
			lastIndex = -1;
			if (raw is int) lastIndex = (int)raw;
			else if (raw is short || raw is long || raw is byte) lastIndex = Convert.ToInt32(raw);
			Image img = GetImage(raw);
			return (object)img ?? raw;
		}

		internal static Image FromList(object list, int index)
		{
			if (index < 0 || list == null) return null;
			ImageList il = list as ImageList;
			if (il != null) return index < il.Images.Count ? il.Images[index] : null;
			ImageListEx ilx = list as ImageListEx;
			if (ilx != null) return index < ilx.Images.Count ? ilx.Images[index] : null;
			return null;
		}

		/// <summary>The image for a value: the value if it is one, else ImageList[value as index], else ImageList[ImageIndex].</summary>
		protected virtual Image GetImage(object data)
		{
			Image img = data as Image;
			if (img != null) return img;
			if (data is int || data is short || data is long || data is byte)
				return FromList(ImageList, Convert.ToInt32(data));
			if (data is bool)
				return (bool)data ? FromList(ImageList, ImageIndex >= 0 ? ImageIndex : 0) : null;
			if (data == null || data is string) return FromList(ImageList, ImageIndex);
			return null;
		}

		protected override void DrawContent(Graphics gr, Rectangle drawbounds, object data)
		{
			Image img = data as Image;
			if (img == null || drawbounds.Width <= 0 || drawbounds.Height <= 0) return;
			int w = img.Width, h = img.Height;
			if (AutoResize && (w > drawbounds.Width || h > drawbounds.Height))
			{
				float f = Math.Min((float)drawbounds.Width / w, (float)drawbounds.Height / h);
				w = Math.Max(1, (int)(w * f));
				h = Math.Max(1, (int)(h * f));
			}
			Rectangle dest = Aligned(drawbounds, w, h, Alignment);
			try
			{
				if (AutoTransparent && img is Bitmap)
				{
					using (System.Drawing.Imaging.ImageAttributes ia = new System.Drawing.Imaging.ImageAttributes())
					{
						Color key = ((Bitmap)img).GetPixel(0, 0);
						ia.SetColorKey(key, key);
						gr.DrawImage(img, dest, 0, 0, img.Width, img.Height, GraphicsUnit.Pixel, ia);
					}
				}
				else
				{
					gr.DrawImage(img, dest, new Rectangle(0, 0, img.Width, img.Height), GraphicsUnit.Pixel);
				}
			}
			catch (ObjectDisposedException)
			{
			}
		}

		internal static Rectangle Aligned(Rectangle r, int w, int h, Alignment a)
		{
			int col = (int)a % 3, row = (int)a / 3;
			int x = col == 0 ? r.X : col == 1 ? r.X + (r.Width - w) / 2 : r.Right - w;
			int y = row == 0 ? r.Y : row == 1 ? r.Y + (r.Height - h) / 2 : r.Bottom - h;
			return new Rectangle(x, y, w, h);
		}
	}
}
