// Stand-in for the row templates of Renvaren.Controls.AdvancedList (RowTemplate and the collections of templates,
// cells and rows): a template lays out and draws its cells for one row.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;

namespace Renvaren.Controls.AdvancedList
{
	/// <summary>Ordered list (a CollectionBase, as designer code casts it) whose Add returns the new index; tells its owner about changes.</summary>
	public class ItemCollection<T> : CollectionBase, IEnumerable<T>
	{
		internal ArrayList Items { get { return InnerList; } }
		internal Action Changed;

		public T this[int index]
		{
			get { return (T)InnerList[index]; }
			set { InnerList[index] = value; OnAdded(value); OnChanged(); }
		}

		public int Add(T item)
		{
			int i = InnerList.Add(item);
			OnAdded(item);
			OnChanged();
			return i;
		}

		public void Insert(int index, T item)
		{
			InnerList.Insert(index, item);
			OnAdded(item);
			OnChanged();
		}

		public void Remove(T item)
		{
			int i = InnerList.IndexOf(item);
			if (i < 0) return;
			InnerList.RemoveAt(i);
			OnChanged();
		}

		public int IndexOf(T item) { return InnerList.IndexOf(item); }

		public bool Contains(T item) { return InnerList.Contains(item); }

		protected override void OnClearComplete() { OnChanged(); }
		protected override void OnRemoveComplete(int index, object value) { OnChanged(); }

		internal virtual void OnAdded(T item) { }

		internal void OnChanged() { if (Changed != null) Changed(); }

		public new IEnumerator<T> GetEnumerator()
		{
			foreach (object o in InnerList) yield return (T)o;
		}

		IEnumerator<T> IEnumerable<T>.GetEnumerator() { return GetEnumerator(); }
	}

	public class CellCollection : ItemCollection<Cell>
	{
		/// <summary>The cell of that Name (or DesignName); null when there is none.</summary>
		public Cell this[string name]
		{
			get
			{
				foreach (Cell c in Items) if (c.Name == name) return c;
				foreach (Cell c in Items) if (c.DesignName == name) return c;
				return null;
			}
		}
	}

	public class RowTemplateCollection : ItemCollection<RowTemplate>
	{
		/// <summary>The template of that Name; null when there is none.</summary>
		public RowTemplate this[string name]
		{
			get
			{
				foreach (RowTemplate t in Items) if (t.Name == name) return t;
				return null;
			}
		}
	}

	/// <summary>How one row looks: height, colours and the cells drawn in it.</summary>
	public class RowTemplate
	{
		CellCollection cells = new CellCollection();

		public RowTemplate()
		{
			Height = 16;
			BackColor = Color.Transparent;
			ForeColor = Color.Empty;
		}

		public string Name { get; set; }
		/// <summary>Row height in pixels; -1 sizes the row to its cells.</summary>
		public int Height { get; set; }
		public Color BackColor { get; set; }
		public Color ForeColor { get; set; }
		public GradientColor GradientBackColor { get; set; }
		public CellCollection CellTemplates { get { return cells; } }

		public Cell this[string name] { get { return cells[name]; } }

		public RowTemplate Clone()
		{
			RowTemplate t = (RowTemplate)MemberwiseClone();
			t.cells = new CellCollection();
			foreach (Cell c in cells) t.cells.Add(c.Clone());
			if (GradientBackColor != null) t.GradientBackColor = GradientBackColor.Clone();
			return t;
		}

		/// <summary>Scales the height and the cells' bounds (for screens of another resolution).</summary>
		public void Scale(float fx, float fy)
		{
			if (Height > 0) Height = (int)Math.Round(Height * fy);
			foreach (Cell c in cells)
			{
				Rectangle b = c.Bounds;
				c.Bounds = new Rectangle((int)Math.Round(b.X * fx), (int)Math.Round(b.Y * fy),
					b.Width < 0 ? b.Width : (int)Math.Round(b.Width * fx),
					b.Height < 0 ? b.Height : (int)Math.Round(b.Height * fy));
			}
		}

		/// <summary>True when every row of this template has the template's height (no automatic height, no AutoHeight cell).</summary>
		internal bool FixedHeight
		{
			get
			{
				if (Height < 0) return false;
				foreach (Cell c in cells) if (c.Visible && c.AutoHeight) return false;
				return true;
			}
		}

