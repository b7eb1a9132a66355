// Stand-in for the rows of Renvaren.Controls.AdvancedList (Row, BoundRow, HeaderRow, Mapping, the row collection)
// and the list's event arguments and handlers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;

namespace Renvaren.Controls.AdvancedList
{
	/// <summary>Names of the columns of an unbound row's data, in order.</summary>
	public class Mapping
	{
		readonly string[] names;

		public Mapping(params string[] names)
		{
			this.names = names ?? new string[0];
		}

		internal int IndexOf(string name)
		{
			for (int i = 0; i < names.Length; i++)
				if (string.Equals(names[i], name, StringComparison.Ordinal)) return i;
			for (int i = 0; i < names.Length; i++)
				if (string.Equals(names[i], name, StringComparison.OrdinalIgnoreCase)) return i;
			return -1;
		}
	}

	/// <summary>One row of the list: its data and the templates it is drawn with.</summary>
	public class Row
	{
		internal AdvancedList Owner;
		internal bool InheritTemplates;
		internal int LaidOutHeight = -1;
		object[] data;
		Mapping mapping;

		public Row()
		{
			InheritTemplates = true;
			TemplateIndex = 0;
			SelectedTemplateIndex = 0;
			ActiveTemplateIndex = -1;
			AlternateTemplateIndex = -1;
			data = new object[0];
		}

		public Row(int templateIndex, int selectedTemplateIndex, int activeTemplateIndex, int alternateTemplateIndex, string[] data)
			: this(templateIndex, selectedTemplateIndex, activeTemplateIndex, alternateTemplateIndex, data, null)
		{
		}

		public Row(int templateIndex, int selectedTemplateIndex, int activeTemplateIndex, int alternateTemplateIndex, string[] data, Mapping mapping)
		{
			TemplateIndex = templateIndex;
			SelectedTemplateIndex = selectedTemplateIndex;
			ActiveTemplateIndex = activeTemplateIndex;
			AlternateTemplateIndex = alternateTemplateIndex;
			this.data = data == null ? new object[0] : (object[])data.Clone();
			this.mapping = mapping;
		}

		public Row(int templateIndex, int selectedTemplateIndex, string[] data, Mapping mapping)
			: this(templateIndex, selectedTemplateIndex, -1, -1, data, mapping)
		{
		}

		public Row(int templateIndex, int selectedTemplateIndex, int activeTemplateIndex, int alternateTemplateIndex, ICollection data)
		{
			TemplateIndex = templateIndex;
			SelectedTemplateIndex = selectedTemplateIndex;
			ActiveTemplateIndex = activeTemplateIndex;
			AlternateTemplateIndex = alternateTemplateIndex;
			this.data = new object[data == null ? 0 : data.Count];
			if (data != null) data.CopyTo(this.data, 0);
		}

		int templateIndex, selectedTemplateIndex, activeTemplateIndex, alternateTemplateIndex;

		public int TemplateIndex { get { return templateIndex; } set { templateIndex = value; TemplatesChanged(); } }
		public int SelectedTemplateIndex { get { return selectedTemplateIndex; } set { selectedTemplateIndex = value; TemplatesChanged(); } }
		public int ActiveTemplateIndex { get { return activeTemplateIndex; } set { activeTemplateIndex = value; TemplatesChanged(); } }
		public int AlternateTemplateIndex { get { return alternateTemplateIndex; } set { alternateTemplateIndex = value; TemplatesChanged(); } }
		public object Tag { get; set; }

		void TemplatesChanged()
		{
			LaidOutHeight = -1;
			if (Owner != null) Owner.Invalidate();
		}

		/// <summary>The data as text, one string per column.</summary>
		public string[] StringData
		{
			get
			{
				string[] s = new string[data.Length];
				for (int i = 0; i < data.Length; i++) s[i] = data[i] == null ? null : Convert.ToString(data[i]);
				return s;
			}
			set
			{
				data = value == null ? new object[0] : (object[])value.Clone();
				Update();
			}
		}

