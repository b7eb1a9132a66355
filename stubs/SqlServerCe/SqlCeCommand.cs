// Stand-in for System.Data.SqlServerCe.SqlCeCommand (SQL Server Compact 3.5): runs SQL CE statements (translated to
// SQLite) and TableDirect reads of a whole table (ordered by IndexName when set), within the command's transaction, the
// connection's open transaction, or a transaction of its own for a change outside one (so that change tracking sees every
// change as part of a transaction, as in SQL CE). ExecuteNonQuery returns -1 for DDL, like SQL CE.
using System.Collections.Generic;
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
	public sealed class SqlCeCommand : DbCommand
	{
		private string commandText = string.Empty;
		private CommandType commandType = CommandType.Text;
		private SqlCeConnection connection;
		private SqlCeTransaction transaction;
		private readonly SqlCeParameterCollection parameters = new SqlCeParameterCollection();

		public SqlCeCommand()
		{
		}

		public SqlCeCommand(string commandText)
		{
			CommandText = commandText;
		}

		public SqlCeCommand(string commandText, SqlCeConnection connection)
		{
			CommandText = commandText;
			this.connection = connection;
		}

		public SqlCeCommand(string commandText, SqlCeConnection connection, SqlCeTransaction transaction)
		{
			CommandText = commandText;
			this.connection = connection;
			this.transaction = transaction;
		}

		public override string CommandText
		{
			get { return commandText; }
			set { commandText = value ?? string.Empty; }
		}

		public override CommandType CommandType
		{
			get { return commandType; }
			set
			{
				if (value == CommandType.StoredProcedure)
					throw new ArgumentException("SQL Server Compact does not support stored procedures.");
				commandType = value;
			}
		}

		/// <summary>Index that orders (and is sought by) a TableDirect command; the primary key is named by its constraint name.</summary>
		public string IndexName { get; set; }

		public override int CommandTimeout { get; set; }

		public override bool DesignTimeVisible { get; set; }

		public override UpdateRowSource UpdatedRowSource { get; set; }

		public new SqlCeConnection Connection
		{
			get { return connection; }
			set { connection = value; }
		}

		protected override DbConnection DbConnection
		{
			get { return connection; }
			set { connection = (SqlCeConnection)value; }
		}

		public new SqlCeTransaction Transaction
		{
			get { return transaction; }
			set { transaction = value; }
		}

		protected override DbTransaction DbTransaction
		{
			get { return transaction; }
			set { transaction = (SqlCeTransaction)value; }
		}

		public new SqlCeParameterCollection Parameters { get { return parameters; } }

		protected override DbParameterCollection DbParameterCollection { get { return parameters; } }

		public new SqlCeParameter CreateParameter()
		{
			return new SqlCeParameter();
		}

		protected override DbParameter CreateDbParameter()
		{
			return CreateParameter();
		}

		public override void Cancel()
		{
		}

		/// <summary>
		/// SQL CE's Prepare compiles the command so later runs reuse the plan; this one only
		/// translates the text and drops the result, so a translation error shows at once but each
		/// execution translates again.
		/// </summary>
		public override void Prepare()
		{
			if (commandType == CommandType.Text)
				SqlTranslator.Translate(commandText);
		}

		/// <summary>The table a TableDirect command reads, without brackets.</summary>
		internal string TableName
		{
			get
			{
				string t = commandText.Trim();
				if (t.Length >= 2 && ((t[0] == '[' && t[t.Length - 1] == ']') || (t[0] == '"' && t[t.Length - 1] == '"')))
					t = t.Substring(1, t.Length - 2);
				return t;
			}
		}

		private string EffectiveText(SqlCeConnection conn)
		{
			if (commandType != CommandType.TableDirect)
				return commandText;
			string sql = "SELECT * FROM [" + TableName + "]";
			if (!string.IsNullOrEmpty(IndexName))
			{
				var columns = InformationSchema.IndexColumns(conn, TableName, IndexName);
				if (columns.Count > 0)
					sql += " ORDER BY [" + string.Join("], [", columns.ToArray()) + "]";
			}
			return sql;
		}

		private SqlCeConnection OpenConnection()
		{
			if (connection == null)
				throw new InvalidOperationException("The command has no connection.");
			if (connection.State != ConnectionState.Open)
				throw new InvalidOperationException("ExecuteReader requires an open and available Connection. The connection's current state is Closed.");
			return connection;
		}

		/// <summary>The transaction a statement runs in: the command's, else the connection's open one (or null).</summary>
		private SqlCeTransaction EffectiveTransaction(SqlCeConnection conn)
		{
			if (transaction != null)
			{
				transaction.CheckActive();
				if (transaction.Connection != conn)
					throw new InvalidOperationException("The transaction is either not associated with the current connection or has been completed.");
				return transaction;
			}
			return conn.ActiveTransaction;
		}

		private SqliteCommand Prepare(SqlCeConnection conn, out Translated tr)
		{
			try
			{
				tr = SqlTranslator.Translate(EffectiveText(conn));
				if (tr.UsesInformationSchema)
					conn.EnsureInformationSchema(tr.InformationSchemaViews);
				var cmd = conn.Inner.CreateCommand();
				cmd.CommandText = tr.Text;
				for (int i = 0; i < tr.ParamNames.Count; i++)
				{
					SqlCeParameter p;
					if (tr.ParamNames[i] == null)
					{
						int pos = tr.ParamPositions[i];
						if (pos >= parameters.Count)
							throw new SqlCeException(SqlCeException.ParameterMissing, unchecked((int)0x80040E10),
								"The parameterized query expects a parameter value which was not supplied (parameter " + (pos + 1) + ").");
						p = parameters[pos];
					}
					else
					{
						int idx = parameters.IndexOf(tr.ParamNames[i]);
						if (idx < 0)
							throw new SqlCeException(SqlCeException.ParameterMissing, unchecked((int)0x80040E10),
								"The parameterized query expects a parameter value which was not supplied (@" + tr.ParamNames[i] + ").");
						p = parameters[idx];
					}
					cmd.Parameters.Add(new SqliteParameter("@__p" + i, p.BindValue()));
				}
				return cmd;
			}
			catch (SqliteException e)
			{
				throw SqlCeException.From(e);
			}
		}

		/// <summary>Runs a statement with the tracking context of its transaction; a change outside a transaction gets one of its own.</summary>
		private T Run<T>(SqlCeConnection conn, Translated tr, Func<T> action)
		{
			SqlCeTransaction tx = EffectiveTransaction(conn);
			TrackingContext saved = TrackingContext.Current;
			try
			{
				if (tx != null || !(tr.IsWrite || tr.IsDdl))
				{
					TrackingContext ctx = tx != null ? tx.Tracking : null;
					if (ctx != null && tr.IsWrite)
						ctx.PrepareForWrite();
					TrackingContext.Current = ctx;
					return action();
				}
				conn.InternalNonQuery("BEGIN IMMEDIATE");
				var own = new TrackingContext(conn);
				T result;
				try
				{
					if (tr.IsWrite)
						own.PrepareForWrite();
					TrackingContext.Current = own;
					result = action();
					own.BeforeCommit();
					conn.InternalNonQuery("COMMIT");
				}
				catch
				{
					try
					{
						conn.InternalNonQuery("ROLLBACK");
					}
					catch (SqlCeException)
					{
					}
					conn.ForgetInformationSchema();
					throw;
				}
				return result;
			}
			catch (SqliteException e)
			{
				throw SqlCeException.From(e);
			}
			finally
			{
				TrackingContext.Current = saved;
			}
		}

		public override int ExecuteNonQuery()
		{
			var conn = OpenConnection();
			Translated tr;
			using (var cmd = Prepare(conn, out tr))
			{
				if (tr.IsEmpty)
					return -1;
				int n = Run(conn, tr, () => cmd.ExecuteNonQuery());
				return tr.IsWrite && !tr.IsDdl ? n : -1;
			}
		}

		public override object ExecuteScalar()
		{
			var conn = OpenConnection();
			Translated tr;
			using (var cmd = Prepare(conn, out tr))
			{
				if (tr.IsEmpty)
					return null;
				return Run(conn, tr, () =>
				{
					using (var reader = new SqlCeDataReader(cmd.ExecuteReader(), tr.ExpressionTypes, null))
					{
						if (!reader.Read() || reader.FieldCount == 0)
							return null;
						return reader.GetValue(0);
					}
				});
			}
		}

		public new SqlCeDataReader ExecuteReader()
		{
			return ExecuteReader(CommandBehavior.Default);
		}

		public new SqlCeDataReader ExecuteReader(CommandBehavior behavior)
		{
			var conn = OpenConnection();
			Translated tr;
			var cmd = Prepare(conn, out tr);
			SqliteDataReader inner;
			try
			{
				inner = Run(conn, tr, () => cmd.ExecuteReader());
			}
			catch
			{
				cmd.Dispose();
				throw;
			}
			// The reader disposes the SQLite command when it closes: left to the finalizer thread, its statements would be
			// finalized under Mono.Data.Sqlite's process-wide lock while another thread waits in SQLite's busy handler.
			return new SqlCeDataReader(inner, tr.ExpressionTypes, (behavior & CommandBehavior.CloseConnection) != 0 ? conn : null) { Command = cmd };
		}

		protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
		{
			return ExecuteReader(behavior);
		}

		/// <summary>
		/// SQL CE returns a live, scrollable, updatable cursor over the database; this result set
		/// works instead on rows copied into a DataTable by loadRows.
		/// </summary>
		public SqlCeResultSet ExecuteResultSet(ResultSetOptions options)
		{
			var conn = OpenConnection();
			var schema = new DataTable { Locale = Globalization.CultureInfo.InvariantCulture };
			// The statement runs once here only to learn its columns, and runs again each time
			// loadRows is called.
			using (var reader = ExecuteReader())
				SqlCeDataAdapter.LoadColumns(reader, schema);
			List<string> keyColumns = null;
			if (commandType == CommandType.TableDirect)
			{
				keyColumns = !string.IsNullOrEmpty(IndexName)
					? InformationSchema.IndexColumns(conn, TableName, IndexName)
					: InformationSchema.PrimaryKeyColumns(conn, TableName);
			}
			Func<DataTable> loadRows = () =>
			{
				DataTable rows = schema.Clone();
				using (var reader = ExecuteReader())
					SqlCeDataAdapter.Load(reader, rows);
				return rows;
			};
			return new SqlCeResultSet(this, schema, loadRows, commandType == CommandType.TableDirect ? TableName : null, keyColumns, options);
		}
	}
}
