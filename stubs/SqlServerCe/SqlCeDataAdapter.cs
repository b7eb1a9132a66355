// Stand-in for System.Data.SqlServerCe.SqlCeDataAdapter (SQL Server Compact 3.5): fills a DataTable from its select
// command; the columns get the CLR types of the SQL CE column types.
using System.Data.Common;

namespace System.Data.SqlServerCe
{
	public sealed class SqlCeDataAdapter : DbDataAdapter
	{
		public SqlCeDataAdapter()
		{
		}

		public SqlCeDataAdapter(SqlCeCommand selectCommand)
		{
			SelectCommand = selectCommand;
		}

		public SqlCeDataAdapter(string selectCommandText, SqlCeConnection connection)
		{
			SelectCommand = new SqlCeCommand(selectCommandText, connection);
		}

		public new SqlCeCommand SelectCommand
		{
			get { return (SqlCeCommand)base.SelectCommand; }
			set { base.SelectCommand = value; }
		}

		/// <summary>Adds the rows of the select command to the table (creating its columns if missing); returns the number of rows.</summary>
		public new int Fill(DataTable dataTable)
		{
			if (SelectCommand == null)
				throw new InvalidOperationException("The SelectCommand property has not been initialized.");
			var conn = SelectCommand.Connection;
			bool open = conn != null && conn.State == ConnectionState.Closed;
			if (open)
				conn.Open();
			try
			{
				using (var reader = SelectCommand.ExecuteReader())
					return Load(reader, dataTable);
			}
			finally
			{
				if (open)
					conn.Close();
			}
		}

		/// <summary>Reads all rows of a reader into a table whose columns take the reader's field types.</summary>
		internal static int Load(SqlCeDataReader reader, DataTable table)
		{
			int n = reader.FieldCount;
			int[] ordinals = LoadColumns(reader, table);
			int count = 0;
			var values = new object[n];
			table.BeginLoadData();
			try
			{
				while (reader.Read())
				{
					reader.GetValues(values);
					DataRow row = table.NewRow();
					for (int i = 0; i < n; i++)
					{
						DataColumn col = table.Columns[ordinals[i]];
						object v = values[i];
						if (!(v is DBNull) && col.DataType != typeof(object) && v.GetType() != col.DataType)
							v = SqlCeValues.Coerce(v, col.DataType);
						row[ordinals[i]] = v;
					}
					table.Rows.Add(row);
					count++;
				}
			}
			finally
			{
				table.EndLoadData();
			}
			table.AcceptChanges();
			return count;
		}

		/// <summary>Adds the reader's columns that the table lacks (typed as the reader's fields); returns their indexes in the table.</summary>
		internal static int[] LoadColumns(SqlCeDataReader reader, DataTable table)
		{
			int n = reader.FieldCount;
			var ordinals = new int[n];
			for (int i = 0; i < n; i++)
			{
				string name = reader.GetName(i);
				if (!table.Columns.Contains(name))
					table.Columns.Add(name, reader.GetFieldType(i));
				ordinals[i] = table.Columns.IndexOf(name);
			}
			return ordinals;
		}
	}
}
