// Stand-in for System.Data.SqlServerCe.SqlCeDataReader (SQL Server Compact 3.5): a forward-only reader over a SQLite
// result. Values come back as the CLR types of the declared SQL CE column types (uniqueidentifier -> Guid, int -> Int32,
// datetime -> DateTime, bit -> Boolean, image -> byte[], numeric/money -> Decimal ...); COUNT(...) comes back as Int32.
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Data.Common;
using System.Globalization;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
	public class SqlCeDataReader : DbDataReader
	{
		private readonly SqliteDataReader inner;
		private readonly IDictionary<string, Type> expressionTypes;
		private readonly SqlCeConnection closeWith;
		private bool closed;
		internal SqliteCommand Command;

		internal SqlCeDataReader(SqliteDataReader inner, IDictionary<string, Type> expressionTypes, SqlCeConnection closeWith)
		{
			this.inner = inner;
			this.expressionTypes = expressionTypes;
			this.closeWith = closeWith;
		}

		/// <summary>For SqlCeResultSet, which keeps its own rows.</summary>
		internal SqlCeDataReader()
		{
		}

		public override bool Read()
		{
			CheckOpen();
			try
			{
				return inner.Read();
			}
			catch (SqliteException e)
			{
				throw SqlCeException.From(e);
			}
		}

		public override int FieldCount { get { return inner.FieldCount; } }

		public override string GetName(int ordinal)
		{
			return inner.GetName(ordinal);
		}

		public override string GetDataTypeName(int ordinal)
		{
			string t = inner.GetDataTypeName(ordinal);
			return string.IsNullOrEmpty(t) ? SqlCeValues.TypeName(GetFieldType(ordinal)) : t;
		}

		/// <summary>The type an expression column (one without a declared type) comes back as, if SQL CE gives it one.</summary>
		private Type ExpressionType(int ordinal)
		{
			Type t;
			if (expressionTypes == null || !string.IsNullOrEmpty(inner.GetDataTypeName(ordinal)))
				return null;
			return expressionTypes.TryGetValue(SqlTranslator.NormaliseName(inner.GetName(ordinal)), out t) ? t : null;
		}

		public override Type GetFieldType(int ordinal)
		{
			Type t = ExpressionType(ordinal);
			if (t != null)
				return t;
			try
			{
				return inner.GetFieldType(ordinal);
			}
			catch (Exception)
			{
				return typeof(object);
			}
		}

		public override object GetValue(int ordinal)
		{
			CheckOpen();
			object v;
			try
			{
				v = inner.GetValue(ordinal);
			}
			catch (SqliteException e)
			{
				throw SqlCeException.From(e);
			}
			Type t = ExpressionType(ordinal);
			if (t != null && v != null && !(v is DBNull) && v.GetType() != t)
				v = SqlCeValues.Coerce(v, t);
			return v ?? DBNull.Value;
		}

		public override bool IsClosed { get { return closed; } }

		public override bool HasRows { get { return inner.HasRows; } }

		public override int RecordsAffected { get { return inner == null ? -1 : inner.RecordsAffected; } }

		public override int Depth { get { return 0; } }

		public override bool NextResult()
		{
			return inner.NextResult();
		}

		public override void Close()
		{
			if (closed)
				return;
			closed = true;
			if (inner != null)
				inner.Close();
			if (Command != null)
				Command.Dispose();
			if (closeWith != null)
				closeWith.Close();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				Close();
			base.Dispose(disposing);
		}

		protected void CheckOpen()
		{
			if (closed)
				throw new InvalidOperationException("The reader is closed.");
		}

		public override object this[int ordinal] { get { return GetValue(ordinal); } }

		public override object this[string name] { get { return GetValue(GetOrdinal(name)); } }

		public override int GetOrdinal(string name)
		{
			int n = FieldCount;
			for (int i = 0; i < n; i++)
			{
				if (string.Equals(GetName(i), name, StringComparison.Ordinal))
					return i;
			}
			for (int i = 0; i < n; i++)
			{
				if (string.Equals(GetName(i), name, StringComparison.OrdinalIgnoreCase))
					return i;
			}
			throw new IndexOutOfRangeException(name);
		}

		public override int GetValues(object[] values)
		{
			int n = Math.Min(values.Length, FieldCount);
			for (int i = 0; i < n; i++)
				values[i] = GetValue(i);
			return n;
		}

		public override bool IsDBNull(int ordinal)
		{
			return GetValue(ordinal) is DBNull;
		}

		/// <summary>
		/// SQL CE's typed getters do no conversion and throw InvalidCastException for a value of
		/// another type; this one converts such a value through SqlCeValues.Coerce.
		/// </summary>
		private T Get<T>(int ordinal)
		{
			object v = GetValue(ordinal);
			if (v is DBNull)
				throw new SqlNullValueException();
			if (v is T)
				return (T)v;
			return (T)SqlCeValues.Coerce(v, typeof(T));
		}

		public override bool GetBoolean(int ordinal) { return Get<bool>(ordinal); }
		public override byte GetByte(int ordinal) { return Get<byte>(ordinal); }
		public override char GetChar(int ordinal) { return Get<string>(ordinal)[0]; }
		public override DateTime GetDateTime(int ordinal) { return Get<DateTime>(ordinal); }
		public override decimal GetDecimal(int ordinal) { return Get<decimal>(ordinal); }
		public override double GetDouble(int ordinal) { return Get<double>(ordinal); }
		public override float GetFloat(int ordinal) { return Get<float>(ordinal); }
		public override Guid GetGuid(int ordinal) { return Get<Guid>(ordinal); }
		public override short GetInt16(int ordinal) { return Get<short>(ordinal); }
		public override int GetInt32(int ordinal) { return Get<int>(ordinal); }
		public override long GetInt64(int ordinal) { return Get<long>(ordinal); }
		public override string GetString(int ordinal) { return Get<string>(ordinal); }

		public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length)
		{
			byte[] data = Get<byte[]>(ordinal);
			if (buffer == null)
				return data.Length;
			int n = (int)Math.Max(0, Math.Min(length, data.Length - dataOffset));
			Array.Copy(data, dataOffset, buffer, bufferOffset, n);
			return n;
		}

		public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length)
		{
			string data = Get<string>(ordinal);
			if (buffer == null)
				return data.Length;
			int n = (int)Math.Max(0, Math.Min(length, data.Length - dataOffset));
			data.CopyTo((int)dataOffset, buffer, bufferOffset, n);
			return n;
		}

		public override IEnumerator GetEnumerator()
		{
			return new DbEnumerator(this);
		}

		/// <summary>
		/// SQL CE's schema table also has size, precision, key and base-table columns and the
		/// column's real nullability; this one has five columns and marks every column as allowing
		/// DBNull.
		/// </summary>
		public override DataTable GetSchemaTable()
		{
			var t = new DataTable("SchemaTable") { Locale = CultureInfo.InvariantCulture };
			t.Columns.Add("ColumnName", typeof(string));
			t.Columns.Add("ColumnOrdinal", typeof(int));
			t.Columns.Add("DataType", typeof(Type));
			t.Columns.Add("DataTypeName", typeof(string));
			t.Columns.Add("AllowDBNull", typeof(bool));
			for (int i = 0; i < FieldCount; i++)
				t.Rows.Add(GetName(i), i, GetFieldType(i), GetDataTypeName(i), true);
			return t;
		}
	}
}
