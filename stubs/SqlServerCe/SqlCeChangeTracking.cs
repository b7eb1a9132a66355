// Stand-in for System.Data.SqlServerCe.SqlCeChangeTracking (SQL Server Compact 3.5 SP2 change tracking) over SQLite.
// As in SQL CE, a tracked table gets the columns __sysInsertTxBsn and __sysChangeTxBsn, which the engine (here: triggers
// calling __sys_bsn()) sets to the begin sequence number (BSN) of the transaction that inserts or changes a row; a
// transaction that changed tracked rows gets a commit sequence number (CSN) on commit, recorded in __sysTxCommitSequence
// (__sysTxBsn, __sysTxCsn); deleted rows leave tombstones in __sysOCSDeletedRows when deletes are tracked; a system
// transaction (engine flags 7) leaves no tracking. BSNs and CSNs are drawn from one increasing counter, so that a BSN
// with no commit-sequence row compares like a CSN, as the SQL of IM2SyncProvider expects.
using System.Collections.Generic;
using System.Globalization;

namespace System.Data.SqlServerCe
{
	/// <summary>The database-wide change-tracking tables (created when tracking is first enabled).</summary>
	internal static class ChangeTrackingStore
	{
		internal const string StateTable = "__sysTrackingState";
		internal const string TrackedTable = "__sysTrackedTables";
		private const int TrackDeletes = 4;

		internal static bool Exists(SqlCeConnection conn)
		{
			return Convert.ToInt64(conn.InternalScalar("SELECT count(*) FROM main.sqlite_master WHERE type = 'table' AND name = @a0", StateTable), CultureInfo.InvariantCulture) > 0;
		}

		internal static void EnsureCreated(SqlCeConnection conn)
		{
			if (Exists(conn))
				return;
			conn.InternalNonQuery("CREATE TABLE " + StateTable + " (Seq bigint NOT NULL, LastCsn bigint NOT NULL)");
			conn.InternalNonQuery("INSERT INTO " + StateTable + " (Seq, LastCsn) VALUES (0, 0)");
			conn.InternalNonQuery("CREATE TABLE " + TrackedTable + " (TableName nvarchar(128) COLLATE NOCASE NOT NULL PRIMARY KEY, Options int NOT NULL)");
			conn.InternalNonQuery("CREATE TABLE IF NOT EXISTS __sysTxCommitSequence (__sysTxBsn bigint NOT NULL PRIMARY KEY, __sysTxCsn bigint NOT NULL)");
			conn.InternalNonQuery("CREATE INDEX IF NOT EXISTS __sysTxCommitSequence_Csn ON __sysTxCommitSequence (__sysTxCsn)");
			conn.InternalNonQuery("CREATE TABLE IF NOT EXISTS __sysOCSDeletedRows (__sysTN nvarchar(128) COLLATE NOCASE NOT NULL, __sysRK ntext,"
				+ " __sysInsertTxBsn bigint, __sysChangeTxBsn bigint, __sysDeleteTxBsn bigint, __sysDeletedTime datetime NOT NULL)");
		}

		/// <summary>Draws the next sequence number (the caller holds the write lock: it is inside BEGIN IMMEDIATE).</summary>
		internal static long NextSequenceNumber(SqlCeConnection conn)
		{
			conn.InternalNonQuery("UPDATE " + StateTable + " SET Seq = Seq + 1");
			return Convert.ToInt64(conn.InternalScalar("SELECT Seq FROM " + StateTable), CultureInfo.InvariantCulture);
		}

		internal static string Quote(string name)
		{
			return "[" + name.Replace("]", "]]") + "]";
		}

		private static string Literal(string text)
		{
			return "'" + text.Replace("'", "''") + "'";
		}