		/// <summary>Position in the list's rows; -1 when the row is in no list.</summary>
		public virtual int Index
		{
			get { return Owner == null ? -1 : Owner.DataRows.IndexOf(this); }
		}

		/// <summary>Height the row takes in the list (its template's height, or its content's when automatic).</summary>
		public int Height
		{
			get
			{
				if (Owner != null) return Owner.RowHeight(this, Index);
				RowTemplate t = Template;
				return t == null ? 0 : Math.Max(0, t.Height);
			}
		}

		/// <summary>True for the list's active row; setting it makes the row active.</summary>
		public bool Selected
		{
			get { return Owner != null && Owner.ActiveRowIndex >= 0 && Owner.ActiveRowIndex == Index; }
			set
			{
				if (Owner == null) return;
				int i = Index;
				if (value && i >= 0) Owner.ActiveRowIndex = i;
				else if (!value && i >= 0 && Owner.ActiveRowIndex == i) Owner.ActiveRowIndex = -1;
			}
		}

		/// <summary>The template the row is drawn with now.</summary>
		public RowTemplate Template
		{
			get { return Owner == null ? null : Owner.TemplateFor(this, Index); }
		}

		/// <summary>Redraws the row (after its data changed).</summary>
		public void Update()
		{
			LaidOutHeight = -1;
			if (Owner != null) Owner.RowChanged(this);
		}

		public object this[int index]
		{
			get { return GetValue(index); }
			set { SetValue(index, value); }
		}

		public object this[string name]
		{
			get { return GetValue(name); }
		}

		internal virtual object GetValue(int index)
		{
			return index >= 0 && index < data.Length ? data[index] : null;
		}

		internal virtual void SetValue(int index, object value)
		{
			if (index < 0) return;
			if (index >= data.Length) Array.Resize(ref data, index + 1);
			data[index] = value;
			Update();
		}

		internal virtual object GetValue(string name)
		{
			if (mapping != null)
			{
				int i = mapping.IndexOf(name);
				return i >= 0 ? GetValue(i) : null;
			}
			int n;
			if (int.TryParse(name, out n)) return GetValue(n);
			return null;
		}
	}

	/// <summary>A row made for an item of the list's DataSource.</summary>
	public class BoundRow : Row
	{
		internal int SourceIndex;

		internal BoundRow(object data)
		{
			Data = data;
		}

		/// <summary>The item of the DataSource.</summary>
		public object Data { get; internal set; }

		internal override object GetValue(int index)
		{
			object d = Data;
			if (d == null || index < 0) return null;
			DataRowView drv = d as DataRowView;
			if (drv != null) return index < drv.Row.Table.Columns.Count ? drv[index] : null;
			DataRow dr = d as DataRow;
			if (dr != null) return index < dr.Table.Columns.Count ? dr[index] : null;
			if (d is string || d.GetType().IsPrimitive) return index == 0 ? d : null;
			IList l = d as IList;
			if (l != null) return index < l.Count ? l[index] : null;
			PropertyDescriptorCollection props = TypeDescriptor.GetProperties(ColumnType(d));
			return index < props.Count ? props[index].GetValue(d) : null;
		}

		/// <summary>
		/// The type whose properties are the columns: as a bound list takes them, the item type of a list typed by a class
		/// (List&lt;T&gt;, BindingList&lt;T&gt;), else the item's own type.
		/// </summary>
		Type ColumnType(object d)
		{
			object source = Owner == null ? null : Owner.DataSource;
			IListSource ls = source as IListSource;
			IList list = ls != null ? ls.GetList() : source as IList;
			System.Reflection.PropertyInfo indexer = list == null ? null : list.GetType().GetProperty("Item", new[] { typeof(int) });
			Type t = indexer == null ? null : indexer.PropertyType;
			return t != null && t.IsClass && t != typeof(object) && t.IsInstanceOfType(d) ? t : d.GetType();
		}

		internal override void SetValue(int index, object value)
		{
		}

