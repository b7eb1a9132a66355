/*
 * Describes one SQL Server Compact table to the sync layer and runs the table-level SQL that sync
 * needs. It applies downloaded updates and deletes, guarded by the last sent anchor. It lists
 * local inserts and updates to upload within an anchor window, lists the anchors that window can
 * be paged by, and purges rows already sent. Column metadata is loaded lazily on first use, and
 * each SQL text is built once and cached in fields. Every query runs through the shared SyncUtils
 * helpers, which take a command name, the text, its parameter names and a callback that fills the
 * parameters and executes. Bulk inserts need PrepareForInserting (with a SyncUtils transaction
 * open), then AddRecord calls, then DoneInserting.
 */
namespace Evvinia.CEApp.Synchronisation.CeSyncProvider
{
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Data.SqlServerCe;
	using System.Globalization;
	using System.Linq;
	using System.Text;
	using log4net;
	using Microsoft.Synchronization.Data;

	public class SyncTableDetail
	{
		private static readonly ILog Log = LogManager.GetLogger (typeof (SyncTableDetail));

		private readonly SqlCeConnection connection;
		private readonly SyncUtils syncUtils;
		/// <summary>
		/// Name returns the unescaped form; the escaped form is what gets spliced into SQL text.
		/// </summary>
		private readonly string unescapedTableName;
		private readonly string escapedTableName;

		/// <summary>
		/// Null until Initialise runs, so it doubles as the lazy-load flag read by IsInitialised.
		/// </summary>
		private List<SyncColumn> columnDetails;
		/// <summary>
		/// Key columns in the same order as columnDetails; the UPDATE and DELETE WHERE clauses
		/// follow this order.
		/// </summary>
		private List<SyncColumn> primaryKeyColumns;

		/// <summary>
		/// Each text field stays null until its Initialise method first builds it; the matching
		/// params list names every parameter the text uses so the command can be prepared with
		/// them.
		/// </summary>
		private string updateCommandText;
		private string updateDownloadOnlyCommandText;
		private IEnumerable<string> updateCommandParams;
		private IEnumerable<string> updateDownloadOnlyCommandParams;

		private string deleteCommandText;
		private IEnumerable<string> deleteCommandParams;

		private string getPagableAnchorsCommandText;
		private IEnumerable<string> getPagableAnchorsCommandParams;

		private string insertsToSendCommandText;
		private IEnumerable<string> insertsToSendCommandParams;

		private string updatesToSendCommandText;
		private IEnumerable<string> updatesToSendCommandParams;

		private string purgeSentCommandText;
		private IEnumerable<string> purgeSentCommandParams;

		/// <summary>
		/// Live only between PrepareForInserting and DoneInserting; AddRecord writes through
		/// insertResultSet.
		/// </summary>
		private SqlCeCommand insertCommand;
		private SqlCeResultSet insertResultSet;

		public SyncTableDetail (SqlCeConnection connection, string tableName, SyncUtils syncUtils)
		{
			this.syncUtils = syncUtils;
			this.connection = connection;

			this.escapedTableName = syncUtils.EscapeName(tableName);
			this.unescapedTableName = syncUtils.UnescapeName(tableName);
		}

		public string Name {
			get { return this.unescapedTableName; }
		}

		private bool IsInitialised {
			get { return this.columnDetails != null; }
		}

		/// <summary>
		/// Reading this loads column metadata, so it throws if the table is missing or has a
		/// RowGuid column.
		/// </summary>
		public bool HasPrimaryKey {
			get {
				this.EnsureInitialised ();
				return this.primaryKeyColumns.Any ();
			}
		}

		/// <summary>
		/// Fails before caching anything, so after an exception columnDetails stays null and the
		/// next call retries the whole check.
		/// </summary>
		private void Initialise ()
		{
			if (!this.syncUtils.TableExists (this.Name))
				throw new Im2SyncTableDoesNotExistException (this.Name);

			this.columnDetails = this.syncUtils.GetTableColumns (this.Name);

			if (columnDetails.Any(c => c.IsRowGuid))
				throw new Im2SyncException("Table {0} contains a UniqueIdentifier column where RowGuid is set to true. This is not supported by IM2 sync.", unescapedTableName);

			this.primaryKeyColumns = this.columnDetails.Where(c => c.IsPrimaryKey).ToList();
		}

