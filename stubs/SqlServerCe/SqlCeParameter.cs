// Stand-in for System.Data.SqlServerCe.SqlCeParameter and SqlCeParameterCollection (SQL Server Compact 3.5): named
// (@name, matched without regard to case or to the @) and positional (?) parameters of a SqlCeCommand.
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;

namespace System.Data.SqlServerCe
{
	public sealed class SqlCeParameter : DbParameter
	{
		private string name = string.Empty;
		private object value;
		private SqlDbType sqlDbType = SqlDbType.NVarChar;
		private bool typeSet;

		public SqlCeParameter()
		{
		}

		public SqlCeParameter(string name, object value)
		{
			ParameterName = name;
			this.value = value;
		}

		public SqlCeParameter(string name, SqlDbType dataType)
		{
			ParameterName = name;
			SqlDbType = dataType;
		}

		public SqlCeParameter(string name, SqlDbType dataType, int size)
			: this(name, dataType)
		{
			Size = size;
		}

		public override string ParameterName
		{
			get { return name; }
			set { name = value ?? string.Empty; }
		}

		/// <summary>
		/// Setting Value never changes SqlDbType in this stub. A parameter given only a value keeps
		/// NVarChar, and BindValue then hands the value to ToSqlite without converting it. The
		/// public SqlCeParameter instead infers its type from the value.
		/// </summary>
		public override object Value
		{
			get { return value; }
			set { this.value = value; }
		}

		public SqlDbType SqlDbType
		{
			get { return sqlDbType; }
			set
			{
				sqlDbType = value;
				typeSet = true;
			}
		}

		public override DbType DbType
		{
			get
			{
				switch (sqlDbType)
				{
					case SqlDbType.BigInt: return DbType.Int64;
					case SqlDbType.Int: return DbType.Int32;
					case SqlDbType.SmallInt: return DbType.Int16;
					case SqlDbType.TinyInt: return DbType.Byte;
					case SqlDbType.Bit: return DbType.Boolean;
					case SqlDbType.DateTime: return DbType.DateTime;
					case SqlDbType.Decimal:
					case SqlDbType.Money: return DbType.Decimal;
					case SqlDbType.Float: return DbType.Double;
					case SqlDbType.Real: return DbType.Single;
					case SqlDbType.UniqueIdentifier: return DbType.Guid;
					case SqlDbType.Image:
					case SqlDbType.VarBinary:
					case SqlDbType.Binary:
					case SqlDbType.Timestamp: return DbType.Binary;
					default: return DbType.String;
				}
			}
			set
			{
				switch (value)
				{
					case DbType.Int64: SqlDbType = SqlDbType.BigInt; break;
					case DbType.Int32: SqlDbType = SqlDbType.Int; break;
					case DbType.Int16: SqlDbType = SqlDbType.SmallInt; break;
					case DbType.Byte: SqlDbType = SqlDbType.TinyInt; break;
					case DbType.Boolean: SqlDbType = SqlDbType.Bit; break;
					case DbType.DateTime: SqlDbType = SqlDbType.DateTime; break;
					case DbType.Decimal:
					case DbType.Currency: SqlDbType = SqlDbType.Decimal; break;
					case DbType.Double: SqlDbType = SqlDbType.Float; break;
					case DbType.Single: SqlDbType = SqlDbType.Real; break;
					case DbType.Guid: SqlDbType = SqlDbType.UniqueIdentifier; break;
					case DbType.Binary: SqlDbType = SqlDbType.VarBinary; break;
					default: SqlDbType = SqlDbType.NVarChar; break;
				}
			}
		}

		public override ParameterDirection Direction { get; set; } = ParameterDirection.Input;

		public override bool IsNullable { get; set; }

		public override int Size { get; set; }

		public override string SourceColumn { get; set; } = string.Empty;

		public override bool SourceColumnNullMapping { get; set; }

		public override DataRowVersion SourceVersion { get; set; } = DataRowVersion.Current;

		public override void ResetDbType()
		{
			sqlDbType = SqlDbType.NVarChar;
			typeSet = false;
		}

		/// <summary>The parameter's name without the leading @.</summary>
		internal string BareName
		{
			get { return name.StartsWith("@", StringComparison.Ordinal) ? name.Substring(1) : name; }
		}

		/// <summary>The value as bound to SQLite, converted to the parameter's SqlDbType when one was given.</summary>
		internal object BindValue()
		{
			object v = value;
			if (v == null || v is DBNull)
				return DBNull.Value;
			if (typeSet)
			{
				try
				{
					switch (sqlDbType)
					{
						case SqlDbType.BigInt: v = Convert.ToInt64(v, CultureInfo.InvariantCulture); break;
						case SqlDbType.Int: v = Convert.ToInt32(v, CultureInfo.InvariantCulture); break;
						case SqlDbType.SmallInt: v = Convert.ToInt16(v, CultureInfo.InvariantCulture); break;
						case SqlDbType.TinyInt: v = Convert.ToByte(v, CultureInfo.InvariantCulture); break;
						case SqlDbType.Bit: v = Convert.ToBoolean(v, CultureInfo.InvariantCulture); break;
						case SqlDbType.DateTime: v = Convert.ToDateTime(v, CultureInfo.InvariantCulture); break;
						case SqlDbType.Float: v = Convert.ToDouble(v, CultureInfo.InvariantCulture); break;
						case SqlDbType.Real: v = Convert.ToSingle(v, CultureInfo.InvariantCulture); break;
						case SqlDbType.Decimal:
						case SqlDbType.Money: v = Convert.ToDecimal(v, CultureInfo.InvariantCulture); break;
						case SqlDbType.UniqueIdentifier: if (v is string) v = new Guid((string)v); break;
						case SqlDbType.NVarChar:
						case SqlDbType.NChar:
						case SqlDbType.NText:
							if (!(v is string) && !(v is Guid) && !(v is DateTime)) v = Convert.ToString(v, CultureInfo.InvariantCulture);
							break;
					}
				}
				catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException)
				{
					throw new SqlCeException(SqlCeException.ParseError, unchecked((int)0x80040E07),
						"Data conversion failed for parameter " + name + " [ " + e.Message + " ]");
				}
			}
			return ToSqlite(v);
		}