		internal static void Enable(SqlCeConnection conn, string table, TrackingOptions options)
		{
			EnsureCreated(conn);
			var userColumns = new List<string>();
			bool hasInsertCol = false, hasChangeCol = false;
			foreach (var row in InformationSchema.Rows(conn, "PRAGMA main.table_info(" + Quote(table) + ")"))
			{
				string column = (string)row[1];
				if (string.Equals(column, "__sysInsertTxBsn", StringComparison.OrdinalIgnoreCase))
					hasInsertCol = true;
				else if (string.Equals(column, "__sysChangeTxBsn", StringComparison.OrdinalIgnoreCase))
					hasChangeCol = true;
				else if (!column.StartsWith("__sys", StringComparison.OrdinalIgnoreCase))
					userColumns.Add(Quote(column));
			}
			if (userColumns.Count == 0)
				throw new SqlCeException(SqlCeException.NoTable, SqlCeException.NoTable, "The specified table does not exist. [ " + table + " ]");
			if (InformationSchema.PrimaryKeyColumns(conn, table).Count == 0)
				throw new SqlCeException(25080, unchecked((int)0x80004005), "Change tracking by primary key needs a primary key. [ " + table + " ]");
			if (!hasInsertCol)
				conn.InternalNonQuery("ALTER TABLE " + Quote(table) + " ADD COLUMN __sysInsertTxBsn bigint NULL");
			if (!hasChangeCol)
				conn.InternalNonQuery("ALTER TABLE " + Quote(table) + " ADD COLUMN __sysChangeTxBsn bigint NULL");
			DropTriggers(conn, table);
			string t = Quote(table);
			if ((options & TrackingOptions.Insert) != 0)
				conn.InternalNonQuery("CREATE TRIGGER " + Quote("__sysTrk_ins_" + table) + " AFTER INSERT ON " + t
					+ " FOR EACH ROW WHEN __sys_bsn() IS NOT NULL BEGIN UPDATE " + t
					+ " SET __sysInsertTxBsn = __sys_bsn(), __sysChangeTxBsn = __sys_bsn() WHERE rowid = NEW.rowid; END");
			if ((options & TrackingOptions.Update) != 0)
				conn.InternalNonQuery("CREATE TRIGGER " + Quote("__sysTrk_upd_" + table) + " AFTER UPDATE OF " + string.Join(", ", userColumns.ToArray())
					+ " ON " + t + " FOR EACH ROW WHEN __sys_bsn() IS NOT NULL BEGIN UPDATE " + t
					+ " SET __sysChangeTxBsn = __sys_bsn() WHERE rowid = NEW.rowid; END");
			if (((int)options & TrackDeletes) != 0)
			{
				var key = new List<string>();
				foreach (string column in InformationSchema.PrimaryKeyColumns(conn, table))
					key.Add("quote(OLD." + Quote(column) + ")");
				conn.InternalNonQuery("CREATE TRIGGER " + Quote("__sysTrk_del_" + table) + " AFTER DELETE ON " + t
					+ " FOR EACH ROW WHEN __sys_bsn() IS NOT NULL BEGIN INSERT INTO __sysOCSDeletedRows"
					+ " (__sysTN, __sysRK, __sysInsertTxBsn, __sysChangeTxBsn, __sysDeleteTxBsn, __sysDeletedTime) VALUES ("
					+ Literal(table) + ", " + string.Join(" || ',' || ", key.ToArray()) + ", OLD.__sysInsertTxBsn, OLD.__sysChangeTxBsn, __sys_bsn(),"
					+ " strftime('%Y-%m-%d %H:%M:%f','now','localtime')); END");
			}
			conn.InternalNonQuery("INSERT OR REPLACE INTO " + TrackedTable + " (TableName, Options) VALUES (@a0, @a1)", table, (int)options);
		}

		private static void DropTriggers(SqlCeConnection conn, string table)
		{
			foreach (string kind in new[] { "ins", "upd", "del" })
				conn.InternalNonQuery("DROP TRIGGER IF EXISTS " + Quote("__sysTrk_" + kind + "_" + table));
		}

		internal static void Disable(SqlCeConnection conn, string table)
		{
			TrackingOptions options;
			if (!TryGetOptions(conn, table, out options))
				throw new SqlCeException(25081, unchecked((int)0x80004005), "Change tracking is not enabled on the table. [ " + table + " ]");
			DropTriggers(conn, table);
			foreach (string column in new[] { "__sysInsertTxBsn", "__sysChangeTxBsn" })
			{
				bool present = Convert.ToInt64(conn.InternalScalar("SELECT count(*) FROM pragma_table_info(@a0) WHERE name = @a1", table, column), CultureInfo.InvariantCulture) > 0;
				if (present)
					conn.InternalNonQuery("ALTER TABLE " + Quote(table) + " DROP COLUMN " + column);
			}
			conn.InternalNonQuery("DELETE FROM __sysOCSDeletedRows WHERE __sysTN = @a0", table);
			conn.InternalNonQuery("DELETE FROM " + TrackedTable + " WHERE TableName = @a0", table);
		}