		private void EnsureInitialised ()
		{
			if (!this.IsInitialised)
				this.Initialise ();
		}

		/// <summary>
		/// Builds two UPDATE texts from one pass over the columns: key columns go into WHERE and
		/// all others into SET. For columns Id (key), Name and Ver (RowVersion) this gives "UPDATE
		/// t SET Name = p2 WHERE Id = p1", using each column's ParamName.
		/// </summary>
		private void InitialiseUpdateCommand ()
		{
			if (this.updateCommandText != null)
				return;

			List<string> paramVaraibles = new List<string> ();

			// We need to add the SET values up front and add paramenters for them
			// So we need to build the command into two strings and these are then concatenated together.
			StringBuilder setValues = new StringBuilder ();
			StringBuilder whereValues = new StringBuilder ();
			bool firstInSet = true;
			bool firstInWhere = true;
			setValues.Append (" UPDATE ")
			         .Append (this.escapedTableName)
			         .Append (" SET ");

			foreach (SyncColumn column in columnDetails) {
				string escapedColumnName = this.syncUtils.EscapeName (column.Name);
				string unescapedColumnName = this.syncUtils.UnescapeName (column.Name);
				if (primaryKeyColumns.Any (c => c.Name == unescapedColumnName)) {
					if (!firstInWhere) {
						whereValues.Append (" AND ");
					}
					firstInWhere = false;
					whereValues.Append (escapedColumnName)
					           .Append (" = ")
					           .Append (column.ParamName);
				} else {
					// Identity and RowVersion values are set by the engine, so non-key columns of
					// those kinds get neither a SET entry nor a parameter.
					if (column.IsAutoId || column.SqlType == SqlType.RowVersion)
						continue;
					if (!firstInSet) {
						setValues.Append (", ");
					}
					firstInSet = false;
					setValues.Append (escapedColumnName)
					         .Append (" = ")
					         .Append (column.ParamName);
				}
				// One parameter per key column and per settable column; UpdateRecord must skip
				// exactly the same columns when filling values.
				paramVaraibles.Add (column.ParamName);
			}
			setValues.Append (" WHERE ")
			         .Append(whereValues);
			// The download-only snapshot is taken before the anchor guard is appended, and its
			// parameter list is copied so the later "@P__sysAnchor" addition stays out of it.
			this.updateDownloadOnlyCommandText = setValues + ";";
			this.updateDownloadOnlyCommandParams = new List<string> (paramVaraibles);

			// The guard lets the update touch a row only if it has no local change transaction, or
			// that transaction committed at or below the anchor, or it never entered the commit
			// sequence and its own number is at or below the anchor. A row changed locally after
			// the anchor matches nothing, and the update affects zero rows.
			setValues.Append (" AND (__sysChangeTxBsn IS NULL ")
			         .Append ("  OR (__sysChangeTxBsn in (select __sysTxBsn from __sysTxCommitSequence where __sysTxCsn <= ")
			         .Append ("@P__sysAnchor")
			         .Append ("  )")
			         .Append (" )")
			         .Append (" OR (__sysChangeTxBsn not in (select __sysTxBsn from __sysTxCommitSequence) and __sysChangeTxBsn <= ")
			         .Append ("@P__sysAnchor")
			         .Append ("  )")
			         .Append (" )")
			         .Append (" ; ");
			paramVaraibles.Add ("@P__sysAnchor");

			this.updateCommandParams = paramVaraibles;
			this.updateCommandText = setValues.ToString ();
		}

