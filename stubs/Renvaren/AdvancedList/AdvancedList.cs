// Stand-in for Renvaren.Controls.AdvancedList.AdvancedList: an owner-drawn list whose rows are drawn by row templates,
// filled by hand (DataRows) or bound to a DataSource; keys, taps and scrolling; painted entirely in OnPaint.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Renvaren.Controls.AdvancedList
{
	public class AdvancedList : UserControl
	{
		readonly RowTemplateCollection templates = new RowTemplateCollection();
		readonly RowCollection rows = new RowCollection();
		object dataSource;
		IBindingList boundList;
		HeaderRow headerRow, footerRow;
		int activeRow = -1;
		int activeCell = -1;
		int scrollY;
		int updateCount;
		int layoutWidth = -1;
		Point mouseDownPoint;
		bool mouseDown, dragging, thumbDragging;
		bool enterDown;
		int dragStartY, dragStartScroll;
		bool showScrollbar = true;
		int scrollbarWidth = 13;
		static Bitmap measureBitmap;

		public AdvancedList()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.Selectable | ControlStyles.SupportsTransparentBackColor, true);
			// every tap is a click, also the second of two quick ones
			SetStyle(ControlStyles.StandardDoubleClick, false);
			// not a container of controls: a list that takes the focus becomes its form's active control, the one the form's
			// next activation gives the focus back to (not a soft key tapped before)
			SetStyle(ControlStyles.ContainerControl, false);
			rows.Owner = this;
			rows.Changed = OnRowsChanged;
			templates.Changed = OnTemplatesChanged;
			TemplateIndex = 0;
			SelectedTemplateIndex = 0;
			ActiveTemplateIndex = -1;
			AlternateTemplateIndex = -1;
			SelectionMode = SelectionMode.FullRow;
			GridLines = true;
			GridColor = Color.Gray;
			ScrollbarSmallChange = 16;
			TouchScrolling = true;
			TouchSensitivity = 8;
			BackColor = Color.White;
		}

		#region Templates and rows

		public RowTemplateCollection Templates { get { return templates; } }
		public RowCollection DataRows { get { return rows; } }

		/// <summary>Template of normal rows (default of new rows).</summary>
		public int TemplateIndex { get; set; }
		/// <summary>Template of the active row when it has no ActiveTemplateIndex (default of new rows).</summary>
		public int SelectedTemplateIndex { get; set; }
		/// <summary>Template of the active row (default of new rows; -1: use SelectedTemplateIndex).</summary>
		public int ActiveTemplateIndex { get; set; }
		/// <summary>Template of every second row (default of new rows; -1: use TemplateIndex).</summary>
		public int AlternateTemplateIndex { get; set; }

		public HeaderRow HeaderRow
		{
			get { return headerRow; }
			set { headerRow = value; if (value != null) value.Owner = this; Relayout(); }
		}

		public HeaderRow FooterRow
		{
			get { return footerRow; }
			set { footerRow = value; if (value != null) value.Owner = this; Relayout(); }
		}

		bool showHeader, showFooter;
		public bool ShowHeader { get { return showHeader; } set { showHeader = value; Relayout(); } }
		public bool ShowFooter { get { return showFooter; } set { showFooter = value; Relayout(); } }

		public int HeaderHeight { get { return SpecialRowHeight(headerRow); } }
		public int FooterHeight { get { return SpecialRowHeight(footerRow); } }

		public Row SelectedRow
		{
			get { return activeRow >= 0 && activeRow < rows.Count ? rows[activeRow] : null; }
		}

		/// <summary>Adds a row at the index (-1 or past the end: at the end).</summary>
		public void InsertRow(Row row, int index)
		{
			if (index < 0 || index >= rows.Count) rows.Add(row);
			else rows.Insert(index, row);
		}

		internal void Adopt(Row row)
		{
			row.Owner = this;
			row.LaidOutHeight = -1;
			if (row.InheritTemplates)
			{
				row.InheritTemplates = false;
				row.TemplateIndex = TemplateIndex;
				row.SelectedTemplateIndex = SelectedTemplateIndex;
				row.ActiveTemplateIndex = ActiveTemplateIndex;
				row.AlternateTemplateIndex = AlternateTemplateIndex;
			}
		}

		void OnRowsChanged()
		{
			if (activeRow >= rows.Count) SetActiveRow(rows.Count - 1, false);
			else if (activeRow < 0 && AutoSelectRow && rows.Count > 0) SetActiveRow(0, false);
			Relayout();
		}

		void OnTemplatesChanged()
		{
			foreach (Row r in rows) r.LaidOutHeight = -1;
			Relayout();
		}

		internal void RowChanged(Row row)
		{
			Relayout();
		}

		/// <summary>The template a row is drawn with: active, alternate or normal.</summary>
		internal RowTemplate TemplateFor(Row row, int index)
		{
			int ti = -1;
			if (row is HeaderRow) ti = row.TemplateIndex;
			else
			{
				if (index >= 0 && index == activeRow)
					ti = row.ActiveTemplateIndex >= 0 ? row.ActiveTemplateIndex : row.SelectedTemplateIndex;
				if (ti < 0 || ti >= templates.Count)
					ti = (index % 2 == 1 && row.AlternateTemplateIndex >= 0 && row.AlternateTemplateIndex < templates.Count) ? row.AlternateTemplateIndex : row.TemplateIndex;
			}
			if (ti >= 0 && ti < templates.Count) return templates[ti];
			return templates.Count > 0 && !(row is HeaderRow) ? templates[0] : null;
		}

		internal Cell Customize(Cell cell, Row row)
		{
			Cell copy = cell.Clone();
			if (CustomizeCell != null) CustomizeCell(this, new CustomizeCellEventArgs(copy, row));
			return copy;
		}

		internal bool IsSelectedCell(Row row, Cell cell)
		{
			if (SelectionMode != SelectionMode.CellSelect || activeCell < 0 || row.Index != activeRow || row.Index < 0) return false;
			RowTemplate t = TemplateFor(row, activeRow);
			return t != null && activeCell < t.CellTemplates.Count && (t.CellTemplates[activeCell] == cell || t.CellTemplates[activeCell].Name == cell.Name && cell.Name != null);
		}

		#endregion

		#region Data binding

		/// <summary>
		/// The items shown: an IList (BindingList, List, BindingSource...), an IListSource (DataTable) or any IEnumerable.
		/// One BoundRow is made per item and ValidateData raised for it; an IBindingList is followed as it changes.
		/// </summary>
		public object DataSource
		{
			get { return dataSource; }
			set
			{
				if (boundList != null) boundList.ListChanged -= BoundList_ListChanged;
				boundList = null;
				dataSource = value;
				IEnumerable items = Items(value);
				boundList = items as IBindingList;
				if (boundList != null) boundList.ListChanged += BoundList_ListChanged;
				Rebind();
			}
		}

		static IEnumerable Items(object source)
		{
			if (source == null) return null;
			IListSource ls = source as IListSource;
			if (ls != null) return ls.GetList();
			return source as IEnumerable;
		}

		void Rebind()
		{
			int keep = activeRow;
			rows.Items.Clear();
			IEnumerable items = Items(dataSource);
			if (items != null)
			{
				int i = 0;
				foreach (object item in items)
				{
					BoundRow row = new BoundRow(item);
					rows.Items.Add(row);
					Adopt(row);
					OnValidateData(new ValidateDataArgs(row, i));
					i++;
				}
			}
			if (keep >= rows.Count) keep = rows.Count - 1;
			if (keep < 0 && AutoSelectRow && rows.Count > 0) keep = 0;
			if (keep != activeRow) SetActiveRow(keep, true);
			ClampScroll();
			Relayout();
		}

		void BoundList_ListChanged(object sender, ListChangedEventArgs e)
		{
			if (e.ListChangedType == ListChangedType.ItemChanged && e.NewIndex >= 0 && e.NewIndex < rows.Count)
			{
				BoundRow row = rows[e.NewIndex] as BoundRow;
				if (row != null)
				{
					row.Data = boundList[e.NewIndex];
					row.Update();
					return;
				}
			}
			if (e.ListChangedType == ListChangedType.PropertyDescriptorAdded || e.ListChangedType == ListChangedType.PropertyDescriptorChanged
				|| e.ListChangedType == ListChangedType.PropertyDescriptorDeleted)
			{
				Relayout();
				return;
			}
			Rebind();
		}

		protected virtual void OnValidateData(ValidateDataArgs e)
		{
			if (ValidateData != null) ValidateData(this, e);
		}

		#endregion

		#region Options (some only change how the list feels on a touch screen)

		public SelectionMode SelectionMode { get; set; }
		/// <summary>When set, Up and Down move the active row; off by default (lists that move themselves set it, other forms move the row).</summary>
		public bool KeyNavigation { get; set; }
		/// <summary>When set, the first row becomes the active row as soon as there are rows and none is active.</summary>
		public bool AutoSelectRow { get; set; }
		public bool AutoBinding { get; set; }
		public bool DelayLoad { get; set; }
		/// <summary>When set, a tap gives the list the focus (else the focus stays where it was, e.g. on a list of soft keys).</summary>
		public bool FocusOnClick { get; set; }
		public bool TouchScrolling { get; set; }
		public int TouchSensitivity { get; set; }
		public TouchScrollDirection TouchScrollDirection { get; set; }
		public bool ToolTipAllCell { get; set; }
		public ToolTipType ToolTipType { get; set; }
		public Color TooltipBackColor { get; set; }
		public Color TooltipForeColor { get; set; }
		public static int TooltipWidth { get; set; }
		public ScrollBar ScrollBar { get; set; }

		bool gridLines;
		public bool GridLines { get { return gridLines; } set { gridLines = value; Invalidate(); } }
		public Color GridColor { get; set; }

		GradientColor gradientBackColor;
		public GradientColor GradientBackColor { get { return gradientBackColor; } set { gradientBackColor = value; Invalidate(); } }

		public bool ShowScrollbar { get { return showScrollbar; } set { showScrollbar = value; Invalidate(); } }
		public bool ScrollbarOverlap { get; set; }
		public int ScrollbarSmallChange { get; set; }
		public int ScrollbarWidth { get { return scrollbarWidth; } set { scrollbarWidth = Math.Max(0, value); Invalidate(); } }

		#endregion

		#region Events

		public event EventHandler ActiveRowChanged;
		public event RowEventHandler RowSelect;
		public event CellEventHandler CellClick;
		public event CellEventHandler HeaderClick;
		public event CustomizeCellEventHandler CustomizeCell;
		public event ValidateDataEventHandler ValidateData;
		/// <summary>Raised when the rows scroll.</summary>
		public new event EventHandler Scroll;

		/// <summary>Called when the user enters a row: a tap on it, or Enter on the active row.</summary>
		protected virtual void OnRowEntered(RowEnteredEventArgs e)
		{
		}

		#endregion

		#region Active row and scrolling

		public int ActiveRowIndex
		{
			get { return activeRow; }
			set { SetActiveRow(value, true); }
		}

		void SetActiveRow(int index, bool ensureVisible)
		{
			if (index < -1) index = -1;
			if (index >= rows.Count) index = rows.Count - 1;
			if (index == activeRow) return;
			int oldHeightRow = activeRow;
			activeRow = index;
			activeCell = -1;
			// the active template may have another height
			if (oldHeightRow >= 0 && oldHeightRow < rows.Count) rows[oldHeightRow].LaidOutHeight = -1;
			if (index >= 0) rows[index].LaidOutHeight = -1;
			if (ensureVisible && index >= 0) EnsureVisible(index, false);
			Invalidate();
			// raised when a row becomes active; leaving no row active (-1) is not a change of row for the forms' handlers
			if (index >= 0 && ActiveRowChanged != null) ActiveRowChanged(this, EventArgs.Empty);
		}

		public int TopRowIndex
		{
			get
			{
				int y = 0;
				for (int i = 0; i < rows.Count; i++)
				{
					int h = RowHeight(rows[i], i);
					if (y + h > scrollY) return i;
					y += h;
				}
				return rows.Count > 0 ? rows.Count - 1 : 0;
			}
		}

		/// <summary>Top of the top row relative to the top of the rows' area (0 or negative when it is partly hidden).</summary>
		public int TopRowOffset
		{
			get
			{
				int top = TopRowIndex;
				return RowTop(top) - scrollY;
			}
		}

		public void EnsureVisible(Row row)
		{
			if (row != null) EnsureVisible(row.Index, false);
		}

		public void EnsureVisible(int index)
		{
			EnsureVisible(index, false);
		}

		/// <summary>Scrolls so that the row is shown (as the top row when topRow is set).</summary>
		public void EnsureVisible(int index, bool topRow)
		{
			if (index < 0 || index >= rows.Count) return;
			int top = RowTop(index);
			int h = RowHeight(rows[index], index);
			int view = ViewHeight;
			int y = scrollY;
			if (topRow) y = top;
			else if (top < scrollY) y = top;
			else if (top + h > scrollY + view) y = top + h - view;
			SetScroll(y);
		}

		/// <summary>True when the whole row is within the rows' area.</summary>
		public bool IsVisible(int index)
		{
			if (index < 0 || index >= rows.Count) return false;
			int top = RowTop(index);
			return top >= scrollY && top + RowHeight(rows[index], index) <= scrollY + ViewHeight;
		}

		void SetScroll(int y)
		{
			int max = Math.Max(0, TotalHeight - ViewHeight);
			if (y > max) y = max;
			if (y < 0) y = 0;
			if (y == scrollY) return;
			scrollY = y;
			Invalidate();
			if (Scroll != null) Scroll(this, EventArgs.Empty);
		}

		void ClampScroll()
		{
			int max = Math.Max(0, TotalHeight - ViewHeight);
			if (scrollY > max) scrollY = max;
			if (scrollY < 0) scrollY = 0;
		}

		public void BeginUpdate()
		{
			updateCount++;
		}

		public void EndUpdate()
		{
			if (updateCount > 0) updateCount--;
			if (updateCount == 0) Relayout();
		}

		void Relayout()
		{
			if (updateCount > 0) return;
			ClampScroll();
			Invalidate();
		}

		#endregion

		#region Layout

		static Graphics MeasureGraphics()
		{
			if (measureBitmap == null) measureBitmap = new Bitmap(1, 1);
			return Graphics.FromImage(measureBitmap);
		}

		int RowWidth
		{
			get
			{
				int w = ClientSize.Width;
				if (ScrollbarShown && !ScrollbarOverlap) w -= scrollbarWidth;
				return Math.Max(0, w);
			}
		}

		bool ScrollbarShown
		{
			get { return showScrollbar && scrollbarWidth > 0 && TotalHeight > ViewHeight; }
		}

		int DataTop { get { return showHeader && headerRow != null ? HeaderHeight : 0; } }

		int ViewHeight
		{
			get
			{
				int h = ClientSize.Height - DataTop;
				if (showFooter && footerRow != null) h -= FooterHeight;
				return Math.Max(0, h);
			}
		}

		int TotalHeight
		{
			get
			{
				int t = 0;
				for (int i = 0; i < rows.Count; i++) t += RowHeight(rows[i], i);
				return t;
			}
		}

		int RowTop(int index)
		{
			int y = 0;
			for (int i = 0; i < index && i < rows.Count; i++) y += RowHeight(rows[i], i);
			return y;
		}

		int SpecialRowHeight(HeaderRow row)
		{
			if (row == null) return 0;
			RowTemplate t = TemplateFor(row, -1);
			if (t == null) return 0;
			if (t.FixedHeight) return t.Height;
			using (Graphics g = MeasureGraphics()) return t.MeasureHeight(g, this, row, ClientSize.Width);
		}

		internal int RowHeight(Row row, int index)
		{
			if (row is HeaderRow) return SpecialRowHeight((HeaderRow)row);
			int width = ClientSize.Width;
			if (width != layoutWidth)
			{
				layoutWidth = width;
				foreach (Row r in rows) r.LaidOutHeight = -1;
			}
			RowTemplate t = TemplateFor(row, index);
			if (t == null) return 0;
			if (t.FixedHeight) return t.Height;
			// automatic heights are measured once per width and content
			if (row.LaidOutHeight >= 0) return row.LaidOutHeight;
			int h;
			using (Graphics g = MeasureGraphics()) h = t.MeasureHeight(g, this, row, width);
			row.LaidOutHeight = h;
			return h;
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			ClampScroll();
			Invalidate();
		}

		#endregion

		#region Painting

		protected override void OnPaintBackground(PaintEventArgs e)
		{
			// everything is drawn in OnPaint
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			Rectangle client = new Rectangle(0, 0, ClientSize.Width, ClientSize.Height);
			if (gradientBackColor != null && gradientBackColor.CanDraw) gradientBackColor.Fill(g, client);
			else if (BackColor.A < 255) base.OnPaintBackground(e);
			else using (SolidBrush b = new SolidBrush(BackColor)) g.FillRectangle(b, client);

			int width = RowWidth;
			int dataTop = DataTop;
			int viewHeight = ViewHeight;

			if (showHeader && headerRow != null)
			{
				RowTemplate t = TemplateFor(headerRow, -1);
				if (t != null) t.DrawRow(g, this, headerRow, 0, 0, ClientSize.Width, HeaderHeight);
			}

			Region oldClip = g.Clip;
			g.IntersectClip(new Rectangle(0, dataTop, width, viewHeight));
			int y = dataTop - scrollY;
			using (Pen grid = new Pen(GridColor.IsEmpty ? Color.Gray : GridColor))
			{
				for (int i = 0; i < rows.Count; i++)
				{
					Row row = rows[i];
					int h = RowHeight(row, i);
					if (y + h > dataTop && y < dataTop + viewHeight && h > 0)
					{
						RowTemplate t = TemplateFor(row, i);
						if (t != null) t.DrawRow(g, this, row, 0, y, width, h);
						if (gridLines && GridColor.A != 0) g.DrawLine(grid, 0, y + h - 1, width - 1, y + h - 1);
					}
					y += h;
					if (y >= dataTop + viewHeight) break;
				}
			}
			g.Clip = oldClip;
			oldClip.Dispose();

			if (showFooter && footerRow != null)
			{
				RowTemplate t = TemplateFor(footerRow, -1);
				int fh = FooterHeight;
				if (t != null) t.DrawRow(g, this, footerRow, 0, ClientSize.Height - fh, ClientSize.Width, fh);
			}

			if (ScrollbarShown) DrawScrollbar(g);
			base.OnPaint(e);
		}

		Rectangle ScrollbarTrack
		{
			get { return new Rectangle(ClientSize.Width - scrollbarWidth, DataTop, scrollbarWidth, ViewHeight); }
		}

		Rectangle ScrollbarThumb
		{
			get
			{
				Rectangle track = ScrollbarTrack;
				int total = Math.Max(1, TotalHeight);
				int h = Math.Max(8, track.Height * ViewHeight / total);
				int range = Math.Max(1, total - ViewHeight);
				int y = track.Y + (track.Height - h) * scrollY / range;
				return new Rectangle(track.X + 1, y, track.Width - 2, h);
			}
		}

		void DrawScrollbar(Graphics g)
		{
			Rectangle track = ScrollbarTrack;
			using (SolidBrush b = new SolidBrush(SystemColors.ControlLight)) g.FillRectangle(b, track);
			using (SolidBrush b = new SolidBrush(SystemColors.ControlDark)) g.FillRectangle(b, ScrollbarThumb);
		}

		#endregion

		#region Hit testing

		/// <summary>Index of the data row at a point of the control; -1 if none.</summary>
		int RowAt(Point p, out int rowTop)
		{
			rowTop = 0;
			int dataTop = DataTop;
			if (p.Y < dataTop || p.Y >= dataTop + ViewHeight) return -1;
			int y = dataTop - scrollY;
			for (int i = 0; i < rows.Count; i++)
			{
				int h = RowHeight(rows[i], i);
				if (p.Y >= y && p.Y < y + h) { rowTop = y; return i; }
				y += h;
			}
			return -1;
		}

		static int CellAt(RowTemplate t, Row row, Point p, int x, int y, int width, int height)
		{
			if (t == null) return -1;
			for (int i = t.CellTemplates.Count - 1; i >= 0; i--)
			{
				Cell c = t.CellTemplates[i];
				if (!c.Visible) continue;
				if (c.Resolve(x, y, width, height).Contains(p)) return i;
			}
			return -1;
		}

		/// <summary>Bounds, in the control, of a cell of a row as it is drawn now.</summary>
		public Rectangle GetCellBounds(int rowIndex, int cellIndex)
		{
			if (rowIndex < 0 || rowIndex >= rows.Count) return Rectangle.Empty;
			Row row = rows[rowIndex];
			RowTemplate t = TemplateFor(row, rowIndex);
			if (t == null || cellIndex < 0 || cellIndex >= t.CellTemplates.Count) return Rectangle.Empty;
			int y = DataTop - scrollY + RowTop(rowIndex);
			return t.CellTemplates[cellIndex].Resolve(0, y, RowWidth, RowHeight(row, rowIndex));
		}

		/// <summary>The cell at a point of the control (its DataRow is the row hit); null when there is none.</summary>
		public Cell GetCellAtPoint(Point p)
		{
			int top;
			int index = RowAt(p, out top);
			Row row = null;
			RowTemplate t = null;
			int height = 0, y = 0;
			if (index >= 0)
			{
				row = rows[index];
				t = TemplateFor(row, index);
				height = RowHeight(row, index);
				y = top;
			}
			else if (showHeader && headerRow != null && p.Y >= 0 && p.Y < HeaderHeight)
			{
				row = headerRow;
				t = TemplateFor(row, -1);
				height = HeaderHeight;
			}
			else if (showFooter && footerRow != null && p.Y >= ClientSize.Height - FooterHeight)
			{
				row = footerRow;
				t = TemplateFor(row, -1);
				height = FooterHeight;
				y = ClientSize.Height - height;
			}
			if (t == null) return null;
			int ci = CellAt(t, row, p, 0, y, row is HeaderRow ? ClientSize.Width : RowWidth, height);
			if (ci < 0) return null;
			Cell c = t.CellTemplates[ci];
			c.SetContext(this, t, row, c.CellSource.GetValue(row, ci));
			return c;
		}

		#endregion

		#region Keys and taps

		protected override bool IsInputKey(Keys keyData)
		{
			switch (keyData & Keys.KeyCode)
			{
				case Keys.Up:
				case Keys.Down:
				case Keys.Left:
				case Keys.Right:
				case Keys.Enter:
					return true;
			}
			return base.IsInputKey(keyData);
		}

		/// <summary>Up and Down move the active row (KeyNavigation); PageUp and PageDown move a screen.</summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			enterDown = e.KeyCode == Keys.Enter && !e.Handled;
			if (e.Handled || !KeyNavigation || rows.Count == 0) return;
			switch (e.KeyCode)
			{
				case Keys.Up:
					ActiveRowIndex = activeRow <= 0 ? 0 : activeRow - 1;
					e.Handled = true;
					break;
				case Keys.Down:
					ActiveRowIndex = activeRow < 0 ? 0 : Math.Min(rows.Count - 1, activeRow + 1);
					e.Handled = true;
					break;
				case Keys.PageUp:
				case Keys.PageDown:
					{
						int target = activeRow < 0 ? 0 : activeRow;
						int remaining = ViewHeight;
						int step = e.KeyCode == Keys.PageDown ? 1 : -1;
						while (target + step >= 0 && target + step < rows.Count && remaining > 0)
						{
							remaining -= RowHeight(rows[target], target);
							target += step;
						}
						ActiveRowIndex = target;
						e.Handled = true;
					}
					break;
			}
		}

		/// <summary>
		/// Enter on the active row enters it, when the list got the key's press as well as its release: the release of
		/// an Enter pressed on another screen (e.g. the menu item that opened this one) is not a press of this list.
		/// </summary>
		protected override void OnKeyUp(KeyEventArgs e)
		{
			base.OnKeyUp(e);
			bool pressed = enterDown;
			enterDown = false;
			if (e.Handled) return;
			if (e.KeyCode == Keys.Enter && pressed && activeRow >= 0 && activeRow < rows.Count)
			{
				OnRowEntered(new RowEnteredEventArgs(rows[activeRow]));
			}
		}

		/// <summary>The window system here gives a selectable control the focus on a stylus down; the list takes it only with FocusOnClick.</summary>
		protected override void WndProc(ref Message m)
		{
			const int WM_LBUTTONDOWN = 0x0201;
			bool keepFocus = m.Msg == WM_LBUTTONDOWN && !FocusOnClick;
			if (keepFocus) SetStyle(ControlStyles.Selectable, false);
			base.WndProc(ref m);
			if (keepFocus) SetStyle(ControlStyles.Selectable, true);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (FocusOnClick && CanFocus) Focus();
			mouseDown = true;
			dragging = false;
			mouseDownPoint = new Point(e.X, e.Y);
			dragStartY = e.Y;
			dragStartScroll = scrollY;
			thumbDragging = ScrollbarShown && ScrollbarThumb.Contains(mouseDownPoint);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if (!mouseDown) return;
			int dy = e.Y - dragStartY;
			if (thumbDragging)
			{
				Rectangle track = ScrollbarTrack;
				int range = Math.Max(1, track.Height - ScrollbarThumb.Height);
				SetScroll(dragStartScroll + dy * Math.Max(0, TotalHeight - ViewHeight) / range);
				dragging = true;
				return;
			}
			if (TouchScrolling && (dragging || Math.Abs(dy) > Math.Max(3, TouchSensitivity)))
			{
				dragging = true;
				SetScroll(dragStartScroll - dy);
			}
		}

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			base.OnMouseWheel(e);
			SetScroll(scrollY - Math.Sign(e.Delta) * Math.Max(1, ScrollbarSmallChange) * 3);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			mouseDown = false;
			thumbDragging = false;
		}

		/// <summary>
		/// A tap: on the scrollbar it pages; on the header it raises HeaderClick; on a row it makes the row active
		/// (RowSelect), raises CellClick for the cell hit (CellSelect mode: and marks it) and enters the row.
		/// </summary>
		protected override void OnClick(EventArgs e)
		{
			bool wasDrag = dragging;
			dragging = false;
			if (!wasDrag) Tap(mouseDownPoint);
			base.OnClick(e);
		}

		void Tap(Point p)
		{
			if (ScrollbarShown && ScrollbarTrack.Contains(p))
			{
				Rectangle thumb = ScrollbarThumb;
				if (p.Y < thumb.Y) SetScroll(scrollY - ViewHeight);
				else if (p.Y >= thumb.Bottom) SetScroll(scrollY + ViewHeight);
				return;
			}
			if (showHeader && headerRow != null && p.Y < HeaderHeight)
			{
				RowTemplate ht = TemplateFor(headerRow, -1);
				int hci = CellAt(ht, headerRow, p, 0, 0, ClientSize.Width, HeaderHeight);
				Cell hc = hci >= 0 ? ht.CellTemplates[hci] : null;
				if (HeaderClick != null) HeaderClick(this, new CellEventArgs(headerRow, hc, -1, hci));
				return;
			}
			int top;
			int index = RowAt(p, out top);
			if (index < 0) return;
			Row row = rows[index];
			ActiveRowIndex = index;
			if (RowSelect != null) RowSelect(this, new RowEventArgs(row));
			// a RowSelect handler may move the active row elsewhere
			index = activeRow;
			if (index < 0) return;
			row = rows[index];
			top = DataTop - scrollY + RowTop(index);
			RowTemplate t = TemplateFor(row, index);
			int ci = CellAt(t, row, p, 0, top, RowWidth, RowHeight(row, index));
			if (ci >= 0)
			{
				if (SelectionMode == SelectionMode.CellSelect) { activeCell = ci; Invalidate(); }
				Cell c = t.CellTemplates[ci];
				c.SetContext(this, t, row, c.CellSource.GetValue(row, ci));
				if (CellClick != null) CellClick(this, new CellEventArgs(row, c, index, ci));
			}
			OnRowEntered(new RowEnteredEventArgs(row));
		}

		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing && boundList != null)
			{
				boundList.ListChanged -= BoundList_ListChanged;
				boundList = null;
			}
			base.Dispose(disposing);
		}
	}
}
