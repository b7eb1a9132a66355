/*
 * Runs the client side of a Sync Framework exchange over one SQL Server Compact connection. It
 * uses the database's change tracking to find local changes and keeps per-table anchors for what
 * was sent and received. The constructor opens the connection and settles a client id from a
 * subscriptions table and a registry machine id. After that, GetChanges collects inserts (and,
 * without paging, updates) up to a change sequence number, and ApplyChanges writes inbound
 * deletes, then inserts, then updates. Most database work runs between BeginTransaction and
 * EndTransaction, which nest through a counter under syncLock so only the outermost pair commits
 * or rolls back. The change-tracking object exists only while that outermost transaction is open,
 * and per-table helpers are cached in tableDetails.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlServerCe;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using Microsoft.Synchronization;
using Microsoft.Synchronization.Data;
using Microsoft.Win32;
using Evvinia.Synchronization.Client;
using Evvinia.Utils;
using log4net;
using SyncSchema = Microsoft.Synchronization.Data.SyncSchema;

namespace Evvinia.CEApp.Synchronisation.CeSyncProvider
{
    /// <summary>
    /// ADO.Net Synchronizer Database Provider using SQL Server Compact Change Tracking.
    /// 
    /// Does *not* support SyncDirection.Snapshot.
    /// </summary>
    public class IM2SyncProvider : ClientSyncProvider
    {
        /// <summary>
        /// Key path under HKEY_LOCAL_MACHINE that holds the machine id;
        /// GetOrGenerateMachineIdFromRegistry creates it when absent, while ResetRegistryMachineId
        /// only opens it.
        /// </summary>
        private const string RegistryKey = @"Software\Evvinia\IM2";
        private const string MachineIDRegistryValue = "MachineID";
        private readonly SyncUtils syncUtils;
        /// <summary>
        /// Created by the outermost BeginTransaction on its transaction and disposed by the final
        /// EndTransaction, so it is null outside a transaction; EnableOcsTracking,
        /// DisableOcsTracking, SetTableSentAnchor and GetChanges use it and must run inside one.
        /// </summary>
        private SqlCeChangeTracking sqlCeChangeTracking;
        /// <summary>
        /// Cache of table helpers keyed by the unescaped, lower-cased table name, filled lazily by
        /// GetTableDetail and kept for the provider's life.
        /// </summary>
        private readonly Dictionary<string, SyncTableDetail> tableDetails;
        /// <summary>
        /// Nesting depth of BeginTransaction calls; only the call that moves it from 0 to 1 opens a
        /// database transaction, and only the EndTransaction that brings it back to 0 ends it.
        /// </summary>
        private int activeTransactionCount;
        /// <summary>
        /// Opened in the constructor and closed only by Dispose(true); helpers, event handlers and
        /// transactions all work on this one connection.
        /// </summary>
        private readonly SqlCeConnection connection;

        #region SyncProgress Provider Events
        /// <summary>
        /// Each event is raised by its matching On... method only when it has subscribers; the
        /// schema and change events also give handlers the connection and the transaction currently
        /// held by syncUtils.
        /// </summary>
        public override event EventHandler<CreatingSchemaEventArgs> CreatingSchema;
        public override event EventHandler<SchemaCreatedEventArgs> SchemaCreated;
        public override event EventHandler<ApplyingChangesEventArgs> ApplyingChanges;
        public override event EventHandler<ChangesAppliedEventArgs> ChangesApplied;
        public override event EventHandler<SelectingChangesEventArgs> SelectingChanges;
        public override event EventHandler<ChangesSelectedEventArgs> ChangesSelected;
        public override event EventHandler<SyncProgressEventArgs> SyncProgress;
        #endregion
        /// <summary>
        /// Fixed once by the constructor through GetClientId; the ClientId setter throws, so the
        /// value cannot be replaced from outside.
        /// </summary>
        private Guid clientId = Guid.Empty;
        /// <summary>
        /// Guards activeTransactionCount and stays held by the thread that owns the outermost
        /// transaction until that transaction ends, which is what makes BeginTransaction from a
        /// second thread fail.
        /// </summary>
        private readonly object syncLock = new object();
        public override Guid ClientId
        {
            get { return clientId; }
            set { throw new NotSupportedException("Cannot set client id"); }
        }

        public int RetentionInDays { get; set; }

        /// <summary>
        /// Tables named here are left out of update enumeration in EnumerateUpdatesToSend; their
        /// inserts are still collected by EnumerateInsertsToSend.
        /// </summary>
        public Set<string> QueueTables { get; private set; }
        /// <summary>
        /// Optional upload page size per table name; GetChanges takes the smallest size among the
        /// group's tables, and any size at all limits that upload to inserts.
        /// </summary>
        public Dictionary<string, int> UploadPagingSizeByTable { get; private set; }

        /// <summary>
        /// Registers the table in __sysSyncArticles under the given client id, creating that table
        /// on first use; SqlCe failures are rethrown as Im2SyncException carrying the table name.
        /// </summary>
        private void CreateSyncArticle(string tableName, Guid newClientId)
        {
            try
            {
                if (!syncUtils.TableExists("__sysSyncArticles"))
                {
                    syncUtils.CreateSyncArticlesTable();
                }
                syncUtils.AddSyncArticle(tableName, newClientId);
            }
            catch (SqlCeException e)
            {
                throw new Im2SyncException("Failed to CreateSyncArticle " + tableName, e);
            }
        }

        /// <summary>
        /// Gets the client id for this instance, additionally creates the required tables to track syncronisation.
        /// </summary>
        /// <returns></returns>
        private Guid GetClientId()
        {
            // Resolves the client id in its own transaction. A stored row keeps its client id
            // while its machine id matches the registry one. A fresh Guid is made when there is no
            // row, or when the machine id differs, for example after the database file is copied
            // to another device. The finally block passes commit = true to EndTransaction.
            try
            {
                BeginTransaction(null);
                // Create __sysSyncSubscriptions for the first time.
                try
                {
                    Log.Info("Creating __sysSyncSubscriptions table");
                    // Any SqlCeException from creating the table is swallowed, so the lookup below
                    // runs whether or not creation succeeded.
                    syncUtils.CreateSyncSubscriptionsTable();
                    Log.Info("Created __sysSyncSubscriptions table");
                }
                catch (SqlCeException)
                {
                }

                // use client id from registry where possible
                Guid machineId = GetOrGenerateMachineIdFromRegistry();

                // only SqlCeReplication needs clientId other operations use machine id as the unqiue id
                Guid firstFetchedClientId = Guid.Empty;

                //fetch clientId, machineId from database - if there is no record, generate a new client id and save in database
                Guid clientId;
                Guid fetchMachineId;
                // The lookup, the insert and the update all pass Guid.Empty as the subscription
                // key.
                if (!syncUtils.GetClientAndMachineId(firstFetchedClientId, out clientId, out fetchMachineId))
                {
                    // create new record in db
                    clientId = Guid.NewGuid();
                    syncUtils.InsertSyncSubscription(clientId, machineId, firstFetchedClientId);
                    Log.InfoFormat("Set machineid = {0}", machineId);
                }
                else if (machineId != fetchMachineId)
                {
                    // update machinedId - for example when dump database to a new machine
                    clientId = Guid.NewGuid();
                    syncUtils.UpdateSyncSubscription(clientId, machineId, firstFetchedClientId);
                    Log.InfoFormat("Updated machineid = {0}", machineId);
                }
                // When the stored machine id matches, clientId still holds the value read from the
                // database, so an unchanged device keeps the same id from one start to the next.
                Log.InfoFormat("Set client Id = {0}", clientId);

                return clientId;
            }
            finally
            {
                EndTransaction(true, null);
            }
        }

        /// <summary>
        /// Reads the machine id from a string registry value, or creates a new Guid and stores it
        /// as text when the value is missing. CreateSubKey opens the key or creates it, so null
        /// here means the key could not be reached at all. A stored value that is not a Guid string
        /// makes the Guid constructor throw.
        /// </summary>
        private static Guid GetOrGenerateMachineIdFromRegistry()
        {
            // get ir generate machine id, preferably from registry
            Guid machineId;
            // Registry.CurrentUser doesnt work in Compact Frameowkr <= 3.5SP1 (is fixed in SP2)
            RegistryKey registry = Registry.LocalMachine.CreateSubKey(RegistryKey);
            if (registry == null)
            {
                throw new Im2SyncException("Failed to access registry key");
            }
            object value = registry.GetValue(MachineIDRegistryValue);
            if (value == null)
            {
                // no id found => generate and store in registry
                machineId = Guid.NewGuid();
                // REG_BINARY = RegistryValueKind.Binary doesnt seem to work in CF 3.5
                registry.SetValue(MachineIDRegistryValue, machineId.ToString(), RegistryValueKind.String);
            }
            else
            {
                //existing machine id - get from registry
                machineId = new Guid(value.ToString());
            }
            registry.Close();

            return machineId;
        }

        /// <summary>
        /// For debugging and testing - 
        /// deletes machineId from registry causing a new id to be generated on next connect.
        /// </summary>
        public static void ResetRegistryMachineId()
        {
            // Registry.CurrentUser doesnt work in Compact Frameowkr <= 3.5SP1 (is fixed in SP2)
            RegistryKey registry = Registry.LocalMachine.OpenSubKey(RegistryKey, true);
            // OpenSubKey returns null when the key does not exist, and then there is nothing to
            // delete.
            if (registry == null)
            {
                return;
            }
            try
            {
                // if value does not exist then just ignore it
                try
                {
                    // DeleteValue throws ArgumentException when the value is absent; catching it
                    // makes a reset on a device with no stored id do nothing.
                    registry.DeleteValue(MachineIDRegistryValue);
                }
                catch (ArgumentException)
                {
                }
            }
            finally
            {
                registry.Close();
            }
        }

        /// <summary>
        /// Constructs an instance of the IM2Synchronizer back-end database synchronization provider.
        /// </summary>
        /// <param name="connectionString">Connection string for sql back-end database.</param>
        public IM2SyncProvider(string connectionString)
        {
            // The connection is opened here and stays open for the provider's life; GetClientId
            // runs a transaction through syncUtils, so the helper objects must exist before that
            // last call.
            connection = new SqlCeConnection(connectionString);
            connection.Open();

            syncUtils = new SyncUtils(connection);
            tableDetails = new Dictionary<string, SyncTableDetail>();
            QueueTables = new Set<string>();
            UploadPagingSizeByTable = new Dictionary<string, int>();
            clientId = GetClientId();
        }

        /// <summary>
        /// The finalizer path does no work, because Dispose(false) releases neither the connection
        /// nor change tracking; only Dispose() does.
        /// </summary>
        ~IM2SyncProvider()
        {
            Dispose(false);
        }

        /// <summary>
        /// Enables Ocs tracking on a table.
        /// </summary>
        /// <param name="tableName">Table name.</param>
        /// <param name="trackingOptions">Tracking options.</param>
        private void EnableOcsTracking(string tableName, TrackingOptions trackingOptions)
        {
            // Reads the id first, then removes any existing tracking and article rows so enabling
            // does not stack on earlier settings. The article row is written in every case, but
            // tracking is switched on only when the options are not None. This uses
            // sqlCeChangeTracking, so it must run inside a transaction.
            var currentClientId = ClientId;
            DisableOcsTracking(tableName);

            CreateSyncArticle(tableName, currentClientId);
            if (trackingOptions != TrackingOptions.None)
            {
                sqlCeChangeTracking.EnableTracking(tableName, TrackingKeyType.PrimaryKey, trackingOptions);
            }
        }

        /// <summary>
        /// Gets a Table Detail from a SyncTable.
        /// </summary>
        /// <param name="tableName">Table name.</param>
        /// <returns>Returns a synchronization Table Detail from a SyncTable.</returns>
        private SyncTableDetail GetTableDetail(string tableName)
        {
            SyncTableDetail tableDetail;
            // The key is the unescaped name in lower case, so names that differ only in case share
            // one detail object; the object is built with the name as passed and cached on the
            // first request.
            var escapedTableName = syncUtils.UnescapeName(tableName).ToLower();
            if (!tableDetails.TryGetValue(escapedTableName, out tableDetail))
            {
                tableDetail = new SyncTableDetail(connection, tableName, syncUtils);
                tableDetails[escapedTableName] = tableDetail;
            }
            return tableDetail;
        }

        /// <summary>
        /// Applies changes to the client from the server.
        /// </summary>
        /// <param name="groupMetadata">Sync metadata.</param>
        /// <param name="dataSet">Current data set.</param>
        /// <param name="syncSession">Sync session metadata.</param>
        /// <returns>Returns a sync context.</returns>
        public override SyncContext ApplyChanges(SyncGroupMetadata groupMetadata, DataSet dataSet, SyncSession syncSession)
        {
            // Applies a server batch in one transaction: inbound deletes for all tables first,
            // then for each table the inserts followed by the updates, then the received anchors.
            // transactionComplete is set only after all of these finish, so an exception rolls the
            // whole batch back and leaves the received anchor where it was.
            var syncContext = new SyncContext {GroupProgress = new SyncGroupProgress(groupMetadata, dataSet)}; // this is the dataset containing our fetchd upserts or deletes
            var transactionComplete = false;
            try
            {
                BeginTransaction(syncSession);
                Log.InfoFormat("Client Applying Changes from Server for \"{0}\" -----", groupMetadata.GroupName);
                OnApplyingChanges(groupMetadata, dataSet, syncSession, syncContext); // this event could be used to modify the changes

                //
                // Apply Inbound Deletes
                //
                // Process the deletes in table order
                foreach (var tableMetadata in groupMetadata.TablesMetadata)
                {
                    // The Snapshot check runs in the delete pass, which covers every table before
                    // any upsert, so one Snapshot table aborts the batch and the rollback undoes
                    // deletes already applied to earlier tables.
                    if (tableMetadata.SyncDirection == SyncDirection.Snapshot)
                    {
                        throw new Im2SyncException("Direction = Snapshot Not supported: " + tableMetadata.TableName);
                    }
                    Log.DebugFormat("----- Applying Deletes for Table {0} -----", tableMetadata.TableName);
                    var tableDetail = GetTableDetail(tableMetadata.TableName);
                    var tableProgress = syncContext.GroupProgress.FindTableProgress(tableMetadata.TableName);
                    ApplyDeletes(tableMetadata, tableProgress, groupMetadata, tableDetail, dataSet, syncContext);
                    Log.DebugFormat("--- End Applying Deletes for Table {0} [{1}] -----", tableMetadata.TableName, GC.GetTotalMemory(false) / 1024);
                }

                //
                // Apply Upserts
                //

                // Process the upserts in table order.
                foreach (var tableMetadata in groupMetadata.TablesMetadata)
                {
                    var tableName = tableMetadata.TableName;
                    Log.DebugFormat("----- Applying Upserts for Table {0} -----", tableName);
                    var tableDetail = GetTableDetail(tableName);
                    // Tables that are absent from the incoming DataSet get neither inserts nor
                    // updates.
                    if (tableDetail != null && dataSet.Tables.Contains(tableName))
                    {
                        var dataTable = dataSet.Tables[tableName];
                        // The sent anchor is read once per table and shared by the insert pass and
                        // the update pass; it is 0 when the table has no sent anchor.
                        var lastSentAnchorValue = GetSentTableAnchor(tableName);
                        var tableProgress = syncContext.GroupProgress.FindTableProgress(tableName);
                        // first inserts...
                        Log.DebugFormat("----- Applying Inserts for Table {0} [{1}] -----", tableName, GC.GetTotalMemory(false) / 1024);
                        ApplyUpserts(tableMetadata, tableProgress, groupMetadata, dataTable, tableDetail, DataRowState.Added,
                                    lastSentAnchorValue, syncContext);
                        // then updates...
                        Log.DebugFormat("----- Applying Updates for Table {0} [{1}] -----", tableName, GC.GetTotalMemory(false) / 1024);
                        ApplyUpserts(tableMetadata, tableProgress, groupMetadata, dataTable, tableDetail, DataRowState.Modified,
                            lastSentAnchorValue, syncContext);
                    }
                    Log.DebugFormat("--- End Applying Upserts for Table {0} [{1}] ---", tableName, GC.GetTotalMemory(false) / 1024);
                }

                //
                // Finalize: Update local anchor value
                //
                // If everything is ok, update the client's received anchor. This ensures that:
                // 1) If there is an exception during the sync, the client will not know that a sync has occurred.
                //    Thus the next sync attempt should re-sync changes.
                // 2) The received anchor is updated only after all server changes have been applied. This means that each
                //    subsequent sync should be incremental. If there are only failures in uploading then the next 
                //    sync attempt will not re-transfer these changes, as long as the anchor is not moved beyond them.
                if (null != groupMetadata.NewAnchor)
                {
                    // Every table in the group gets the same NewAnchor as its received anchor;
                    // with a null NewAnchor no received anchor moves.
                    foreach (var tableMetadata in groupMetadata.TablesMetadata)
                    {
                        syncUtils.SetTableAnchor(tableMetadata.TableName, groupMetadata.NewAnchor, SyncAnchorType.Received);
                        TraceV1ReceivedAnchorOperation(tableMetadata.TableName, "Set", groupMetadata.NewAnchor);
                    }
                }
                OnChangesApplied(groupMetadata, syncSession, syncContext);


                // Set only after the anchors are written and the ChangesApplied handlers return;
                // EndTransaction takes it as the commit flag.
                transactionComplete = true;
            }
            finally
            {
                Log.DebugFormat("End Client Applying Changes from Server for \"{0}\" ---", groupMetadata.GroupName);
                EndTransaction(transactionComplete, syncSession);
            }

            return syncContext;
        }

        /// <summary>
        /// Turns the stored sent anchor into a number, using 0 for a missing or null anchor. The
        /// bytes are read as GetChanges wrote them: an anchor made from
        /// BitConverter.GetBytes(1234L) reads back as 1234.
        /// </summary>
        private ulong GetSentTableAnchor(string tableName)
        {
            ulong lastSentAnchorValue = 0;
            var lastSentAnchor = syncUtils.GetTableAnchor(tableName, SyncAnchorType.Sent);
            if (null != lastSentAnchor && !lastSentAnchor.IsNull())
            {
                lastSentAnchorValue = BitConverter.ToUInt64(lastSentAnchor.Anchor, 0);
            }
            return lastSentAnchorValue;
        }

        /// <summary>
        /// Apply Inbound Upserts for the Provided Table
        /// </summary>
        /// <param name="tableMetadata">Sync table metadata.</param>
        /// <param name="tableProgress">Sync table progress.</param>
        /// <param name="groupMetadata">Sync metadata.</param>
        /// <param name="dataTable">DataTable.</param>
        /// <param name="tableDetail">Table detail.</param>
        /// <param name="applicableState">Row state to apply.</param>
        /// <param name="lastSentAnchorValue">The known sent anchor.</param>
        /// <param name="syncContext">Sync context.</param>
        private void ApplyUpserts(SyncTableMetadata tableMetadata, SyncTableProgress tableProgress,
                    SyncGroupMetadata groupMetadata, DataTable dataTable, SyncTableDetail tableDetail, 
                    DataRowState applicableState, ulong lastSentAnchorValue, SyncContext syncContext
        )
        {
            // Inserts run inside the helper's system transaction and between PrepareForInserting
            // and DoneInserting. The finally block calls DoneInserting and LeaveSystemTransaction
            // even when a row throws, and updates skip this setup entirely.
            if (applicableState == DataRowState.Added)
            {
                syncUtils.EnterSystemTransaction(); 
                tableDetail.PrepareForInserting(); 
            }
            try
            {
                // Only rows whose RowState equals applicableState are handled. ApplyChanges passes
                // the same DataTable twice, once for Added rows and once for Modified rows, and
                // rows in any other state are skipped.
                bool success = true;
                int changesApplied = 0, changesFailed = 0;
                for (var i = 0; i < dataTable.Rows.Count; i++)
                {
                    var deltaRow = dataTable.Rows[i];
                    var rs = deltaRow.RowState;
                    if (applicableState == rs)
                    {
                        switch (rs)
                        {
                            case DataRowState.Added:
                                success = tableDetail.AddRecord(deltaRow);
                                break;
                            case DataRowState.Modified:
                                // Updates are checked against the last sent anchor, and
                                // download-only tables are flagged to UpdateRecord; a false result
                                // counts as a failed change rather than raising an exception.
                                success = tableDetail.UpdateRecord(deltaRow, lastSentAnchorValue, tableMetadata.SyncDirection == SyncDirection.DownloadOnly);
                                break;
                        }
                        // A failed row only raises the failure counters and the loop goes on, so
                        // failures show up in progress counts and the log instead of aborting the
                        // batch.
                        if (!success)
                        {
                            tableProgress.ChangesFailed++;
                            changesFailed++;
                        }
                        else
                        {
                            tableProgress.ChangesApplied++;
                            changesApplied++;
                        }

                        // Update progress tracker
                        if (null != SyncProgress)
                        {
                            // RowIndex and DataTable are set only for the handler and reset right
                            // after, so the progress object does not keep a reference to the batch
                            // between events.
                            tableProgress.RowIndex = i;
                            tableProgress.DataTable = deltaRow.Table;
                            var stage = DataRowState.Added == applicableState ? SyncStage.UploadingInserts : SyncStage.UploadingUpdates;
                            OnSyncProgress(tableMetadata, tableProgress, groupMetadata, stage, syncContext);
                            tableProgress.RowIndex = 0;
                            tableProgress.DataTable = null;
                        }
                    }
                }
                // The summary lines are logged only for non-zero counts; a pass with no matching
                // rows logs nothing.
                var operation = applicableState == DataRowState.Added ? "Inserts" : "Updates";
                if (changesApplied > 0)
                {
                    Log.InfoFormat("{0} Applied to {1}: {2}", operation, tableMetadata.TableName, changesApplied);
                }
                if (changesFailed > 0)
                {
                    Log.InfoFormat("{0}  Failed for {1}: {2}", operation, tableMetadata.TableName, changesFailed);
                }
            }
            finally
            {
                if (applicableState == DataRowState.Added)
                {
                    tableDetail.DoneInserting();
                    syncUtils.LeaveSystemTransaction();
                }
            }
        }

        /// <summary>
        /// Apply Inbound Deletes for the Provided Table
        /// </summary>
        /// <param name="tableMetadata">Sync table metadata.</param>
        /// <param name="tableProgress">Sync table progress.</param>
        /// <param name="groupMetadata">Sync metadata.</param>
        /// <param name="tableDetail">Table detail.</param>
        /// <param name="dataSet">Data set.</param>
        /// <param name="syncContext">Sync context.</param>
        private void ApplyDeletes(SyncTableMetadata tableMetadata, SyncTableProgress tableProgress, SyncGroupMetadata groupMetadata, SyncTableDetail tableDetail,
                                  DataSet dataSet, SyncContext syncContext)
        {
            // The sent anchor is fetched on the first deleted row and reused for the rest; if the
            // table has no sent anchor, the value passed to DeleteRecord stays 0.
            SyncAnchor lastSentAnchor = null;
            int changesApplied = 0, changesFailed = 0;
            ulong lastSentAnchorValue = 0;

            if (dataSet.Tables.Contains(tableMetadata.TableName))
            {
                var dataTable = dataSet.Tables[tableMetadata.TableName];

                for (var i = 0; i < dataTable.Rows.Count; i++)
                {
                    var deltaRow = dataTable.Rows[i];
                    if (DataRowState.Deleted == deltaRow.RowState)
                    {
                        if (null == lastSentAnchor)
                        {
                            lastSentAnchor = syncUtils.GetTableAnchor(tableMetadata.TableName, SyncAnchorType.Sent);
                        }
                        // if table does not synchronize incrementally, then ignore any LastSentAnchor value.
                        if (null != lastSentAnchor && !lastSentAnchor.IsNull())
                        {
                            // The conversion repeats for each deleted row, but lastSentAnchor is
                            // fetched only once, so the value is the same every time.
                            lastSentAnchorValue = BitConverter.ToUInt64(lastSentAnchor.Anchor, 0);
                        }

                        // if a record is not deleted because we can't verify it hasn't been changed, 
                        // delete it from our local store so the server won't send it back the next sync.
                        if (!tableDetail.DeleteRecord(deltaRow, lastSentAnchorValue))
                        {
                            // A row that DeleteRecord refuses counts as failed, yet it still goes
                            // through the progress event below.
                            tableProgress.ChangesFailed++;
                            changesFailed++;
                        }
                        else
                        {
                            tableProgress.ChangesApplied++;
                            changesApplied++;
                        }

                        // Update progress tracker
                        if (null != SyncProgress)
                        {
                            tableProgress.RowIndex = i;
                            tableProgress.DataTable = deltaRow.Table;
                            OnSyncProgress(tableMetadata, tableProgress, groupMetadata, SyncStage.UploadingDeletes, syncContext);
                            tableProgress.RowIndex = 0;
                            tableProgress.DataTable = null;
                        }
                        deltaRow.Delete();
                    }
                }
            }

            if (changesApplied > 0)
            {
                Log.InfoFormat("Deletes Applied to {0}: {1}", tableMetadata.TableName, changesApplied);
            }
            if (changesFailed > 0)
            {
                Log.InfoFormat("Deletes  Failed for {0}: {1}", tableMetadata.TableName, changesFailed);
            }
        }

        private void OnCreatingSchema(SyncTable syncTable, SyncSchema syncSchema)
        {
            if (CreatingSchema != null)
            {
                var creatingSchemaEventArgs = new CreatingSchemaEventArgs(syncTable, syncSchema, connection, syncUtils.SqlCeTransaction);
                CreatingSchema(this, creatingSchemaEventArgs);
            }
        }

        private void OnSchemaCreated(SyncTable syncTable, SyncSchema syncSchema)
        {
            if (SchemaCreated != null)
            {
                var schemaCreatedEventArgs = new SchemaCreatedEventArgs(syncTable, syncSchema, connection, syncUtils.SqlCeTransaction);
                SchemaCreated(this, schemaCreatedEventArgs);
            }
        }

        private void OnApplyingChanges(SyncGroupMetadata groupMetadata, DataSet dataSet, SyncSession syncSession, SyncContext syncContext)
        {
            if (ApplyingChanges != null)
            {
                // Raised after the batch transaction has begun and before any row is applied; SQL
                // a handler runs on the passed transaction is committed or rolled back with the
                // batch.
                var applyingChangesEventArgs = new ApplyingChangesEventArgs(groupMetadata, dataSet, syncSession, syncContext, connection, syncUtils.SqlCeTransaction);
                ApplyingChanges(this, applyingChangesEventArgs);
            }
        }

        private void OnChangesApplied(SyncGroupMetadata groupMetadata, SyncSession syncSession, SyncContext syncContext)
        {
            if (ChangesApplied != null)
            {
                var changesAppliedEventArgs = new ChangesAppliedEventArgs(groupMetadata, syncSession, syncContext, connection, syncUtils.SqlCeTransaction);
                ChangesApplied(this, changesAppliedEventArgs);
            }
        }

        private void OnSelectingChanges(SyncGroupMetadata groupMetadata, SyncSession syncSession, SyncContext syncContext)
        {
            if (SelectingChanges != null)
            {
                var selectingChangesEventArgs = new SelectingChangesEventArgs(groupMetadata, syncSession, syncContext, connection, syncUtils.SqlCeTransaction);
                SelectingChanges(this, selectingChangesEventArgs);
            }
        }

        private void OnChangesSelected(SyncGroupMetadata groupMetadata, SyncSession syncSession, SyncContext syncContext)
        {
            if (ChangesSelected != null)
            {
                var changesSelectedEventArgs = new ChangesSelectedEventArgs(groupMetadata, syncSession, syncContext, connection, syncUtils.SqlCeTransaction);
                ChangesSelected(this, changesSelectedEventArgs);
            }
        }

        private void OnSyncProgress(SyncTableMetadata tableMetadata, SyncTableProgress tableProgress, SyncGroupMetadata groupMetadata, SyncStage syncStage, SyncContext syncContext)
        {
            if (SyncProgress != null)
            {
                // Unlike the other events, progress arguments carry no connection or transaction,
                // only table and group progress and the current stage.
                var syncProgressEventArgs = new SyncProgressEventArgs(tableMetadata, tableProgress, groupMetadata, syncContext.GroupProgress, syncStage);
                SyncProgress(this, syncProgressEventArgs);
            }
        }

        /// <summary>
        /// Sealed, so subclasses extend cleanup through Dispose(bool); SuppressFinalize stops the
        /// finalizer from running later.
        /// </summary>
        public sealed override void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Only the explicit path releases anything: change tracking first, then the connection
            // is closed and disposed.
            if (disposing)
            {
                if (null != sqlCeChangeTracking)
                {
                    sqlCeChangeTracking.Dispose();
                    sqlCeChangeTracking = null;
                }
                connection.Close();
                connection.Dispose();
            }
        }

        #region Entity Spaces Change Tracking Provider
        internal void DisableOcsTracking(string tableName)
        {
            TrackingOptions trackingOptions;
            // Check for change-tracking first, because only then we need a transaction and locks
            if (!sqlCeChangeTracking.GetTrackingOptions(tableName, out trackingOptions)
                || trackingOptions == TrackingOptions.None)
            {
                return;
            }
            // GetTrackingOptions receives the name as passed, but DisableTracking receives the
            // unescaped form; article rows are cleared only when tracking was on with options
            // other than None.
            sqlCeChangeTracking.DisableTracking(syncUtils.UnescapeName(tableName));
            syncUtils.ClearSyncArticles(tableName);
        }

        internal void CreateOcsTable(string unescapedTableName, SyncSchema syncSchema, TrackingOptions trackingOptions)
        {
            syncUtils.CreateTable(unescapedTableName, syncSchema);
            // The table needs a primary key, since tracking is later enabled with
            // TrackingKeyType.PrimaryKey; without one this throws after the table has been
            // created, and the caller's transaction is left to roll it back.
            if (!GetTableDetail(unescapedTableName).HasPrimaryKey)
            {
                throw new Im2SyncException("Primary Key Not Found for {0}", unescapedTableName);
            }

            foreach (Constraint constraint in syncSchema.SchemaDataSet.Tables[unescapedTableName].Constraints)
            {
                // Only apply foreign key constraints to database.                
                if (constraint.GetType() == typeof(ForeignKeyConstraint))
                {
                    // The exact type test skips unique constraints and any type derived from
                    // ForeignKeyConstraint; foreign keys are applied before tracking is enabled.
                    syncUtils.ApplyForeignKey(unescapedTableName, (ForeignKeyConstraint)constraint);
                }
            }
            EnableOcsTracking(unescapedTableName, trackingOptions);
        }
        #endregion Entity Spaces Change Tracking Provider

        /// <summary>
        /// Creates the schema for a provided table and creates a selection adapter.
        /// </summary>
        /// <param name="syncTable">SyncTable.</param>
        /// <param name="syncSchema">SyncSchema.</param>
        public override void CreateSchema(SyncTable syncTable, SyncSchema syncSchema)
        {
            // Raises CreatingSchema before any check or transaction. With UseExistingTableOrFail
            // it returns as soon as the table exists, without enabling tracking or raising
            // SchemaCreated. Only CreateNewTableOrFail on an absent table reaches table creation.
            bool transactionComplete = false;
            //
            // 1. Apply the schema.
            //
            OnCreatingSchema(syncTable, syncSchema);
            if (syncTable.SyncDirection == SyncDirection.Snapshot)
            {
                throw new Im2SyncException("Attempt to create table schema using unsupported SyncDirection.Snapshot.");
            }

            Evvinia.Synchronization.Client.IM2SyncTable im2table;

            switch (syncTable.CreationOption)
            {
                case TableCreationOption.UseExistingTableOrFail:
                    if (syncUtils.TableExists(syncTable.TableName))
                    {
                        return;
                    }
                    throw new Im2SyncException("Table {0} doesn't exist but TableCreationOption = UseExistingTableOrFail", syncTable.TableName);
                case TableCreationOption.CreateNewTableOrFail:
                    if (syncUtils.TableExists(syncTable.TableName))
                    {
                        throw new Im2SyncException("Table {0} exists but TableCreationOption = CreateNewTableOrFail", syncTable.TableName);
                    }
                    break;
                default:
                    throw new Im2SyncException("Attempt to create table schema using unsupported CreationOption: " + syncTable.CreationOption);
            }

            // The null-schema check comes after the creation-option switch, so a call with
            // UseExistingTableOrFail and no schema, as GetChanges makes, returns or throws before
            // reaching it.
            if (null == syncSchema)
            {
                throw new ArgumentNullException("syncSchema", string.Format("Attempt to create table without schema {0}", syncTable.TableName));
            }

            try
            {
                BeginTransaction(null);

                // The framework must pass an IM2SyncTable, whose TrackingOptions decide whether
                // change tracking is switched on; a plain SyncTable fails here with
                // InvalidCastException, and the finally block then rolls back.
                im2table = (Evvinia.Synchronization.Client.IM2SyncTable)syncTable;
                CreateOcsTable(syncTable.TableName, syncSchema, im2table.TrackingOptions);
                Log.InfoFormat("Created {0}", syncTable.TableName);
                // Set before the SchemaCreated handlers run, so the finally block commits the new
                // table even if a handler throws; the exception still propagates.
                transactionComplete = true;

                OnSchemaCreated(syncTable, syncSchema);
            }
            finally
            {
                EndTransaction(transactionComplete, null);
            }
        }

        /// <summary>
        /// Begin a transaction.
        /// </summary>
        /// <param name="syncSession">Sync session metadata.</param>
        public override void BeginTransaction(SyncSession syncSession)
        {
            // Is another sync active?  It may be using the same connection object, so wait.
            if (!Monitor.TryEnter(syncLock))
            {
                // Monitor.TryEnter does not wait and is reentrant. Nested calls on the thread that
                // owns the outer transaction therefore succeed, while a call from another thread
                // fails at once.
                throw new Im2SyncException("Another sync is already in progress");
            }

            // Trace of one nested pair: the outer call takes the lock and keeps it with the count
            // at 1. An inner call takes it again (two entries), raises the count to 2 and releases
            // one entry below, so the thread holds exactly one entry for the whole outer
            // transaction.
            activeTransactionCount += 1;

            // we nest transactions so only construct one SqlCeTransaction
            if (1 != activeTransactionCount)
            {
                // Nested calls do nothing else, so there is one SqlCeTransaction and one
                // change-tracking object per outermost call.
                Monitor.Exit(syncLock);
                return;
            }
            // Change tracking is created on the transaction just begun, and EndTransaction
            // disposes it before ending that transaction.
            syncUtils.BeginTransaction();
            if (null == sqlCeChangeTracking)
            {
                sqlCeChangeTracking = new SqlCeChangeTracking(syncUtils.SqlCeTransaction);
            }
            Log.Debug("**** Client Provider Begin Transaction ****");
        }

        /// <summary>
        /// End a transaction.
        /// </summary>
        /// <param name="commit">true, if successful; false, otherwise.</param>
        /// <param name="syncSession">Sync session.</param>
        public override void EndTransaction(bool commit, SyncSession syncSession)
        {
            // From another thread while a transaction is held, TryEnter fails and the call returns
            // without effect; an EndTransaction with no open transaction (count 0) also returns.
            if (!Monitor.TryEnter(syncLock))
            {
                return;
            }
            if (0 == activeTransactionCount)
            {
                Monitor.Exit(syncLock);
                return;
            }
            // Releases only the entry taken just above; the entry from the outermost
            // BeginTransaction stays held until the finally block below.
            Monitor.Exit(syncLock);
            // Continuing the trace, the inner EndTransaction drops the count from 2 to 1 and
            // returns without using its commit flag. Only the outermost caller's commit value
            // decides whether the work commits or rolls back.
            activeTransactionCount -= 1;

            // we nest transactions so only commit or rollback when we've finished our final nested transaction
            if (activeTransactionCount > 0)
            {
                return;
            }

            try
            {
                // Tracking is disposed before the transaction ends and set to null, so use of it
                // outside a transaction fails.
                if (null != sqlCeChangeTracking)
                {
                    sqlCeChangeTracking.Dispose();
                    sqlCeChangeTracking = null;
                }


                syncUtils.EndTransaction(commit);
            }
            finally
            {
                // Releases the lock held since the outermost BeginTransaction and forces the count
                // back to 0 even if ending the transaction threw.
                Monitor.Exit(syncLock);
                activeTransactionCount = 0;
            }
        }

        /// <summary>
        /// Gets the sent table synchronization anchor from the __sysschema table.
        /// </summary>
        /// <param name="tableName">Table name.</param>
        /// <returns>Returns the sent table synchronization anchor.</returns>
        public override SyncAnchor GetTableSentAnchor(string tableName)
        {
            // Runs in its own transaction or nests inside the caller's; when nested, the
            // EndTransaction(true) in the finally block only lowers the count.
            try
            {
                BeginTransaction(null);
                var anchor = syncUtils.GetTableAnchor(tableName, SyncAnchorType.Sent);
                return anchor;
            }
            finally
            {
                EndTransaction(true, null);
            }
        }

        /// <summary>
        /// Gets the received table synchronization anchor from the __sysschema table.
        /// </summary>
        /// <param name="tableName">Table name.</param>
        /// <returns>Returns the received table synchronization anchor.</returns>
        public override SyncAnchor GetTableReceivedAnchor(string tableName)
        {
            try
            {
                BeginTransaction(null);
                var anchor = syncUtils.GetTableAnchor(tableName, SyncAnchorType.Received);
                return anchor;
            }
            finally
            {
                EndTransaction(true, null);
            }
        }

        /// <summary>
        /// Sets the sent table synchronization anchor to the __sysschema table.
        /// </summary>
        /// <param name="tableName">Table name.</param>
        /// <param name="anchor">SyncAnchor containing the most recent document sent.</param>
        public override void SetTableSentAnchor(string tableName, SyncAnchor anchor)
        {
            // Stores the sent anchor, then purges tracking data for it: tombstones for this table
            // up to the anchor's sequence number, then transaction sequence data up to the
            // smallest sent anchor of all articles. Any exception ends the transaction with commit
            // false and is rethrown.
            try
            {
                BeginTransaction(null);
                syncUtils.SetTableAnchor(tableName, anchor, SyncAnchorType.Sent);
                if (null != anchor && !anchor.IsNull())
                {
                    // delete row changes and tombstones with CSNs which are no longer needed - everyone has these
                    long anchorValue = BitConverter.ToInt64(anchor.Anchor, 0);
                    // The anchor bytes are read as a signed 64-bit value, the same eight bytes
                    // GetChanges wrote from a long; a null or null-valued anchor skips both
                    // purges.
                    sqlCeChangeTracking.PurgeTombstoneTableData(syncUtils.UnescapeName(tableName), PurgeType.CsnBased, anchorValue);
                    // Delete __sysSyncTxBsnTombstones older than sentAnchor from article whose sentAnchor (last sync) is min
                    // and not null (not synced yet)
                    var anchors = Evvinia.Synchronization.Client.SyncSchema.ExecuteSingleColumn("SELECT SentAnchor FROM __sysSyncArticles WHERE SentAnchor IS NOT NULL").ToList();
                    // Articles with a NULL SentAnchor are excluded by the query; if no article has
                    // one, transaction sequence data is not purged.
                    if (anchors.Count > 0)
                    {
                        // Example: articles with sent anchors 500 and 800 give 500, so purging
                        // stops at the lowest anchor among them. The cast requires each value to
                        // be a byte array.
                        long tombstoneAnchorValue = anchors.Min(a => BitConverter.ToInt64((byte[]) a, 0));
                        sqlCeChangeTracking.PurgeTransactionSequenceData(PurgeType.CsnBased, tombstoneAnchorValue);
                    }
                }
                EndTransaction(true, null);
            }
            catch
            {
                EndTransaction(false, null);
                throw;
            }
        }

        /// <summary>
        /// Sets the received table synchronization anchor to the __sysschema table.
        /// </summary>
        /// <param name="tableName">Table name.</param>
        /// <param name="anchor">SyncAnchor containing the most recent document received.</param>
        public override void SetTableReceivedAnchor(string tableName, SyncAnchor anchor)
        {
            // Same commit-or-rollback shape as SetTableSentAnchor, without any purging.
            try
            {
                BeginTransaction(null);
                syncUtils.SetTableAnchor(tableName, anchor, SyncAnchorType.Received);
                EndTransaction(true, null);
            }
            catch
            {
                EndTransaction(false, null);
                throw;
            }
        }

        /// <summary>
        /// Collects each row's upsert key once; the SortedList serves as a set, with key and value
        /// equal, so a row repeating another row's pair adds nothing.
        /// </summary>
        private static SortedList<string, string> GetUniqueKeys(DataTable table)
        {
            var sortedList = new SortedList<string, string>();
            for (var i = 0; i < table.Rows.Count; i++)
            {
                DataRow dataRow = table.Rows[i];
                var key = GetUpsertKey(dataRow);
                if (!sortedList.ContainsKey(key))
                {
                    sortedList.Add(key, key);
                }
            }
            return sortedList;
        }

        /// <summary>
        /// Joins the insert and change transaction values with two underscores, so 12 and 40 give
        /// "12__40", and a DBNull formats as empty, giving "12__". The row must still contain both
        /// system columns.
        /// </summary>
        private static string GetUpsertKey(DataRow dataRow)
        {
            // InsertTxBsn_ChangeTxBln is sufficient
            return string.Format("{0}__{1}", dataRow["__sysInsertTxBsn"], dataRow["__sysChangeTxBsn"]);
        }

        /// <summary>
        /// Orders rows by the same key text GetUpsertKey builds, using invariant culture string
        /// comparison, so numbers compare as text: "100__5" sorts before "20__5". Arguments that
        /// are not DataRows compare as equal instead of throwing.
        /// </summary>
        internal class DBRowComparer : IComparer
        {
            #region IComparer Members
            public int Compare(object o1, object o2)
            {
                try
                {
                    var row1 = (DataRow)o1;
                    var row2 = (DataRow)o2;
                    return String.Compare(String.Format("{0}__{1}", row1["__sysInsertTxBsn"], row1["__sysChangeTxBsn"]),
                        String.Format("{0}__{1}", row2["__sysInsertTxBsn"], row2["__sysChangeTxBsn"]), StringComparison.InvariantCulture);
                }
                catch (InvalidCastException)
                {
                    return 0;
                }
            }
            #endregion // IComparer Members
        } // class DBRowComparer

        /// <summary>
        /// For each table, reads local inserts up to nextAnchor, records their keys for the update
        /// pass, strips system columns and merges the rows into the context DataSet. The returned
        /// map gets one entry per table in the group, which EnumerateUpdatesToSend relies on when
        /// it indexes it.
        /// </summary>
        private Dictionary<string, SortedList<string, string>> 
            EnumerateInsertsToSend(SyncGroupMetadata groupMetadata, long nextAnchor, SyncContext syncContext)
        {
            var insertsByTableName = new Dictionary<string, SortedList<string, string>>();
            foreach (var tableMetadata in groupMetadata.TablesMetadata)
            {
                var tableDetail = GetTableDetail(tableMetadata.TableName);
                var tableProgress = syncContext.GroupProgress.FindTableProgress(tableMetadata.TableName);
                var dataTable = tableDetail.GetInsertsToSend(tableMetadata, nextAnchor);
                try
                {
                    // Keys are read from the full fetched table, before its system columns are
                    // removed for upload.
                    insertsByTableName[tableMetadata.TableName] = GetUniqueKeys(dataTable);
                    // do not send server anchor columns (tag) to the remote host
                    syncUtils.RemoveSystemColumns(dataTable);
                    // When the DataSet already has a table of this name, the rows are added one by
                    // one; otherwise the fetched table itself joins the DataSet.
                    if (syncContext.DataSet.Tables.Contains(tableMetadata.TableName))
                    {
                        var existingTable = syncContext.DataSet.Tables[tableMetadata.TableName];
                        for (var i = 0; i < dataTable.Rows.Count; i++)
                        {
                            var dataRow = dataTable.Rows[i];
                            existingTable.Rows.Add(dataRow);
                        }
                    }
                    else
                    {
                        syncContext.DataSet.Tables.Add(dataTable);
                    }
                    tableProgress.Inserts = dataTable.Rows.Count;
                    if (null != SyncProgress)
                    {
                        tableProgress.DataTable = dataTable;
                        OnSyncProgress(tableMetadata, tableProgress, groupMetadata, SyncStage.CreatingInserts, syncContext);
                        tableProgress.DataTable = null;
                    }
                }
                finally
                {
                    // The fetched table is disposed on both branches, including when it was added
                    // to the DataSet itself.
                    if (null != dataTable)
                    {
                        dataTable.Dispose();
                    }
                }
            }
            return insertsByTableName;
        }

        /// <summary>
        /// Moves update rows into the table being sent unless an insert with the same key is
        /// already there. Matched rows are dropped from updatesTable, so afterwards it holds only
        /// the rows imported. Example: insert keys {"12__40"} with updates "12__40" and "7__41"
        /// import only "7__41".
        /// </summary>
        private static void GetOnlyUpdates(SortedList<string, string> sortedList, DataTable updatesTable, DataTable originalTable)
        {
            if (0 == updatesTable.Rows.Count)
            {
                return;
            }

            for (int i = 0; i < updatesTable.Rows.Count; i++)
            {
                DataRow row = updatesTable.Rows[i];
                string key = GetUpsertKey(row);
                if (!sortedList.ContainsKey(key))
                {
                    originalTable.ImportRow(row);
                }
                else
                {
                    // Removing a row shifts later rows down one place, so i is stepped back to
                    // revisit the same index.
                    updatesTable.Rows.Remove(row);
                    i--;
                }
            }
        }

        /// <summary>
        /// Returns null when the table has no entry; the caller's Min treats null as no limit.
        /// </summary>
        private int? UploadPageSize(string tableName)
        {
            int pageSize;
            if ( UploadPagingSizeByTable.TryGetValue(tableName,out pageSize) )
                return pageSize;
            return null;
        }

        private void EnumerateUpdatesToSend(SyncGroupMetadata groupMetadata, 
            Dictionary<string, SortedList<string, string>> insertsByTableName, long nextAnchor, SyncContext syncContext)
        {
            // Snapshot/Updates
            foreach (var tableMetadata in groupMetadata.TablesMetadata)
            {
                // Only called when no page size applies. Tables in QueueTables are skipped; for
                // the rest, updates up to nextAnchor are filtered against the insert keys and
                // added to the DataSet.
                var tableDetail = GetTableDetail(tableMetadata.TableName);
                // Local only tables don't upload any changes
                if (!QueueTables.Contains(tableMetadata.TableName))
                {
                    var tableProgress = syncContext.GroupProgress.FindTableProgress(tableMetadata.TableName);
                    var dataTable = tableDetail.GetUpdatesToSend(tableMetadata, nextAnchor);
                    try
                    {
                        // The dictionary indexer throws KeyNotFoundException if
                        // EnumerateInsertsToSend produced no entry for this table; GetChanges runs
                        // that method first for the same group.
                        SortedList<string, string> sortedList = insertsByTableName[tableMetadata.TableName];
                        if (syncContext.DataSet.Tables.Contains(tableMetadata.TableName))
                        {
                            DataTable existingTable = syncContext.DataSet.Tables[tableMetadata.TableName];
                            GetOnlyUpdates(sortedList, dataTable, existingTable);
                        }
                        else
                        {
                            // Without an existing table of this name, the updates table is added
                            // whole, without the insert-key filter.
                            syncContext.DataSet.Tables.Add(dataTable);
                        }
                        // do not send server anchor columns (tag) to the remote host
                        syncUtils.RemoveSystemColumns(dataTable);
                        // After GetOnlyUpdates this counts only the rows that were not already
                        // sent as inserts.
                        tableProgress.Updates = dataTable.Rows.Count;
                        if (null != SyncProgress)
                        {
                            tableProgress.DataTable = dataTable;
                            OnSyncProgress(tableMetadata, tableProgress, groupMetadata, SyncStage.CreatingUpdates, syncContext);
                            tableProgress.DataTable = null;
                        }
                    }
                    finally
                    {
                        if (null != dataTable)
                        {
                            dataTable.Dispose();
                        }
                    }
                }
            }
        }

        public override SyncContext GetChanges(SyncGroupMetadata groupMetadata, SyncSession syncSession)
        {
            // Collects local changes in one transaction. The upper bound is the last committed
            // change sequence number, possibly lowered for paging, and the same bound is returned
            // as NewAnchor.
            var result = new DataSet { Locale = CultureInfo.InvariantCulture };
            var syncContext = new SyncContext { DataSet = result, GroupProgress = new SyncGroupProgress(groupMetadata, result) }; // the result dataset is where our changed rows will go!!
            bool transactionComplete = false;

            try
            {
                Log.InfoFormat("Client Enumerating Changes to send for \"{0}\" -----", groupMetadata.GroupName);
                // Min over nullable ints skips nulls and is null when no table has a size: sizes
                // 50, none and 20 give 20, and no sizes give null. This runs before the
                // transaction begins, so table details may be created outside it.
                int? pageSize = groupMetadata.TablesMetadata.Select(tmd => GetTableDetail(tmd.TableName)).Min(td => UploadPageSize(td.Name));
                if ( pageSize.HasValue ) Log.DebugFormat("---- Uploads will use page size {0}", pageSize);
                BeginTransaction(syncSession);
                // Read inside the transaction; it bounds both enumerations and, turned into bytes
                // with BitConverter.GetBytes, becomes the NewAnchor in the context.
                long nextAnchor = sqlCeChangeTracking.GetLastCommittedCsn();
                if (pageSize.HasValue)
                {
                    nextAnchor = GetPageLimitedNextAnchor(groupMetadata, nextAnchor, pageSize.Value );
                }
                OnSelectingChanges(groupMetadata, syncSession, syncContext);
                //  first upload the full inserts
                Dictionary<string, SortedList<string, string>> insertsByTableName = EnumerateInsertsToSend(groupMetadata, nextAnchor, syncContext);

                //  second upload the full updates after making sure there are no redundant updates
                if (!pageSize.HasValue)
                {
                    // With paging, updates are not enumerated in this call and only inserts go
                    // into the DataSet.
                    EnumerateUpdatesToSend(groupMetadata, insertsByTableName, nextAnchor, syncContext);
                }
                // do not send local system tables to the remote host
                syncUtils.RemoveSystemTables(syncContext.DataSet);

                // Update tracker with new sent anchor and required batches
                syncContext.NewAnchor = new SyncAnchor(BitConverter.GetBytes(nextAnchor));
                OnChangesSelected(groupMetadata, syncSession, syncContext);
                // Set only after the ChangesSelected handlers return, so a throwing handler makes
                // EndTransaction roll back.
                transactionComplete = true;
            }
            finally
            {
                EndTransaction(transactionComplete, syncSession);
                Log.DebugFormat("End Client Enumerating Changes to send for \"{0}\" ---", groupMetadata.GroupName);
            }
            return syncContext;
        }

        /// <summary>
        /// Wraps the single name in an array for the multi-table overload.
        /// </summary>
        public SyncContext GetChanges(string tableName)
        {
            return GetChanges(new[] {tableName});
        }

        /// <summary>
        /// Builds group metadata for the named tables inside an outer transaction. Each
        /// GetTableSentAnchor, CreateSchema and group GetChanges call nests in it, so only the
        /// EndTransaction here commits or rolls back.
        /// </summary>
        public SyncContext GetChanges(IEnumerable<string> tableNames)
        {
            SyncContext result;
            var commitTransaction = false;
            var syncSession = new SyncSession();
            try
            {
                BeginTransaction(syncSession);

                var groupMetadata = new SyncGroupMetadata();
                foreach (var tableName in tableNames)
                {
                    var tableMetadata = new SyncTableMetadata(tableName) { LastSentAnchor = GetTableSentAnchor(tableName) };

                    // A table with no sent anchor goes through CreateSchema with
                    // UseExistingTableOrFail and no schema; that returns when the table exists and
                    // throws Im2SyncException otherwise, without creating the table or enabling
                    // tracking.
                    if (null == tableMetadata.LastSentAnchor)
                    {
                        var syncTable = new SyncTable(tableName) { CreationOption = TableCreationOption.UseExistingTableOrFail, SyncDirection = SyncDirection.Bidirectional };
                        // If LastSentAnchor is null then this is the first sync for this table, create the schema
                        CreateSchema(syncTable, null);
                    }
                    groupMetadata.TablesMetadata.Add(tableMetadata);
                }

                result = GetChanges(groupMetadata, syncSession);

                commitTransaction = true;
            }
            finally
            {
                // commitTransaction is true only when every table was checked and the enumeration
                // returned.
                EndTransaction(commitTransaction, syncSession);
            }
            return result;
        }

        /// <summary>
        /// Delete all rows from an EntitySpaces change-track table that have client id = our local client id,
        /// but only if they have a sent anchor value, meaning they were synced at some point in the past
        /// </summary>
        public void PurgeSentRows(IEnumerable<string> tableNames)
        {
            // BeginTransaction sits outside the try block, so a failure to start does not reach
            // EndTransaction. Each table's sent anchor is read in a nested transaction and handed
            // to its table detail, which does the deleting.
            BeginTransaction(null);            
            try
            {                
                foreach (var tableName in tableNames)
                {                    
                    var tableMetadata = new SyncTableMetadata(tableName) { LastSentAnchor = GetTableSentAnchor(tableName) };
                    var tableDetail = GetTableDetail(tableMetadata.TableName);                    
                    tableDetail.PurgeSentRows(tableMetadata);
                }
            }
            finally
            {
                EndTransaction(true, null);
            }
        }

        internal void TraceV1ReceivedAnchorOperation(string table, string operation, SyncAnchor anchorValue)
        {
            // Does nothing unless debug logging is on; otherwise it writes the anchor as
            // hyphenated hex bytes, so {0x01, 0xA0} gives "01-A0", or NULL when the anchor or its
            // bytes are null.
            if (!Log.IsDebugEnabled)
                return;
            var actualAnchorValue = "NULL";
            if (null != anchorValue && null != anchorValue.Anchor)
            {
                var anchor = anchorValue.Anchor;
                actualAnchorValue = BitConverter.ToString(anchor);
            }
            Log.DebugFormat("{0}: {1} ReceivedAnchor value: {2}", table, operation, actualAnchorValue);
        }

        private long GetPageLimitedNextAnchor(SyncGroupMetadata groupMetadata, long maxNextAnchor, int pageSize)
        {
            // Distinct keeps a sequence number shared by several tables from counting twice toward
            // the page.
            var pageableAnchorValues =
                groupMetadata.TablesMetadata.SelectMany(tmd =>
                                                            {
                                                                var tableDetail = GetTableDetail(tmd.TableName);
                                                                return tableDetail.GetPagableAnchors(tmd, maxNextAnchor);
                                                            }).Distinct();

            // Takes the pageSize-th smallest distinct value: {5, 9, 12, 20} with page size 3 skips
            // 5 and 9 and gives 12. With fewer distinct values than pageSize, DefaultIfEmpty
            // supplies maxNextAnchor. A size of 1 yields the smallest value, and a size of 0 gives
            // Skip(-1), which skips nothing.
            var pagedAnchor =
                    pageableAnchorValues.OrderBy(bsn => bsn).Skip(pageSize - 1).DefaultIfEmpty(maxNextAnchor).First();
            return pagedAnchor;
        }

        public void MigrateDatabaseToLatestVersion()
        {
            // Hands the schema migration to SyncUtils without opening a transaction here.
            syncUtils.MigrateDatabaseToLatestVersion();
        }

        /// <summary>
        /// One logger for the class, shared by all instances and by the static methods.
        /// </summary>
        private static readonly ILog Log = LogManager.GetLogger(typeof(IM2SyncProvider));
    }
}