		private void InitialiseDeleteCommand ()
		{
			if (this.deleteCommandText != null)
				return;

			// A delete is matched by key alone, so a table without a primary key cannot be
			// handled.
			if (this.primaryKeyColumns.Count == 0)
				throw new Im2SyncException ("Delete on table without a primary key {0}", this.escapedTableName);

			List<string> paramList = new List<string> { "@P__sysAnchor" };
			StringBuilder updateCommandBuilder = new StringBuilder ()
				.Append (" DELETE FROM ")
					.Append (this.escapedTableName)
					.Append (" WHERE ");

			bool firstColumn = true;
			foreach (SyncColumn column in this.primaryKeyColumns) {
				string escapedColumnName = this.syncUtils.EscapeName (column.Name);
				if (!firstColumn) {
					updateCommandBuilder.Append (" AND ");
				}
				firstColumn = false;
				updateCommandBuilder.Append (escapedColumnName)
				.Append(" = ")
				.Append(column.ParamName);
				paramList.Add (column.ParamName);
			}

			// Same anchor guard as the UPDATE, so a row changed locally after the last sent anchor
			// survives the delete.
			updateCommandBuilder.Append (" AND (__sysChangeTxBsn IS NULL ")
			       .Append ("  OR (__sysChangeTxBsn in (select __sysTxBsn from __sysTxCommitSequence where __sysTxCsn <= ")
			       .Append ("@P__sysAnchor")
			       .Append ("    )")
			       .Append ("   )")
			       .Append (" OR ")
			       .Append ("    (__sysChangeTxBsn not in (select __sysTxBsn from __sysTxCommitSequence) and  __sysChangeTxBsn <= ")
			       .Append ("@P__sysAnchor")
			       .Append ("    )")
			       .Append ("  );");

			this.deleteCommandText = updateCommandBuilder.ToString ();
			this.deleteCommandParams = paramList;
		}

		private void InitialiseGetPagableAnchorsCommand ()
		{
			if (getPagableAnchorsCommandText != null)
				return;

			// For each row inserted locally and changed at or after LBSN, yields the commit
			// sequence number of its insert transaction, or the raw insert number if that
			// transaction is absent from the commit sequence. Only values in (LCSN, ECSN] are
			// kept, ascending. With LCSN 100 and ECSN 200, a committed insert at 150 yields 150,
			// and an uncommitted insert numbered 250 is dropped.
			this.getPagableAnchorsCommandText = string.Format ("SELECT COALESCE(tx.__sysTxCsn, ut.__sysInsertTxBsn) AS csn "
			+ "FROM (SELECT ut0.* FROM {0} AS ut0 WHERE ut0.__sysInsertTxBsn IS NOT NULL AND __sysChangeTxBsn IS NOT NULL AND __sysChangeTxBsn >= @LBSN ) ut "
			+ "LEFT JOIN __sysTxCommitSequence tx ON ut.__sysInsertTxBsn = tx.__sysTxBsn "
			+ "WHERE (tx.__sysTxBsn IS NULL AND ut.__sysInsertTxBsn > @LCSN AND ut.__sysInsertTxBsn <= @ECSN) "
			+ "OR (tx.__sysTxBsn IS NOT NULL AND tx.__sysTxCsn > @LCSN AND tx.__sysTxCsn <= @ECSN) ORDER BY csn", this.escapedTableName);
			// These names have no "@" prefix; they must match the Parameters indexers used in
			// GetPagableAnchors.
			this.getPagableAnchorsCommandParams = new List<string>() {"LCSN", "ECSN", "LBSN"};
		}

		private void InitialiseInsertsToSendCommand ()
		{
			if (this.insertsToSendCommandText != null)
				return;

			// Same window and join as the pageable-anchors query, but returns the full rows.
			this.insertsToSendCommandText = string.Format ("SELECT ut.* "
			+ "FROM (SELECT ut0.* FROM {0} AS ut0 WHERE ut0.__sysInsertTxBsn IS NOT NULL AND ut0.__sysChangeTxBsn IS NOT NULL AND ut0.__sysChangeTxBsn >= @LBSN) AS ut "
			+ "LEFT JOIN __sysTxCommitSequence AS txcs ON (ut.__sysInsertTxBsn = txcs.__sysTxBsn) "
			+ "WHERE (txcs.__sysTxBsn IS NULL AND ut.__sysInsertTxBsn > @LCSN AND ut.__sysInsertTxBsn <= @ECSN) "
			+ "OR (txcs.__sysTxBsn IS NOT NULL AND txcs.__sysTxCsn > @LCSN AND txcs.__sysTxCsn <= @ECSN)"
			                              , this.escapedTableName);
			this.insertsToSendCommandParams = new List<string> {"LCSN", "ECSN", "LBSN"};
		}