		internal static bool TryGetOptions(SqlCeConnection conn, string table, out TrackingOptions options)
		{
			options = TrackingOptions.None;
			if (!Exists(conn))
				return false;
			object v = conn.InternalScalar("SELECT Options FROM " + TrackedTable + " WHERE TableName = @a0", table);
			if (v == null || v is DBNull)
				return false;
			options = (TrackingOptions)Convert.ToInt32(v, CultureInfo.InvariantCulture);
			return true;
		}

		internal static long LastCommittedCsn(SqlCeConnection conn)
		{
			if (!Exists(conn))
				return 0;
			return Convert.ToInt64(conn.InternalScalar("SELECT LastCsn FROM " + StateTable), CultureInfo.InvariantCulture);
		}
	}

	public sealed class SqlCeChangeTracking : IDisposable
	{
		private SqlCeTransaction transaction;

		public SqlCeChangeTracking(SqlCeTransaction transaction)
		{
			if (transaction == null)
				throw new ArgumentNullException("transaction");
			this.transaction = transaction;
		}

		private SqlCeConnection Connection
		{
			get
			{
				if (transaction == null)
					throw new ObjectDisposedException("SqlCeChangeTracking");
				transaction.CheckActive();
				return transaction.Connection;
			}
		}

		private static string Unescape(string table)
		{
			if (table != null && table.Length >= 2 && table[0] == '[' && table[table.Length - 1] == ']')
				return table.Substring(1, table.Length - 2);
			return table;
		}

		/// <summary>Starts tracking the table's inserts and/or updates (keyed by its primary key).</summary>
		public void EnableTracking(string tableName, TrackingKeyType trackingKeyType, TrackingOptions trackingOptions)
		{
			ChangeTrackingStore.Enable(Connection, Unescape(tableName), trackingOptions);
		}

		/// <summary>Stops tracking the table and removes its tracking columns and tombstones.</summary>
		public void DisableTracking(string tableName)
		{
			ChangeTrackingStore.Disable(Connection, Unescape(tableName));
		}

		/// <summary>True if the table is tracked; the options it is tracked with.</summary>
		public bool GetTrackingOptions(string tableName, out TrackingOptions trackingOptions)
		{
			return ChangeTrackingStore.TryGetOptions(Connection, Unescape(tableName), out trackingOptions);
		}

		/// <summary>The CSN of the last committed transaction that changed tracked rows.</summary>
		public long GetLastCommittedCsn()
		{
			return ChangeTrackingStore.LastCommittedCsn(Connection);
		}

		/// <summary>Removes the table's tombstones of deletes committed at or before the given CSN.</summary>
		public void PurgeTombstoneTableData(string tableName, PurgeType purgeType, long retentionValue)
		{
			var conn = Connection;
			if (!ChangeTrackingStore.Exists(conn))
				return;
			conn.InternalNonQuery("DELETE FROM __sysOCSDeletedRows WHERE __sysTN = @a0 AND ("
				+ "__sysDeleteTxBsn IN (SELECT __sysTxBsn FROM __sysTxCommitSequence WHERE __sysTxCsn <= @a1)"
				+ " OR (__sysDeleteTxBsn NOT IN (SELECT __sysTxBsn FROM __sysTxCommitSequence) AND __sysDeleteTxBsn <= @a1))",
				Unescape(tableName), retentionValue);
		}

		/// <summary>Removes the commit-sequence rows of transactions committed at or before the given CSN.</summary>
		public void PurgeTransactionSequenceData(PurgeType purgeType, long retentionValue)
		{
			var conn = Connection;
			if (!ChangeTrackingStore.Exists(conn))
				return;
			conn.InternalNonQuery("DELETE FROM __sysTxCommitSequence WHERE __sysTxCsn <= @a0", retentionValue);
		}

		public void Dispose()
		{
			transaction = null;
		}
	}
}