		/// <summary>Converts a CLR value to what SQLite stores for it (GUIDs as text, unsigned and enum values as integers).</summary>
		internal static object ToSqlite(object v)
		{
			if (v == null || v is DBNull)
				return DBNull.Value;
			if (v is Guid)
				return ((Guid)v).ToString("D");
			if (v is Enum)
				return Convert.ToInt64(v, CultureInfo.InvariantCulture);
			if (v is ulong)
				return unchecked((long)(ulong)v);
			if (v is uint)
				return (long)(uint)v;
			if (v is ushort)
				return (int)(ushort)v;
			if (v is sbyte)
				return (int)(sbyte)v;
			if (v is char)
				return v.ToString();
			if (v is bool)
				return (bool)v ? 1L : 0L;
			if (v is decimal)
				return ((decimal)v).ToString(CultureInfo.InvariantCulture);
			if (v is DateTime)
				return SqlCeValues.FormatDateTime((DateTime)v);
			return v;
		}
	}

	public sealed class SqlCeParameterCollection : DbParameterCollection
	{
		private readonly List<SqlCeParameter> items = new List<SqlCeParameter>();

		public SqlCeParameter Add(SqlCeParameter value)
		{
			if (value == null)
				throw new ArgumentNullException("value");
			items.Add(value);
			return value;
		}

		public override int Add(object value)
		{
			Add((SqlCeParameter)value);
			return items.Count - 1;
		}

		public SqlCeParameter Add(string parameterName, object value)
		{
			return Add(new SqlCeParameter(parameterName, value));
		}

		public SqlCeParameter Add(string parameterName, SqlDbType type)
		{
			return Add(new SqlCeParameter(parameterName, type));
		}

		public SqlCeParameter Add(string parameterName, SqlDbType type, int size)
		{
			return Add(new SqlCeParameter(parameterName, type, size));
		}

		public SqlCeParameter AddWithValue(string parameterName, object value)
		{
			return Add(new SqlCeParameter(parameterName, value));
		}

		public void AddRange(SqlCeParameter[] values)
		{
			if (values == null)
				return;
			foreach (var p in values)
				Add(p);
		}

		public override void AddRange(Array values)
		{
			foreach (object p in values)
				Add((SqlCeParameter)p);
		}

		public new SqlCeParameter this[int index]
		{
			get { return items[index]; }
			set { items[index] = value; }
		}

		public new SqlCeParameter this[string parameterName]
		{
			get
			{
				int i = IndexOf(parameterName);
				if (i < 0)
					throw new IndexOutOfRangeException("A SqlCeParameter with ParameterName '" + parameterName + "' is not contained by this SqlCeParameterCollection.");
				return items[i];
			}
			set
			{
				int i = IndexOf(parameterName);
				if (i < 0)
					throw new IndexOutOfRangeException("A SqlCeParameter with ParameterName '" + parameterName + "' is not contained by this SqlCeParameterCollection.");
				items[i] = value;
			}
		}

		internal static string Bare(string name)
		{
			name = name ?? string.Empty;
			return name.StartsWith("@", StringComparison.Ordinal) ? name.Substring(1) : name;
		}

		public override int Count { get { return items.Count; } }

		public override object SyncRoot { get { return ((ICollection)items).SyncRoot; } }

		public override void Clear()
		{
			items.Clear();
		}

		public override bool Contains(object value)
		{
			return items.Contains(value as SqlCeParameter);
		}

		public override bool Contains(string value)
		{
			return IndexOf(value) >= 0;
		}

		public override void CopyTo(Array array, int index)
		{
			((ICollection)items).CopyTo(array, index);
		}

		public override IEnumerator GetEnumerator()
		{
			return items.GetEnumerator();
		}

		protected override DbParameter GetParameter(int index)
		{
			return items[index];
		}

		protected override DbParameter GetParameter(string parameterName)
		{
			return this[parameterName];
		}

		public override int IndexOf(object value)
		{
			return items.IndexOf(value as SqlCeParameter);
		}

		public override int IndexOf(string parameterName)
		{
			string bare = Bare(parameterName);
			for (int i = 0; i < items.Count; i++)
			{
				if (string.Equals(items[i].BareName, bare, StringComparison.OrdinalIgnoreCase))
					return i;
			}
			return -1;
		}

		public override void Insert(int index, object value)
		{
			items.Insert(index, (SqlCeParameter)value);
		}

		public override void Remove(object value)
		{
			items.Remove(value as SqlCeParameter);
		}

		public override void RemoveAt(int index)
		{
			items.RemoveAt(index);
		}

		public override void RemoveAt(string parameterName)
		{
			int i = IndexOf(parameterName);
			if (i >= 0)
				items.RemoveAt(i);
		}

		protected override void SetParameter(int index, DbParameter value)
		{
			items[index] = (SqlCeParameter)value;
		}

		protected override void SetParameter(string parameterName, DbParameter value)
		{
			this[parameterName] = (SqlCeParameter)value;
		}
	}
}