		private void InitialisePurgeSentCommand ()
		{
			if (purgeSentCommandText != null)
				return;

			// Deletes rows whose insert transaction committed at or below LASTECSN, or is missing
			// from the commit sequence, and whose insert number is also at or below LASTECSN. Rows
			// with a null insert number fail both IN tests and are kept.
			this.purgeSentCommandText = string.Format ("DELETE FROM {0}\n" +
			                                           "                    WHERE (\n" +
			                                           "\t                    (\n" +
			                                           "\t\t                    __sysInsertTxBsn IN (SELECT __sysTxBsn FROM __sysTxCommitSequence WHERE __sysTxCsn <= @LASTECSN)\n" +
			                                           "\t                    ) \n" +
			                                           "\t                    OR\n" +
			                                           "\t                    (\n" +
			                                           "\t\t                    __sysInsertTxBsn NOT IN (SELECT __sysTxBsn FROM __sysTxCommitSequence)\n" +
			                                           "\t                    )\n" +
			                                           "                    )\n" +
			                                           "                    AND __sysInsertTxBsn <= @LASTECSN;"
			                                           , this.escapedTableName);
			this.purgeSentCommandParams = new List<string> {"LASTECSN"};
		}

		private void InitialiseUpdatesToSendCommand ()
		{
			if (this.updatesToSendCommandText != null)
				return;

			// Unlike the inserts query, this filters and joins on the change transaction rather
			// than the insert transaction, so rows never inserted locally but later changed are
			// included.
			this.updatesToSendCommandText = string.Format ("SELECT ut.* "
			+ "FROM (SELECT ut0.* FROM {0} AS ut0 WHERE ut0.__sysChangeTxBsn IS NOT NULL AND ut0.__sysChangeTxBsn >= @LBSN) AS ut "
			+ "LEFT JOIN __sysTxCommitSequence AS txcs ON (ut.__sysChangeTxBsn = txcs.__sysTxBsn) "
			+ "WHERE (txcs.__sysTxBsn IS NULL AND ut.__sysChangeTxBsn > @LCSN AND ut.__sysChangeTxBsn <= @ECSN) "
			+ "OR (txcs.__sysTxBsn IS NOT NULL AND txcs.__sysTxCsn > @LCSN AND txcs.__sysTxCsn <= @ECSN)"
			                              , this.escapedTableName);
			this.updatesToSendCommandParams = new List<string>() {"LCSN", "ECSN", "LBSN"};
		}

		/// <summary>
		/// Copies every column present in both the table and the DataRow, except RowVersion,
		/// through the type mapping; columns missing from the row keep the record's defaults. A
		/// SqlCeException is logged and turned into false, and native error 25016 is logged as a
		/// duplicate. Any other exception propagates.
		/// </summary>
		public bool AddRecord (DataRow dataRow)
		{
			this.EnsureInitialised ();

			try {
				SqlCeUpdatableRecord resultSetRecord = this.insertResultSet.CreateRecord(); 
				foreach (SyncColumn column in columnDetails) {
					if (dataRow.Table.Columns.Contains (column.Name) && column.SqlType != SqlType.RowVersion) {
						var rawValue = dataRow[column.Name];
						var value = column.SqlType.MapSqlValueToSqlCe(rawValue);
						resultSetRecord.SetValue(resultSetRecord.GetOrdinal(column.Name), value);
					}
				}
				this.insertResultSet.Insert(resultSetRecord);
				return true;
			} catch (SqlCeException ex) {
				if(ex.NativeError == 25016) {
					Log.WarnFormat("Attempt to insert duplicate row to {0}: {1}", this.Name, ex.Message);
				}else {
					Log.WarnFormat("Failed to insert row to {0}: {1}", this.Name, ex.Message);
				}
				return false;
			}
		}

		/// <summary>
		/// For a table named Orders and method "DeleteRecord" this gives "Orders.DeleteRecord".
		/// </summary>
		private string CommandName(string methodName)
		{
			return string.Format("{0}.{1}", this.Name, methodName);
		}