		/// <summary>Height of a row drawn with this template at the given width: the template's height grown by its
		/// AutoHeight cells (or, when the template height is automatic, the bottom of its lowest cell).</summary>
		internal int MeasureHeight(Graphics g, AdvancedList list, Row row, int width)
		{
			if (FixedHeight) return Height;
			return Layout(g, list, row, width, new int[cells.Count]);
		}

		/// <summary>Lays out the cells of a row: an AutoHeight cell takes the height its content needs, and the cells that
		/// start below it move down by what it grew. Fills each cell's move down and returns the row's height.</summary>
		int Layout(Graphics g, AdvancedList list, Row row, int width, int[] shifts)
		{
			int n = cells.Count;
			int[] had = new int[n], grown = new int[n];
			List<int> order = new List<int>();
			for (int i = 0; i < n; i++) if (cells[i].Visible) order.Add(i);
			order.Sort((x, y) => cells[x].Bounds.Y != cells[y].Bounds.Y ? cells[x].Bounds.Y.CompareTo(cells[y].Bounds.Y) : x.CompareTo(y));
			int bottom = 0, growth = 0;
			for (int k = 0; k < order.Count; k++)
			{
				int i = order[k];
				Cell c = cells[i];
				Rectangle b = c.Bounds;
				for (int j = 0; j < k; j++)
				{
					int above = order[j];
					if (grown[above] > 0 && cells[above].Bounds.Y + had[above] <= b.Y)
						shifts[i] = Math.Max(shifts[i], shifts[above] + grown[above]);
				}
				had[i] = b.Height >= 0 ? b.Height : Math.Max(0, Height - b.Y);
				int need = had[i];
				if (c.AutoHeight || Height < 0)
				{
					int w = b.Width < 0 ? width - b.X : b.Width;
					c.SetContext(list, this, row, null);
					need = c.MeasureHeight(g, c.CellSource.GetValue(row, i), w);
					if (c.AutoHeight) grown[i] = Math.Max(0, need - had[i]);
				}
				bottom = Math.Max(bottom, b.Y + shifts[i] + need);
				growth = Math.Max(growth, shifts[i] + grown[i]);
			}
			return Height >= 0 ? Height + growth : Math.Max(bottom, 1);
		}

		internal AdvancedList DrawingList;

		internal void DrawRow(Graphics gr, AdvancedList list, Row row, int x, int y, int width, int height)
		{
			DrawingList = list;
			try
			{
				Draw(gr, x, y, row, width, height);
			}
			finally
			{
				DrawingList = null;
			}
		}

		/// <summary>Draws the background and the cells of a row in the rectangle (xOffset, yOffset, width, height).</summary>
		protected virtual void Draw(Graphics gr, int xOffset, int yOffset, Row row, int width, int height)
		{
			Rectangle r = new Rectangle(xOffset, yOffset, width, height);
			if (GradientBackColor != null && GradientBackColor.CanDraw) GradientBackColor.Fill(gr, r);
			else if (!BackColor.IsEmpty && BackColor.A != 0)
				using (SolidBrush b = new SolidBrush(BackColor)) gr.FillRectangle(b, r);

			AdvancedList list = DrawingList;
			int[] shifts = new int[cells.Count];
			if (!FixedHeight) Layout(gr, list, row, width, shifts);
			Region oldClip = gr.Clip;
			try
			{
				gr.IntersectClip(r);
				for (int i = 0; i < cells.Count; i++)
				{
					Cell cell = cells[i];
					if (!cell.Visible) continue;
					object raw = cell.CellSource.GetValue(row, i);
					if (cell.CustomizeCell && list != null)
					{
						cell = list.Customize(cell, row);
						if (cell == null || !cell.Visible) continue;
						raw = cell.CellSource.GetValue(row, i);
					}
					Rectangle cr = cell.Resolve(xOffset, yOffset, width, height);
					cr.Y += shifts[i];
					if (cell.Bounds.Height < 0) cr.Height -= shifts[i];
					if (cr.Width <= 0) continue;
					cell.SetContext(list, this, row, raw);
					if (cell.AutoHeight)
						cr.Height = Math.Max(cr.Height, cell.MeasureHeight(gr, raw, cr.Width));
					if (cr.Height <= 0) continue;
					object data = cell.PrepareData(raw);
					cell.SetContext(list, this, row, data);
					cell.Paint(gr, cr, data);
				}
			}
			finally
			{
				gr.Clip = oldClip;
				oldClip.Dispose();
			}
		}
	}
}
