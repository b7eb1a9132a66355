// Stand-in for the EntitySpaces entity (EntitySpaces.Core: IEntity, esEntity, esPropertyDescriptor, esUtility): one
// row (a DataRow typed by the generated metadata) with typed getters and setters, saved by its row state
// (INSERT / UPDATE keyed on the original primary key / DELETE).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Text.RegularExpressions;
using EntitySpaces.DynamicQuery;
using EntitySpaces.Interfaces;

namespace EntitySpaces.Core
{
	public interface IEntity
	{
		esConnection Connection { get; set; }
	}

	/// <summary>The entity's options: its connection, state and metadata.</summary>
	public class esEntityHelper
	{
		private readonly esEntity entity;

		internal esEntityHelper(esEntity entity)
		{
			this.entity = entity;
		}

		public esConnection Connection
		{
			get { return entity.Connection; }
			set { entity.Connection = value; }
		}

		/// <summary>The stored procedure that loads one row by primary key (not used: access is by dynamic SQL).</summary>
		public string spLoadByPrimaryKey
		{
			get { return "proc_" + esMetadata.TableName(entity.MetaInternal) + "LoadByPrimaryKey"; }
		}

		public bool IsDirty
		{
			get { return entity.Row != null && entity.Row.RowState != DataRowState.Unchanged; }
		}

		public bool HasData
		{
			get { return entity.Row != null; }
		}

		public IMetadata Meta
		{
			get { return entity.MetaInternal; }
		}
	}

	/// <remarks>
	/// For data binding an entity shows, besides its own properties, every other column of its row (columns selected
	/// from joined queries or under an alias) as a property.
	/// </remarks>
	[Serializable]
	public abstract class esEntity : IEntity, ICustomTypeDescriptor
	{
		[NonSerialized]
		private esEntityHelper helper;
		[NonSerialized]
		private DataRow row;
		private esConnection connection;

		protected esEntity()
		{
		}

		protected esEntity(DataRow row)
		{
			this.row = row;
			RowCount = row != null ? 1 : 0;
		}

		public DataRow Row
		{
			get { return row; }
			set { row = value; }
		}

		public int RowCount { get; protected set; }

		public esEntityHelper es
		{
			get { return helper ?? (helper = new esEntityHelper(this)); }
		}

		public esConnection Connection
		{
			get { return connection ?? (connection = new esConnection()); }
			set { connection = value; }
		}

		esConnection IEntity.Connection
		{
			get { return Connection; }
			set { Connection = value; }
		}

		protected virtual IMetadata Meta
		{
			get { return null; }
		}

		internal IMetadata MetaInternal
		{
			get
			{
				IMetadata meta = Meta;
				if (meta == null) throw new InvalidOperationException("EntitySpaces: " + GetType().Name + " has no metadata");
				return meta;
			}
		}

		#region Overridden by the generated classes

		public virtual void SetProperties(IDictionary values)
		{
			foreach (object key in values.Keys)
				SetProperty((string)key, values[key]);
		}

		public virtual void SetProperty(string name, object value)
		{
			SetColumn(name, value);
		}

		protected virtual List<esPropertyDescriptor> GetHierarchicalProperties()
		{
			return new List<esPropertyDescriptor>();
		}

		protected virtual List<esPropertyDescriptor> GetLocalBindingProperties()
		{
			return new List<esPropertyDescriptor>();
		}

		protected virtual void ApplyPreSaveKeys()
		{
		}

		protected virtual void ApplyPostSaveKeys()
		{
		}

		protected virtual void ApplyPostOneSaveKeys()
		{
		}

		#endregion

		#region Rows

		/// <summary>Starts a new (added) row with the columns of the metadata.</summary>
		public virtual void AddNew()
		{
			DataTable table = CreateTable(MetaInternal);
			DataRow newRow = table.NewRow();
			table.Rows.Add(newRow);
			row = newRow;
			RowCount = 1;
		}

		internal static DataTable CreateTable(IMetadata meta)
		{
			DataTable table = new DataTable(esMetadata.TableName(meta));
			foreach (esColumnMetadata c in meta.Columns)
				table.Columns.Add(c.Name, c.Type ?? typeof(object));
			return table;
		}