		/// <summary>
		/// downloadOnly picks the unguarded text, which has no anchor parameter. Returns true only
		/// when exactly one row changed; a missing row or one excluded by the anchor guard gives
		/// false.
		/// </summary>
		public bool UpdateRecord (DataRow dataRow, ulong lastSentAnchorValue, bool downloadOnly)
		{
			this.EnsureInitialised ();
			this.InitialiseUpdateCommand ();

			return syncUtils.AsSystem(this.CommandName(downloadOnly ? "UpdateDownloadOnlyRecord" : "UpdateRecord"),
			                          downloadOnly ? this.updateDownloadOnlyCommandText : this.updateCommandText,
			                          downloadOnly ? this.updateDownloadOnlyCommandParams : this.updateCommandParams,
			                          command =>
			                          {
				// Set the parameters

				foreach (SyncColumn column in this.columnDetails) {
					// Skips the same columns the SET builder skipped: RowVersion and non-key
					// identity columns have no parameter in the command.
					if (dataRow.Table.Columns.Contains (column.Name) && column.SqlType != SqlType.RowVersion
					    && !(column.IsAutoId && !column.IsPrimaryKey)) {
						var rawValue = dataRow[column.Name];
						var value = column.SqlType.MapSqlValueToSqlCe(rawValue);
						command.Parameters [column.ParamName].Value = value;
					}
				}

				// The download-only text has no "@P__sysAnchor" parameter, so it must not be set
				// there.
				if (!downloadOnly) {
					command.Parameters ["@P__sysAnchor"].Value = lastSentAnchorValue;
				}
				try {
					return command.ExecuteNonQuery () == 1;
				} catch (SqlCeException ex) {
					Log.WarnFormat ("Failed to update row in {0} : {1}", this.Name, ex.Message);
					return false;
				}
			});
		}

		public bool DeleteRecord (DataRow dataRow, ulong lastSentAnchorValue)
		{
			EnsureInitialised ();
			this.InitialiseDeleteCommand ();

			return syncUtils.AsNonSystem(CommandName("DeleteRecord"), deleteCommandText, deleteCommandParams, 
			                             command =>
			{
				// A DataRow in Deleted state throws when its current values are read, so the
				// delete is rejected first to make the key values readable. This leaves the
				// caller's row restored rather than deleted.
				dataRow.RejectChanges ();
				foreach (SyncColumn column in primaryKeyColumns) {
                    // Set the parameters
					var rawValue = dataRow[column.Name];
					var value = column.SqlType.MapSqlValueToSqlCe(rawValue);
					command.Parameters [column.ParamName].Value = value;
				}
				command.Parameters ["@P__sysAnchor"].Value = lastSentAnchorValue;

				try {
					return command.ExecuteNonQuery () == 1;
				} catch (SqlCeException ex) {
					Log.WarnFormat ("Failed to delete row from {0}: {1}", this.Name, ex.Message);
					return false;
				}
			});
		}

		/// <summary>
		/// Builds one debug line per row listing each key column and its value; skipped entirely
		/// unless debug logging is on.
		/// </summary>
		private void TraceUpsert (DataTable dataTable, string action)
		{
			if (!Log.IsDebugEnabled)
				return;

			foreach (DataRow row in dataTable.Rows.Cast<DataRow>()) {
				StringBuilder pkThingy = new StringBuilder ();
				foreach (SyncColumn column in primaryKeyColumns) {
					pkThingy.Append (column).Append (" = ").Append (row [column.Name]).Append (" ");
				}
				Log.DebugFormat ("{0} for row with PK: {1}", action, pkThingy);
			}
		}

