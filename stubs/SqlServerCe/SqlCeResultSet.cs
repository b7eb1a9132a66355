// Stand-in for System.Data.SqlServerCe.SqlCeResultSet and SqlCeUpdatableRecord (SQL Server Compact 3.5): a scrollable
// result over a table (TableDirect) or query, with Seek on the index named by the command and inserts through
// CreateRecord/Insert (run as INSERT statements in the command's transaction, so tracking and constraints apply).
using System.Collections.Generic;
using System.Text;

namespace System.Data.SqlServerCe
{
	public sealed class SqlCeResultSet : SqlCeDataReader
	{
		private readonly SqlCeCommand command;
		private readonly DataTable schema;
		private readonly Func<DataTable> loadRows;
		private DataTable rows;
		private readonly string tableName;
		private readonly List<string> keyColumns;
		private readonly ResultSetOptions options;
		private int position = -1;
		private bool closed;

		internal SqlCeResultSet(SqlCeCommand command, DataTable schema, Func<DataTable> loadRows, string tableName, List<string> keyColumns, ResultSetOptions options)
		{
			this.command = command;
			this.schema = schema;
			this.loadRows = loadRows;
			this.tableName = tableName;
			this.keyColumns = keyColumns;
			this.options = options;
		}

		/// <summary>The rows, read when first needed (an insert-only result set never reads them).</summary>
		private DataTable Data
		{
			get
			{
				if (rows == null)
					rows = loadRows();
				return rows;
			}
		}

		public bool Updatable { get { return (options & ResultSetOptions.Updatable) != 0; } }

		public bool Scrollable { get { return (options & ResultSetOptions.Scrollable) != 0; } }

		public override bool Read()
		{
			CheckOpenSet();
			if (position < Data.Rows.Count)
				position++;
			return position < Data.Rows.Count;
		}

		/// <summary>Positions the result set so that the next Read returns the first row whose index key equals the given values.</summary>
		public bool Seek(DbSeekOptions dbSeekOptions, params object[] index)
		{
			// The dbSeekOptions argument is ignored, so every seek acts as FirstEqual. The seek
			// scans the loaded rows in row order and stops at the first row whose leading key
			// columns match. Text keys are compared without regard to case.
			CheckOpenSet();
			if (keyColumns == null || keyColumns.Count == 0)
				throw new InvalidOperationException("Seek requires a TableDirect command with an index (IndexName).");
			if (index == null || index.Length == 0 || index.Length > keyColumns.Count)
				throw new ArgumentException("The number of key values does not match the index.");
			for (int r = 0; r < Data.Rows.Count; r++)
			{
				bool match = true;
				for (int k = 0; k < index.Length && match; k++)
					match = KeyEquals(Data.Rows[r][keyColumns[k]], index[k]);
				if (match)
				{
					position = r - 1;
					return true;
				}
			}
			return false;
		}

		private static bool KeyEquals(object stored, object key)
		{
			if (stored is DBNull || stored == null)
				return key == null || key is DBNull;
			if (key == null || key is DBNull)
				return false;
			if (stored is string)
				return string.Equals((string)stored, Convert.ToString(key, Globalization.CultureInfo.InvariantCulture), StringComparison.OrdinalIgnoreCase);
			try
			{
				return stored.Equals(SqlCeValues.Coerce(key, stored.GetType()));
			}
			catch (Exception)
			{
				return false;
			}
		}

		public override int FieldCount { get { return schema.Columns.Count; } }

		public override string GetName(int ordinal)
		{
			return schema.Columns[ordinal].ColumnName;
		}

		public override Type GetFieldType(int ordinal)
		{
			return schema.Columns[ordinal].DataType;
		}

		public override string GetDataTypeName(int ordinal)
		{
			return SqlCeValues.TypeName(GetFieldType(ordinal));
		}

		public override object GetValue(int ordinal)
		{
			CheckOpenSet();
			if (position < 0 || position >= Data.Rows.Count)
				throw new InvalidOperationException("No data exists for the row/column.");
			return Data.Rows[position][ordinal];
		}

		public override bool HasRows { get { return Data.Rows.Count > 0; } }

		public override int RecordsAffected { get { return -1; } }

		public override bool NextResult()
		{
			return false;
		}

		public override bool IsClosed { get { return closed; } }

		public override void Close()
		{
			closed = true;
		}

		private void CheckOpenSet()
		{
			if (closed)
				throw new InvalidOperationException("The result set is closed.");
		}

		public SqlCeUpdatableRecord CreateRecord()
		{
			CheckOpenSet();
			return new SqlCeUpdatableRecord(schema);
		}

		/// <summary>Inserts the record's set values as a new row of the table.</summary>
		public void Insert(SqlCeUpdatableRecord record)
		{
			CheckOpenSet();
			if (!Updatable || tableName == null)
				throw new InvalidOperationException("The result set is not updatable.");
			var names = new StringBuilder();
			var values = new StringBuilder();
			using (var cmd = new SqlCeCommand(null, command.Connection, command.Transaction))
			{
				for (int i = 0; i < record.FieldCount; i++)
				{
					if (!record.IsSet(i))
						continue;
					if (cmd.Parameters.Count > 0)
					{
						names.Append(", ");
						values.Append(", ");
					}
					names.Append('[').Append(record.GetName(i)).Append(']');
					values.Append("@v").Append(cmd.Parameters.Count);
					cmd.Parameters.Add(new SqlCeParameter("@v" + cmd.Parameters.Count, record.GetValue(i)));
				}
				cmd.CommandText = cmd.Parameters.Count == 0
					? "INSERT INTO [" + tableName + "] DEFAULT VALUES"
					: "INSERT INTO [" + tableName + "] (" + names + ") VALUES (" + values + ")";
				cmd.ExecuteNonQuery();
			}
			if (rows == null)
				return;
			DataRow row = rows.NewRow();
			for (int i = 0; i < record.FieldCount; i++)
			{
				if (record.IsSet(i))
					row[i] = record.GetValue(i) ?? DBNull.Value;
			}
			rows.Rows.Add(row);
			row.AcceptChanges();
		}
	}

	public sealed class SqlCeUpdatableRecord
	{
		private readonly DataTable table;
		private readonly object[] values;
		private readonly bool[] set;

		internal SqlCeUpdatableRecord(DataTable table)
		{
			this.table = table;
			values = new object[table.Columns.Count];
			set = new bool[table.Columns.Count];
		}

		public int FieldCount { get { return values.Length; } }

		public string GetName(int ordinal)
		{
			return table.Columns[ordinal].ColumnName;
		}

		public int GetOrdinal(string name)
		{
			int i = table.Columns.IndexOf(name);
			if (i < 0)
				throw new IndexOutOfRangeException(name);
			return i;
		}

		public void SetValue(int ordinal, object value)
		{
			Type t = table.Columns[ordinal].DataType;
			if (value != null && !(value is DBNull) && t != typeof(object) && value.GetType() != t)
				value = SqlCeValues.Coerce(value, t);
			values[ordinal] = value ?? DBNull.Value;
			set[ordinal] = true;
		}

		public object GetValue(int ordinal)
		{
			return set[ordinal] ? values[ordinal] : DBNull.Value;
		}

		internal bool IsSet(int ordinal)
		{
			return set[ordinal];
		}
	}
}