		protected bool PopulateEntity(DataTable table)
		{
			RowCount = table.Rows.Count;
			row = RowCount > 0 ? table.Rows[0] : null;
			return RowCount > 0;
		}

		/// <summary>Loading through stored procedures: not available, the provider works with dynamic SQL only.</summary>
		protected bool Load(esQueryType queryType, string query, esParameters parms)
		{
			// In this stub every query type throws NotSupportedException, Text included, whereas
			// EntitySpaces runs the stored procedure or SQL text and fills the entity with the
			// rows it returns.
			throw new NotSupportedException("EntitySpaces: " + queryType + " loads are not supported; use esSqlAccessType.DynamicSQL");
		}

		public void MarkAsDeleted()
		{
			if (row != null && row.RowState != DataRowState.Deleted && row.RowState != DataRowState.Detached)
				row.Delete();
		}

		public object GetColumn(string columnName)
		{
			if (row == null || !row.Table.Columns.Contains(columnName)) return DBNull.Value;
			return row.RowState == DataRowState.Deleted ? row[columnName, DataRowVersion.Original] : row[columnName];
		}

		public void SetColumn(string columnName, object value)
		{
			if (row == null) AddNew();
			if (!row.Table.Columns.Contains(columnName))
				row.Table.Columns.Add(columnName, value != null && value != DBNull.Value ? value.GetType() : typeof(object));
			SetValue(columnName, value);
		}

		private object GetValue(string columnName, Type type)
		{
			object value = GetColumn(columnName);
			if (value == DBNull.Value) return null;
			return esDb.Coerce(value, type);
		}

		/// <summary>Assigns the value (null = DBNull), creating the row first, and only when it differs.</summary>
		private void SetValue(string columnName, object value)
		{
			if (row == null) AddNew();
			DataColumn column = row.Table.Columns[columnName];
			if (column == null)
			{
				esColumnMetadata c = MetaInternal.Columns.FindByColumnName(columnName);
				column = row.Table.Columns.Add(columnName, c != null ? c.Type : value != null ? value.GetType() : typeof(object));
			}
			object newValue = value == null ? DBNull.Value : esDb.Coerce(value, column.DataType);
			object current = row[column];
			if (!object.Equals(current, newValue) || (current is byte[] && !ReferenceEquals(current, newValue)))
				row[column] = newValue;
		}

		public string GetSystemString(string columnName) { return (string)GetValue(columnName, typeof(string)); }
		public void SetSystemString(string columnName, string value) { SetValue(columnName, value); }
		public Guid? GetSystemGuid(string columnName) { return (Guid?)GetValue(columnName, typeof(Guid)); }
		public void SetSystemGuid(string columnName, Guid? value) { SetValue(columnName, value); }
		public DateTime? GetSystemDateTime(string columnName) { return (DateTime?)GetValue(columnName, typeof(DateTime)); }
		public void SetSystemDateTime(string columnName, DateTime? value) { SetValue(columnName, value); }
		public int? GetSystemInt32(string columnName) { return (int?)GetValue(columnName, typeof(int)); }
		public void SetSystemInt32(string columnName, int? value) { SetValue(columnName, value); }
		public decimal? GetSystemDecimal(string columnName) { return (decimal?)GetValue(columnName, typeof(decimal)); }
		public void SetSystemDecimal(string columnName, decimal? value) { SetValue(columnName, value); }
		public double? GetSystemDouble(string columnName) { return (double?)GetValue(columnName, typeof(double)); }
		public void SetSystemDouble(string columnName, double? value) { SetValue(columnName, value); }
		public bool? GetSystemBoolean(string columnName) { return (bool?)GetValue(columnName, typeof(bool)); }
		public void SetSystemBoolean(string columnName, bool? value) { SetValue(columnName, value); }
		public byte[] GetSystemByteArray(string columnName) { return (byte[])GetValue(columnName, typeof(byte[])); }
		public void SetSystemByteArray(string columnName, byte[] value) { SetValue(columnName, value); }

		#endregion

		#region Save

		public virtual void Save()
		{
			Save(es.Connection.SqlAccessType);
		}