		/// <summary>
		/// The window runs from the last sent anchor (LCSN, 0 when none was sent) up to nextAnchor
		/// (ECSN). LBSN comes from SyncUtils and prefilters the rows by change number.
		/// </summary>
		public DataTable GetInsertsToSend (SyncTableMetadata tableMetadata, long nextAnchor)
		{
			this.EnsureInitialised ();
			this.InitialiseInsertsToSendCommand ();

			return syncUtils.AsNonSystem(this.CommandName("GetInsertsToSend"), this.insertsToSendCommandText, this.insertsToSendCommandParams, command =>
			{
				long lcsn = 0;
				if (tableMetadata.LastSentAnchor != null && !tableMetadata.LastSentAnchor.IsNull()) {
					// Reads the first eight bytes of the stored anchor in machine byte order; an
					// anchor shorter than eight bytes makes BitConverter throw.
					lcsn = BitConverter.ToInt64 (tableMetadata.LastSentAnchor.Anchor, 0);
				}
				long lbsn = syncUtils.GetLBSN (lcsn, nextAnchor);

				command.Parameters ["LCSN"].Value = lcsn;
				command.Parameters ["LBSN"].Value = lbsn;
				command.Parameters ["ECSN"].Value = nextAnchor;

				Log.DebugFormat ("----- Enumerating Inserts for Table {0} using lcsn={1}, lbsn={2}, ecsn={3} -----"
					, this.unescapedTableName, lcsn, lbsn, nextAnchor);

				using (SqlCeDataAdapter sda = new SqlCeDataAdapter (command)) {
					DataTable result = new DataTable { Locale = CultureInfo.InvariantCulture };

					try {
						sda.Fill (result);

						// IMPORTANT: Set the insert state on the DataTable or Sync Framework will think each row
						// is an update as the SqlCeAdaptor won't have set any state (we won't have used the adapterr.Insert() method).
						for (int i = 0; i < result.Rows.Count; i++) {
							// Fill accepts changes by default, so rows arrive Unchanged, which is
							// the state SetAdded requires.
							result.Rows [i].SetAdded ();
						}

						result.TableName = tableMetadata.TableName;
						this.TraceUpsert (result, "Insert");

						// An empty result is logged only when debug logging is on.
						if (result.Rows.Count > 0 || Log.IsDebugEnabled)
							Log.InfoFormat ("Inserts Enumerated for {0}: {1}", result.TableName, result.Rows.Count);

						return result;

					} catch (SqlCeException ex) {
						throw new Im2SyncException (string.Format ("Error while enumerating inserts for {0}"
						                                           , this.unescapedTableName), ex);
					}
				}
			});
		}

		/// <summary>
		/// Returns the candidate anchor values in ascending order; several rows from one
		/// transaction yield the same value more than once.
		/// </summary>
		public IEnumerable<long> GetPagableAnchors (SyncTableMetadata tableMetadata, long maxNextAnchor)
		{
			this.EnsureInitialised ();
			this.InitialiseGetPagableAnchorsCommand ();

			return syncUtils.AsNonSystem(this.CommandName("GetPagableAnchors"), this.getPagableAnchorsCommandText, this.getPagableAnchorsCommandParams, command =>
			{
				long lcsn = 0;
				if (tableMetadata.LastSentAnchor != null && !tableMetadata.LastSentAnchor.IsNull()) {
					lcsn = BitConverter.ToInt64 (tableMetadata.LastSentAnchor.Anchor, 0);
				}
				long lbsn = syncUtils.GetLBSN (lcsn, maxNextAnchor);

				command.Parameters ["LCSN"].Value = lcsn;
				command.Parameters ["LBSN"].Value = lbsn;
				command.Parameters ["ECSN"].Value = maxNextAnchor;

				Log.DebugFormat ("----- Getting PagableAnchors {0} using lcsn={1}, lbsn={2}, ecsn={3} -----"
					, this.unescapedTableName, lcsn, lbsn, maxNextAnchor);

				try {
					List<long> result = new List<long> ();

					using (SqlCeDataReader reader = command.ExecuteReader (CommandBehavior.SingleResult)) {
						while (reader.Read ()) {
							result.Add (reader.GetInt64 (0));
						}
						Log.DebugFormat ("Found {0} possible anchors", result.Count);
					}
					return result;
				} catch (SqlCeException ex) {
					// The code treats this native error as the table having vanished: it asks
					// SyncUtils to recheck existence with the refresh flag, then still throws.
					if ((uint)ex.NativeError == 0x80040E37) {
						Log.InfoFormat ("Initialised table {0} does not exist, attempting refresh", this.Name);
						this.syncUtils.TableExists(this.Name, true);
					}
					throw new Im2SyncException (string.Format ("Error while enumerating inserts for {0}: Native {1}"
					                                           , this.unescapedTableName, (uint)ex.NativeError), ex);
				}
			});
		}

		/// <summary>
		/// Anchors are checked before Initialise, so with nothing sent the table is never loaded or
		/// checked for existence.
		/// </summary>
		public void PurgeSentRows (SyncTableMetadata tableMetadata)
		{
			// Nothing has been sent
			if ((tableMetadata.LastSentAnchor == null) || tableMetadata.LastSentAnchor.IsNull ())
				return;

			// Same eight-byte decoding as the enumerate methods; a zero value returns early below.
			long lastEcsn = BitConverter.ToInt64(tableMetadata.LastSentAnchor.Anchor, 0);

			// First sync
			if (lastEcsn == 0)
				return;

			this.EnsureInitialised ();
			this.InitialisePurgeSentCommand ();

			this.syncUtils.AsNonSystem(this.CommandName("PurgeSentRows"), this.purgeSentCommandText, this.purgeSentCommandParams, command =>
			{
				command.Parameters ["LASTECSN"].Value = lastEcsn;

				Log.DebugFormat ("----- Purging Sent Rows for Table {0} using last ecsn={1} -----"
					, this.unescapedTableName, lastEcsn);

				try {
					int rowsPurged = command.ExecuteNonQuery ();
					Log.DebugFormat ("Rows Purged: {0}", rowsPurged);
				} catch (SqlCeException ex) {
					throw new Im2SyncException (string.Format ("Error while purging sent rows for {0}"
						                                           , this.unescapedTableName), ex);
				}
			});
		}

