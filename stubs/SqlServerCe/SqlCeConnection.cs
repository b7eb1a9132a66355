// Stand-in for System.Data.SqlServerCe.SqlCeConnection (SQL Server Compact 3.5): a connection to one .sdf file, kept as a
// SQLite database (Mono.Data.Sqlite). The SQL CE connection string keys are accepted; Data Source names the file.
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
	public sealed class SqlCeConnection : DbConnection
	{
		private string connectionString = string.Empty;
		private string dataSource = string.Empty;
		private int lockTimeout = 2000;
		private SqliteConnection inner;
		private ConnectionState state = ConnectionState.Closed;
		private long isTablesVersion = -1;
		private long isDetailVersion = -1;

		internal SqlCeTransaction ActiveTransaction;

		/// <summary>The database files opened in this process (and the lock of their removal and creation).</summary>
		internal static readonly HashSet<string> Opened = new HashSet<string>();

		static SqlCeConnection()
		{
			// the end of the process closes the connections it left open
			AppDomain.CurrentDomain.ProcessExit += (sender, e) =>
			{
				lock (Opened)
				{
					foreach (string path in Opened)
						RemoveSideFiles(path);
				}
			};
		}

		public SqlCeConnection()
		{
		}

		public SqlCeConnection(string connectionString)
		{
			ConnectionString = connectionString;
		}

		public override string ConnectionString
		{
			get { return connectionString; }
			set
			{
				if (state != ConnectionState.Closed)
					throw new InvalidOperationException("The connection string cannot be changed while the connection is open.");
				connectionString = value ?? string.Empty;
				var keys = ParseConnectionString(connectionString);
				string ds;
				dataSource = keys.TryGetValue("data source", out ds) ? ds : string.Empty;
				string timeout;
				int ms;
				if (keys.TryGetValue("default lock timeout", out timeout) && int.TryParse(timeout, out ms))
					lockTimeout = ms;
			}
		}

		public override string Database { get { return dataSource; } }

		public override string DataSource { get { return dataSource; } }

		public override string ServerVersion { get { return "3.5.8080.0"; } }

		public override ConnectionState State { get { return state; } }

		internal SqliteConnection Inner
		{
			get
			{
				if (state != ConnectionState.Open)
					throw new InvalidOperationException("The connection is not open.");
				return inner;
			}
		}

		/// <summary>Splits a SQL CE connection string into lower-case keys (an "SSCE:" prefix is dropped) and values.</summary>
		internal static Dictionary<string, string> ParseConnectionString(string cs)
		{
			var result = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
			foreach (string part in (cs ?? string.Empty).Split(';'))
			{
				int eq = part.IndexOf('=');
				if (eq <= 0)
					continue;
				string key = part.Substring(0, eq).Trim();
				if (key.StartsWith("SSCE:", StringComparison.OrdinalIgnoreCase))
					key = key.Substring(5).Trim();
				string value = part.Substring(eq + 1).Trim();
				if (value.Length >= 2 && (value[0] == '"' || value[0] == '\'') && value[value.Length - 1] == value[0])
					value = value.Substring(1, value.Length - 2);
				result[key.ToLowerInvariant()] = value;
			}
			return result;
		}

		/// <summary>
		/// SQLite connection string: GUIDs stored as text, write-ahead log (readers and one writer side by side). The lock
		/// timeout is applied as PRAGMA busy_timeout on open; Mono.Data.Sqlite's own retry (Default Timeout, seconds) is kept
		/// at its minimum so that the two do not add up.
		/// </summary>
		internal static string SqliteConnectionString(string path)
		{
			return "Data Source=" + path + ";Version=3;BinaryGUID=False;Pooling=False;Journal Mode=WAL;Default Timeout=1;";
		}

		public override void Open()
		{
			if (state == ConnectionState.Open)
				throw new InvalidOperationException("The connection is already open.");
			if (string.IsNullOrEmpty(dataSource))
				throw new ArgumentException("The connection string has no Data Source.");
			if (!File.Exists(dataSource))
				throw new SqlCeException(SqlCeException.DatabaseNotFound, unchecked((int)0x80004005),
					"The database file cannot be found. Check the path to the database. [ Data Source = " + dataSource + " ]");
			SqlCeFunctions.Register();
			var c = new SqliteConnection(SqliteConnectionString(dataSource));
			try
			{
				c.Open();
				Exec(c, "PRAGMA busy_timeout = " + lockTimeout);
				Exec(c, "SELECT count(*) FROM sqlite_master");
			}
			catch (SqliteException e)
			{
				c.Dispose();
				throw SqlCeException.From(e);
			}
			inner = c;
			lock (Opened)
				Opened.Add(dataSource);
			ForgetInformationSchema();
			state = ConnectionState.Open;
			OnStateChange(new StateChangeEventArgs(ConnectionState.Closed, ConnectionState.Open));
		}

		/// <summary>
		/// A SQL CE database is one file: once it is deleted, the SQLite write-ahead log and its index beside it go too (SQLite
		/// leaves them behind for a database deleted while open; for one still there, it removes them itself at the last close).
		/// </summary>
		private static void RemoveSideFiles(string path)
		{
			lock (Opened)
			{
				if (File.Exists(path))
					return;
				File.Delete(path + "-wal");
				File.Delete(path + "-shm");
			}
		}

		private static void Exec(SqliteConnection c, string sql)
		{
			using (var cmd = c.CreateCommand())
			{
				cmd.CommandText = sql;
				using (var r = cmd.ExecuteReader())
				{
					while (r.Read())
					{
					}
				}
			}
		}

		public override void Close()
		{
			if (state == ConnectionState.Closed)
				return;
			if (ActiveTransaction != null)
			{
				try
				{
					ActiveTransaction.Rollback();
				}
				catch (Exception)
				{
				}
			}
			inner.Dispose();
			inner = null;
			RemoveSideFiles(dataSource);
			state = ConnectionState.Closed;
			OnStateChange(new StateChangeEventArgs(ConnectionState.Open, ConnectionState.Closed));
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				Close();
			base.Dispose(disposing);
		}

		public override void ChangeDatabase(string databaseName)
		{
			throw new NotSupportedException("ChangeDatabase is not supported by SQL Server Compact.");
		}

		public new SqlCeTransaction BeginTransaction()
		{
			return BeginTransaction(IsolationLevel.ReadCommitted);
		}

		public new SqlCeTransaction BeginTransaction(IsolationLevel isolationLevel)
		{
			if (state != ConnectionState.Open)
				throw new InvalidOperationException("The connection is not open.");
			if (ActiveTransaction != null)
				throw new SqlCeTransactionInProgressException("A transaction is already in progress on this connection (SqlCeConnection does not support parallel transactions).");
			switch (isolationLevel)
			{
				case IsolationLevel.Unspecified:
				case IsolationLevel.ReadCommitted:
				case IsolationLevel.RepeatableRead:
				case IsolationLevel.Serializable:
				case IsolationLevel.Snapshot:
					break;
				default:
					throw new ArgumentException("Unsupported isolation level: " + isolationLevel);
			}
			var tx = new SqlCeTransaction(this, isolationLevel == IsolationLevel.Unspecified ? IsolationLevel.ReadCommitted : isolationLevel);
			ActiveTransaction = tx;
			return tx;
		}

		protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
		{
			return BeginTransaction(isolationLevel);
		}

		public new SqlCeCommand CreateCommand()
		{
			return new SqlCeCommand(null, this);
		}

		protected override DbCommand CreateDbCommand()
		{
			return CreateCommand();
		}

		/// <summary>Runs SQL on the inner connection (inside the active transaction, if any) and returns the first cell.</summary>
		internal object InternalScalar(string sql, params object[] args)
		{
			using (var cmd = Inner.CreateCommand())
			{
				cmd.CommandText = sql;
				for (int i = 0; i < args.Length; i++)
					cmd.Parameters.Add(new SqliteParameter("@a" + i, SqlCeParameter.ToSqlite(args[i])));
				try
				{
					return cmd.ExecuteScalar();
				}
				catch (SqliteException e)
				{
					throw SqlCeException.From(e);
				}
			}
		}

		internal int InternalNonQuery(string sql, params object[] args)
		{
			using (var cmd = Inner.CreateCommand())
			{
				cmd.CommandText = sql;
				for (int i = 0; i < args.Length; i++)
					cmd.Parameters.Add(new SqliteParameter("@a" + i, SqlCeParameter.ToSqlite(args[i])));
				try
				{
					return cmd.ExecuteNonQuery();
				}
				catch (SqliteException e)
				{
					throw SqlCeException.From(e);
				}
			}
		}

		/// <summary>Rebuilds the INFORMATION_SCHEMA tables the query reads when the schema has changed since their last build.</summary>
		internal void EnsureInformationSchema(ICollection<string> views)
		{
			long version = Convert.ToInt64(InternalScalar("PRAGMA main.schema_version"));
			bool tables = false, detail = false;
			foreach (string view in views)
			{
				if (string.Equals(view, "TABLES", StringComparison.OrdinalIgnoreCase))
					tables = true;
				else
					detail = true;
			}
			if (tables && version != isTablesVersion)
			{
				InformationSchema.BuildTables(this);
				isTablesVersion = version;
			}
			if (detail && version != isDetailVersion)
			{
				InformationSchema.BuildDetail(this);
				isDetailVersion = version;
			}
		}

		/// <summary>A rollback also undoes the INFORMATION_SCHEMA tables built inside the transaction.</summary>
		internal void ForgetInformationSchema()
		{
			isTablesVersion = -1;
			isDetailVersion = -1;
		}
	}
}