		/// <summary>
		/// The sqlAccessType argument is ignored in this stub: the row is always written as
		/// generated INSERT, UPDATE or DELETE text, whereas EntitySpaces saves through the
		/// generated stored procedures when StoredProcedure access is chosen.
		/// </summary>
		public virtual void Save(esSqlAccessType sqlAccessType)
		{
			if (row == null) return;
			using (esTransactionScope scope = new esTransactionScope())
			{
				SaveRow();
				scope.Complete();
			}
			if (row != null && row.RowState == DataRowState.Detached)
			{
				row = null;
				RowCount = 0;
			}
		}

		/// <summary>Writes the row according to its state and accepts it; true if a statement was run.</summary>
		internal bool SaveRow()
		{
			if (row == null) return false;
			DataRowState state = row.RowState;
			if (state != DataRowState.Added && state != DataRowState.Modified && state != DataRowState.Deleted)
				return false;
			if (state == DataRowState.Added) ApplyPreSaveKeys();

			IMetadata meta = MetaInternal;
			DataRow r = row;
			bool ran = esDb.Run(Connection, command =>
			{
				if (!BuildSave(command, meta, r, state)) return false;
				command.ExecuteNonQuery();
				return true;
			});
			ApplyPostSaveKeys();
			ApplyPostOneSaveKeys();
			r.AcceptChanges();
			return ran;
		}

		private static bool BuildSave(IDbCommand command, IMetadata meta, DataRow r, DataRowState state)
		{
			string table = "[" + esMetadata.TableName(meta) + "]";
			List<string> parts = new List<string>();
			int n = 0;
			Func<object, string> param = v =>
			{
				string name = "@p" + (n++).ToString(System.Globalization.CultureInfo.InvariantCulture);
				esDb.AddParameter(command, name, v);
				return name;
			};

			if (state == DataRowState.Added)
			{
				List<string> names = new List<string>();
				foreach (esColumnMetadata c in meta.Columns)
				{
					if (!r.Table.Columns.Contains(c.Name) || r[c.Name] == DBNull.Value) continue;
					names.Add("[" + c.Name + "]");
					parts.Add(param(r[c.Name]));
				}
				command.CommandText = names.Count == 0
					? "INSERT INTO " + table + " DEFAULT VALUES"
					: "INSERT INTO " + table + " (" + string.Join(", ", names.ToArray()) + ") VALUES (" + string.Join(", ", parts.ToArray()) + ")";
				return true;
			}

			if (state == DataRowState.Modified)
			{
				foreach (esColumnMetadata c in meta.Columns)
				{
					if (!r.Table.Columns.Contains(c.Name)) continue;
					object current = r[c.Name, DataRowVersion.Current];
					object original = r[c.Name, DataRowVersion.Original];
					if (SameValue(current, original)) continue;
					parts.Add("[" + c.Name + "] = " + param(current));
				}
				if (parts.Count == 0) return false;
				command.CommandText = "UPDATE " + table + " SET " + string.Join(", ", parts.ToArray()) + " WHERE " + KeyCondition(meta, r, param);
				return true;
			}

			command.CommandText = "DELETE FROM " + table + " WHERE " + KeyCondition(meta, r, param);
			return true;
		}

		private static bool SameValue(object a, object b)
		{
			if (a is byte[] && b is byte[])
			{
				byte[] x = (byte[])a, y = (byte[])b;
				if (x.Length != y.Length) return false;
				for (int i = 0; i < x.Length; i++) if (x[i] != y[i]) return false;
				return true;
			}
			return object.Equals(a, b);
		}

		/// <summary>The primary key columns compared with the row's original values.</summary>
		private static string KeyCondition(IMetadata meta, DataRow r, Func<object, string> param)
		{
			List<string> parts = new List<string>();
			foreach (esColumnMetadata c in meta.Columns)
			{
				if (!c.IsInPrimaryKey) continue;
				if (!r.Table.Columns.Contains(c.Name))
					throw new InvalidOperationException("EntitySpaces: the primary key column " + c.Name + " was not loaded");
				object original = r[c.Name, DataRowVersion.Original];
				parts.Add(original == DBNull.Value ? "[" + c.Name + "] IS NULL" : "[" + c.Name + "] = " + param(original));
			}
			if (parts.Count == 0)
				throw new InvalidOperationException("EntitySpaces: " + esMetadata.TableName(meta) + " has no primary key");
			return string.Join(" AND ", parts.ToArray());
		}

		#endregion

		#region Data binding

		PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties()
		{
			return ((ICustomTypeDescriptor)this).GetProperties(null);
		}

		PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties(Attribute[] attributes)
		{
			PropertyDescriptorCollection own = TypeDescriptor.GetProperties(this, attributes, true);
			if (row == null) return own;
			List<PropertyDescriptor> all = new List<PropertyDescriptor>();
			foreach (PropertyDescriptor p in own) all.Add(p);
			foreach (DataColumn c in row.Table.Columns)
				if (own.Find(c.ColumnName, false) == null)
					all.Add(new esColumnPropertyDescriptor(c.ColumnName, c.DataType));
			return new PropertyDescriptorCollection(all.ToArray());
		}

		AttributeCollection ICustomTypeDescriptor.GetAttributes() { return TypeDescriptor.GetAttributes(this, true); }
		string ICustomTypeDescriptor.GetClassName() { return TypeDescriptor.GetClassName(this, true); }
		string ICustomTypeDescriptor.GetComponentName() { return TypeDescriptor.GetComponentName(this, true); }
		TypeConverter ICustomTypeDescriptor.GetConverter() { return TypeDescriptor.GetConverter(this, true); }
		EventDescriptor ICustomTypeDescriptor.GetDefaultEvent() { return TypeDescriptor.GetDefaultEvent(this, true); }
		PropertyDescriptor ICustomTypeDescriptor.GetDefaultProperty() { return TypeDescriptor.GetDefaultProperty(this, true); }
		object ICustomTypeDescriptor.GetEditor(Type editorBaseType) { return TypeDescriptor.GetEditor(this, editorBaseType, true); }
		EventDescriptorCollection ICustomTypeDescriptor.GetEvents() { return TypeDescriptor.GetEvents(this, true); }
		EventDescriptorCollection ICustomTypeDescriptor.GetEvents(Attribute[] attributes) { return TypeDescriptor.GetEvents(this, attributes, true); }
		object ICustomTypeDescriptor.GetPropertyOwner(PropertyDescriptor pd) { return this; }

		/// <summary>A column of the entity's row that no property of the entity class covers.</summary>
		private sealed class esColumnPropertyDescriptor : PropertyDescriptor
		{
			private readonly Type type;

			public esColumnPropertyDescriptor(string name, Type type) : base(name, null)
			{
				this.type = type;
			}

			public override Type ComponentType { get { return typeof(esEntity); } }
			public override bool IsReadOnly { get { return false; } }
			public override Type PropertyType { get { return type; } }
			public override bool CanResetValue(object component) { return false; }
			public override void ResetValue(object component) { }
			public override bool ShouldSerializeValue(object component) { return false; }

			public override object GetValue(object component)
			{
				object value = ((esEntity)component).GetColumn(Name);
				return value == DBNull.Value ? null : value;
			}

			public override void SetValue(object component, object value)
			{
				((esEntity)component).SetColumn(Name, value);
			}
		}

		#endregion
	}

	/// <summary>Describes a property of an entity offered for data binding.</summary>
	public class esPropertyDescriptor
	{
		public esPropertyDescriptor(object containedEntity, string propertyName, Type propertyType)
		{
			ContainedEntity = containedEntity;
			Name = propertyName;
			PropertyType = propertyType;
		}

		public object ContainedEntity { get; private set; }
		public string Name { get; private set; }
		public Type PropertyType { get; private set; }
	}

	/// <summary>Runs SQL text on the default connection.</summary>
	public class esUtility
	{
		private static readonly Regex CountQuery = new Regex(@"^\s*select\s+count\s*\(", RegexOptions.IgnoreCase);

		public esConnection Connection { get; set; }

		/// <summary>The first column of the first row of <paramref name="query"/>; a COUNT comes back as an Int32.</summary>
		public object ExecuteScalar(esQueryType queryType, string query)
		{
			// Only esQueryType.Text runs in this stub; EntitySpaces also executes a stored
			// procedure when StoredProcedure is given.
			if (queryType != esQueryType.Text)
				throw new NotSupportedException("EntitySpaces: " + queryType + " is not supported; use esQueryType.Text");
			return esDb.Run(Connection, command =>
			{
				command.CommandText = query;
				object value = command.ExecuteScalar();
				if (value is long && CountQuery.IsMatch(query)) value = Convert.ToInt32(value);
				return value;
			});
		}
	}
}
