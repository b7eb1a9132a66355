// Stand-in for the EntitySpaces SQL Server Compact provider and esTransactionScope (EntitySpaces.Interfaces): runs the
// SQL that queries and saves produce over System.Data.SqlServerCe, one connection per operation, or the one
// connection and transaction of the thread's open transaction scope.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;

namespace EntitySpaces.Interfaces
{
	/// <summary>
	/// Everything the entities, collections and queries of one thread do inside the outermost scope runs in one
	/// transaction on one connection. Nested scopes join it; it commits when every scope called Complete() and the
	/// outermost one is disposed, otherwise it rolls back.
	/// </summary>
	public class esTransactionScope : IDisposable
	{
		[ThreadStatic]
		private static Ambient current;

		private readonly Ambient ambient;
		private bool completed;
		private bool disposed;

		public esTransactionScope()
		{
			if (current == null)
				current = new Ambient();
			ambient = current;
			ambient.Depth++;
		}

		public void Complete()
		{
			completed = true;
		}

		public void Dispose()
		{
			if (disposed) return;
			disposed = true;
			if (!completed) ambient.Failed = true;
			if (--ambient.Depth > 0) return;

			current = null;
			try
			{
				if (ambient.Transaction != null)
				{
					if (ambient.Failed) ambient.Transaction.Rollback();
					else ambient.Transaction.Commit();
				}
			}
			finally
			{
				if (ambient.Transaction != null) ambient.Transaction.Dispose();
				if (ambient.Connection != null) ambient.Connection.Dispose();
			}
		}

		/// <summary>The thread's open transaction, or null outside any scope.</summary>
		internal static Ambient Current { get { return current; } }

		internal sealed class Ambient
		{
			public int Depth;
			public bool Failed;
			public string ConnectionString;
			public IDbConnection Connection;
			public IDbTransaction Transaction;
		}
	}
}

namespace EntitySpaces.Core
{
	using EntitySpaces.Interfaces;

	/// <summary>Runs commands on the configured database.</summary>
	internal static class esDb
	{
		internal static IDbConnection CreateConnection(string connectionString)
		{
			return new System.Data.SqlServerCe.SqlCeConnection(connectionString);
		}

		/// <summary>
		/// Runs <paramref name="work"/> with a command on an open connection: the thread's transaction scope's, or a
		/// connection of its own that is closed afterwards.
		/// </summary>
		internal static T Run<T>(esConnection connection, Func<IDbCommand, T> work)
		{
			string cs = connection != null ? connection.ConnectionString : esConfigSettings.DefaultConnection.ConnectionString;
			esTransactionScope.Ambient ambient = esTransactionScope.Current;
			if (ambient != null)
			{
				if (ambient.Connection == null)
				{
					IDbConnection conn = CreateConnection(cs);
					try
					{
						conn.Open();
						ambient.Transaction = conn.BeginTransaction();
					}
					catch
					{
						conn.Dispose();
						throw;
					}
					ambient.ConnectionString = cs;
					ambient.Connection = conn;
				}
				if (ambient.ConnectionString == cs)
				{
					using (IDbCommand command = ambient.Connection.CreateCommand())
					{
						command.Transaction = ambient.Transaction;
						return work(command);
					}
				}
			}
			using (IDbConnection conn = CreateConnection(cs))
			{
				conn.Open();
				using (IDbCommand command = conn.CreateCommand())
				{
					return work(command);
				}
			}
		}

		internal static void AddParameter(IDbCommand command, string name, object value)
		{
			IDbDataParameter p = command.CreateParameter();
			p.ParameterName = name;
			p.Value = value ?? DBNull.Value;
			command.Parameters.Add(p);
		}

		/// <summary>Reads every row of <paramref name="reader"/> into a table whose columns have the given types.</summary>
		internal static DataTable Fill(IDataReader reader, Func<string, Type> typeOf)
		{
			DataTable table = new DataTable();
			int n = reader.FieldCount;
			Type[] types = new Type[n];
			for (int i = 0; i < n; i++)
			{
				string name = reader.GetName(i);
				Type type = typeOf(name) ?? reader.GetFieldType(i) ?? typeof(object);
				types[i] = type;
				string unique = name;
				for (int k = 1; table.Columns.Contains(unique); k++) unique = name + k;
				table.Columns.Add(unique, type);
			}
			object[] values = new object[n];
			table.BeginLoadData();
			while (reader.Read())
			{
				reader.GetValues(values);
				for (int i = 0; i < n; i++) values[i] = Coerce(values[i], types[i]);
				table.LoadDataRow(values, true);
			}
			table.EndLoadData();
			return table;
		}

		/// <summary>Converts a value read from the database to the CLR type of its column.</summary>
		internal static object Coerce(object value, Type type)
		{
			if (value == null || value == DBNull.Value) return DBNull.Value;
			if (type == null || type == typeof(object) || type.IsInstanceOfType(value)) return value;
			if (type == typeof(Guid))
			{
				if (value is string) return new Guid((string)value);
				if (value is byte[]) return new Guid((byte[])value);
			}
			if (type == typeof(DateTime) && value is string)
				return DateTime.Parse((string)value, CultureInfo.InvariantCulture);
			if (type == typeof(byte[]))
			{
				if (value is string) return System.Text.Encoding.UTF8.GetBytes((string)value);
				if (value is Guid) return ((Guid)value).ToByteArray();
			}
			if (type == typeof(bool) && value is string)
			{
				string s = (string)value;
				long l;
				if (long.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out l)) return l != 0;
				return bool.Parse(s);
			}
			if (type == typeof(string))
			{
				if (value is DateTime) return ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
				return Convert.ToString(value, CultureInfo.InvariantCulture);
			}
			return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
		}
	}
}