		/// <summary>
		/// Same window parameters as GetInsertsToSend, but rows are selected by their last change
		/// transaction.
		/// </summary>
		public DataTable GetUpdatesToSend (SyncTableMetadata tableMetadata, long nextAnchor)
		{
			this.EnsureInitialised ();
			this.InitialiseUpdatesToSendCommand ();

			return syncUtils.AsNonSystem(this.CommandName("GetUpdatesToSend"), this.updatesToSendCommandText, this.updatesToSendCommandParams, command =>
			{
				long lcsn = 0;
				if (tableMetadata.LastSentAnchor != null && !tableMetadata.LastSentAnchor.IsNull()) {
					lcsn = BitConverter.ToInt64 (tableMetadata.LastSentAnchor.Anchor, 0);
				}
				long lbsn = syncUtils.GetLBSN (lcsn, nextAnchor);				
				
				command.Parameters ["LCSN"].Value = lcsn;
				command.Parameters ["LBSN"].Value = lbsn;
				command.Parameters ["ECSN"].Value = nextAnchor;

				Log.DebugFormat ("----- Enumerating Updates for Table {0} using lcsn={1}, lbsn={2}, ecsn={3} -----"
				, tableMetadata.TableName, lcsn, lbsn, nextAnchor);

				using (SqlCeDataAdapter sda = new SqlCeDataAdapter (command)) {
					DataTable result = new DataTable { Locale = CultureInfo.InvariantCulture };

					try {
						sda.Fill (result);

						// IMPORTANT: Set the modified state on the DataTable or Sync Framework will think each row
						// is an insert as the SqlCeAdaptor won't have set any state (we won't have used the adapter.Update() method).
						for (int i = 0; i < result.Rows.Count; i++) {
							// As with SetAdded, SetModified needs the Unchanged state that Fill
							// leaves by default.
							result.Rows [i].SetModified ();
						}

						result.TableName = tableMetadata.TableName;
						this.TraceUpsert (result, "Update");

						if (result.Rows.Count > 0 || Log.IsDebugEnabled)
							Log.InfoFormat ("Updates Enumerated for {0}: {1}", result.TableName, result.Rows.Count);

						return result;

					} catch (SqlCeException ex) {
						throw new Im2SyncException (string.Format ("Error while enumerating updates for {0}"
							, this.unescapedTableName), ex);
					}
				}
			});
		}

		/// <summary>
		/// Opens an updatable TableDirect result set inside the SyncUtils transaction; TableDirect
		/// takes the plain table name, so the unescaped form is used. Throws before creating
		/// anything if no transaction is open.
		/// </summary>
		public void PrepareForInserting()
		{
			if (this.syncUtils.SqlCeTransaction == null)
				throw new Im2SyncException("Attempt to insert rows without a transaction");
			this.insertCommand = this.connection.CreateCommand ();
			this.insertCommand.CommandText = this.unescapedTableName;
			this.insertCommand.CommandType = CommandType.TableDirect;
			this.insertCommand.Transaction = this.syncUtils.SqlCeTransaction;
			this.insertResultSet = this.insertCommand.ExecuteResultSet(ResultSetOptions.Updatable);
		}

		/// <summary>
		/// Each resource is released only if present and then nulled, so repeat calls do nothing.
		/// </summary>
		public void DoneInserting()
		{
			if (this.insertResultSet != null)
			{
				this.insertResultSet.Dispose();
				this.insertResultSet = null;
			}
			
			if (this.insertCommand != null)
			{
				this.insertCommand.Dispose();
				this.insertCommand = null;
			}
		}
	}
}