		internal override object GetValue(string name)
		{
			object d = Data;
			if (d == null || string.IsNullOrEmpty(name)) return null;
			DataRowView drv = d as DataRowView;
			if (drv != null) return drv.Row.Table.Columns.Contains(name) ? drv[name] : null;
			DataRow dr = d as DataRow;
			if (dr != null) return dr.Table.Columns.Contains(name) ? dr[name] : null;
			PropertyDescriptor p = TypeDescriptor.GetProperties(d).Find(name, true);
			if (p != null) return p.GetValue(d);
			foreach (Type it in d.GetType().GetInterfaces())
			{
				System.Reflection.PropertyInfo ip = it.GetProperty(name);
				if (ip != null && ip.GetIndexParameters().Length == 0) return ip.GetValue(d, null);
			}
			System.Reflection.FieldInfo f = d.GetType().GetField(name);
			if (f != null) return f.GetValue(d);
			IDictionary dict = d as IDictionary;
			if (dict != null && dict.Contains(name)) return dict[name];
			return null;
		}
	}

	/// <summary>The header or footer row: texts drawn with a template above or below the rows.</summary>
	public class HeaderRow : Row
	{
		public HeaderRow()
		{
			InheritTemplates = false;
		}

		public HeaderRow(int templateIndex, string[] data) : base(templateIndex, templateIndex, -1, -1, data)
		{
		}

		public HeaderRow(int templateIndex, List<string> data) : this(templateIndex, data == null ? null : data.ToArray())
		{
		}

		public override int Index { get { return -1; } }

		public new string this[int index]
		{
			get { object o = GetValue(index); return o == null ? null : o.ToString(); }
			set { SetValue(index, value); }
		}

		public IEnumerator<string> GetEnumerator()
		{
			string[] s = StringData;
			for (int i = 0; i < s.Length; i++) yield return s[i];
		}
	}

	/// <summary>The rows of a list.</summary>
	public class RowCollection : ItemCollection<Row>
	{
		internal AdvancedList Owner;

		internal override void OnAdded(Row item)
		{
			if (Owner != null) Owner.Adopt(item);
		}
	}

	public class RowEnteredEventArgs : EventArgs
	{
		public RowEnteredEventArgs(Row row)
		{
			DataRow = row;
		}

		public Row DataRow { get; private set; }
	}

	public class RowEventArgs : EventArgs
	{
		public RowEventArgs(Row row)
		{
			DataRow = row;
		}

		public Row DataRow { get; private set; }
	}

	public delegate void RowEventHandler(object sender, RowEventArgs e);

	public class CellEventArgs : EventArgs
	{
		public CellEventArgs(Row row, Cell cell, int rowIndex, int cellIndex)
		{
			DataRow = row;
			Cell = cell;
			RowIndex = rowIndex;
			CellIndex = cellIndex;
		}

		public Row DataRow { get; private set; }
		public Cell Cell { get; private set; }
		public int RowIndex { get; private set; }
		public int CellIndex { get; private set; }
	}

	public delegate void CellEventHandler(object sender, CellEventArgs e);

	public class CustomizeCellEventArgs : EventArgs
	{
		public CustomizeCellEventArgs(Cell cell, Row row)
		{
			Cell = cell;
			DataRow = row;
		}

		/// <summary>A copy of the template's cell for this row only; change it to change how the row draws it.</summary>
		public Cell Cell { get; private set; }
		public Row DataRow { get; private set; }
	}

	public delegate void CustomizeCellEventHandler(object sender, CustomizeCellEventArgs e);

	public class ValidateDataArgs : EventArgs
	{
		public ValidateDataArgs(Row row, int insertIndex)
		{
			DataRow = row;
			InsertIndex = insertIndex;
		}

		/// <summary>The row made for an item of the DataSource.</summary>
		public Row DataRow { get; private set; }
		/// <summary>Index of the item in the DataSource (and of the row in the list).</summary>
		public int InsertIndex { get; private set; }
	}

	public delegate void ValidateDataEventHandler(object sender, ValidateDataArgs e);
}
