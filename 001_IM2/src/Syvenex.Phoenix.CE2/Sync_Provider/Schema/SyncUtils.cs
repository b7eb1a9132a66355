/*
 * Wraps one SQL Server Compact connection for the sync provider. It checks whether tables exist,
 * reads column metadata, creates the __sys bookkeeping tables, reads and writes per-table sync
 * anchors, builds foreign-key DDL, and upgrades older databases. BeginTransaction must run first:
 * it creates both the SqlCeTransaction and the SystemTransaction, and every command and every
 * AsSystem call needs them. Most queries go through AsNonSystem, which prepares one command per
 * method-name key, caches it, and attaches it to the open transaction only while the callback
 * runs. AsSystem wraps the same path in Enter/Leave on the SystemTransaction. EndTransaction
 * commits or rolls back and clears both transaction fields, so a new session can begin.
 */
namespace Evvinia.CEApp.Synchronisation.CeSyncProvider
{
    #region

    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlServerCe;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using log4net;
    using Evvinia.Utils;

    using Microsoft.Synchronization.Data;

    #endregion

    public class SyncUtils
    {
        /// <summary>
        /// Column names of the two anchor columns in __sysSyncArticles. AnchorName picks one of
        /// them, and MigrateOldSyncAnchors also uses SentAnchorName as a reader column key.
        /// </summary>
        private const string SentAnchorName = "SentAnchor";
        private const string ReceivedAnchorName = "ReceivedAnchor";

        /// <summary>
        /// MigrateDatabaseToLatestVersion compares this against the value stored in
        /// __sysSyncVersion. A database without that table counts as version 0, so it gets
        /// migrated.
        /// </summary>
        private const int LatestSyncCompatibleVersion = 1;

        /// <summary>
        /// The system anchor parameter.
        /// </summary>
        public const string ParamSysAnchor = "@P__sysAnchor";

        private static readonly ILog Log = LogManager.GetLogger(typeof(SyncUtils));

        /// <summary>
        /// Holds unescaped, lower-cased names of tables already found to exist. TableExists caches
        /// only positive results, so a table created later is still found by a new query.
        /// </summary>
        private readonly Set<string> tablesKnownToExist = new Set<string>();

        /// <summary>
        /// Every command in this class runs on this connection. The class neither opens nor
        /// disposes it.
        /// </summary>
        private readonly SqlCeConnection connection;
        /// <summary>
        /// Prepared commands keyed by the methodName given to AsNonSystem. Only the first call for
        /// a key sets the command text and parameters, so callers whose SQL varies must vary the
        /// key as well.
        /// </summary>
        private readonly IDictionary<string, SqlCeCommand> commandCache;

        /// <summary>
        /// The SqlCeTransaction for the current sync session
        /// </summary>
        public SqlCeTransaction SqlCeTransaction { get; private set; }

        /// <summary>
        /// Created together with SqlCeTransaction in BeginTransaction and set to null in
        /// EndTransaction. The AsSystem overloads, Enter/LeaveSystemTransaction and the
        /// table-creation methods all dereference it, so they need an open transaction.
        /// </summary>
        private SystemTransaction systemTransaction;

        /// <summary>
        /// Runs no queries. The caller must call BeginTransaction before any method that goes
        /// through AsNonSystem or AsSystem.
        /// </summary>
        public SyncUtils(SqlCeConnection connection)
        {
            this.connection = connection;
            this.commandCache = new Dictionary<string, SqlCeCommand>();
        }

        /// <summary>
        /// Uses the cached answer when there is one.
        /// </summary>
        public bool TableExists(string tableName)
        {
            return this.TableExists(tableName, false);
        }

        /// <summary>
        /// Returns true if the given table exists (case-insensitive).  This functions
        /// caches tables found to exist.  If a more current result is required
        /// pass refresh as true to flush the cached entry and re-evaluate the
        /// statement
        /// </summary>
        public bool TableExists(string tableName, bool refresh)
        {
            // Normalises the cache key, so "[Orders]", "\"Orders\"" and "orders" all map to
            // "orders".
            tableName = this.UnescapeName(tableName).ToLower();

            if (this.tablesKnownToExist.Contains(tableName))
            {
                // With refresh, the entry is dropped and the query runs again. If the table is
                // gone by then, it stays out of the cache and false is returned.
                if (refresh)
                {
                    this.tablesKnownToExist.Remove(tableName);
                }
                else
                {
                    return true;
                }
            }

            // Runs through the prepared command cached under "TableExists", so this needs an open
            // transaction even though it only reads.
            bool hasTable =
                this.AsNonSystem(
                    "TableExists",
                    "SELECT count(*) FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = @tableName",
                    new[] { "tableName" },
                    delegate(SqlCeCommand command)
                        {
                            command.Parameters["tableName"].Value = this.UnescapeName(tableName);
                            // count(*) is read back as an int, and any count above zero means the
                            // table is present.
                            return (int)command.ExecuteScalar() > 0;
                        });

            // Only a found table is cached, so a miss is re-queried every time.
            if (hasTable)
            {
                this.tablesKnownToExist.Add(tableName);
            }

            return hasTable;
        }

        /// <summary>
        /// Retrieves a list of columns from the given table
        /// </summary>
        [SuppressMessage(
             "Microsoft.Security", "CA2100:Review SQL queries for security vulnerabilities", Justification = "Reviewed - safe")
        ]
        public List<SyncColumn> GetTableColumns(string tableName)
        {
            // A fresh command is built on each call rather than cached, and it is disposed at the
            // end of the using block.
            using (SqlCeCommand cmd = this.connection.CreateCommand())
            {
                // Select the column information for this table                   
                cmd.CommandText =
                    "SELECT col.COLUMN_NAME, col.DATA_TYPE, col.CHARACTER_MAXIMUM_LENGTH,"
                    + "    col.COLUMN_DEFAULT, col.NUMERIC_PRECISION, col.NUMERIC_SCALE,"
                    + "    col.ORDINAL_POSITION, col.AUTOINC_SEED, col.COLUMN_FLAGS,"
                    + "    cons.Constraint_Name"
                    + " FROM INFORMATION_SCHEMA.COLUMNS "
                    + " col "
                    + " LEFT JOIN "
                    + " (SELECT coluse.COLUMN_NAME, coluse.TABLE_NAME, coluse.CONSTRAINT_NAME"
                    + " FROM INFORMATION_SCHEMA.KEY_COLUMN_USAGE coluse"
                    + " INNER JOIN INFORMATION_SCHEMA.TABLE_CONSTRAINTS tc"
                    + " ON tc.CONSTRAINT_NAME = coluse.CONSTRAINT_NAME"
                    + " WHERE tc.CONSTRAINT_TYPE = 'PRIMARY KEY') cons"
                    + " ON cons.COLUMN_NAME = col.COLUMN_NAME"
                    + " and cons.TABLE_NAME = col.TABLE_NAME"
                    + " WHERE col.COLUMN_NAME NOT LIKE '__sys%' AND col.TABLE_NAME = @tableName"
                    + " ORDER BY col.ORDINAL_POSITION ASC";

                // Runs inside the current transaction, so tables created earlier in the same
                // uncommitted transaction can be read.
                cmd.Transaction = this.SqlCeTransaction;
                // The name is unescaped so that "[Orders]" matches the bare TABLE_NAME stored in
                // INFORMATION_SCHEMA.
                cmd.Parameters.Add("tableName", this.UnescapeName(tableName));

                var columns = new List<SyncColumn>();

                // Loop through each column in our table
                using (SqlCeDataReader reader = cmd.ExecuteReader())
                {
                    // One buffer is reused for every row. Its indexes 0 to 9 follow the column
                    // order of the SELECT above.
                    var values = new object[reader.FieldCount];

                    while (reader.Read())
                    {
                        // GetValues returns how many fields it copied, so a row only becomes a
                        // SyncColumn when at least one value was read.
                        if (reader.GetValues(values) > 0)
                        {
                            var column = new SyncColumn
                                {
                                    Name = (string)values[0],
                                    SqlType =
                                        SqlType.For((string)values[1]),
                                };

                            // CHARACTER_MAXIMUM_LENGTH is NULL for non-character types, and
                            // MaxLength is then left at its default.
                            if (this.IsNotNull(values[2]))
                            {
                                column.MaxLength = (int)values[2];
                            }

                            column.DefaultValue = values[3];

                            if (this.IsNotNull(values[4]))
                            {
                                // Convert.ToByte accepts whatever numeric type the provider
                                // returns for precision and scale. A value above 255 would throw
                                // an OverflowException.
                                column.Precision =
                                    Convert.ToByte(values[4], CultureInfo.InvariantCulture);
                            }

                            if (this.IsNotNull(values[5]))
                            {
                                column.Scale =
                                    Convert.ToByte(values[5], CultureInfo.InvariantCulture);
                            }

                            if (this.IsNotNull(values[6]))
                            {
                                column.Ordinal =
                                    (int)values[6];
                            }

                            // Any non-NULL AUTOINC_SEED marks the column as an identity column.
                            column.IsAutoId = this.IsNotNull(values[7]);
                            // IsRowGuid is taken from bit 0x100 of COLUMN_FLAGS. The direct int
                            // cast expects COLUMN_FLAGS to be non-NULL.
                            column.IsRowGuid = (((int)values[8] & 0x100) != 0);
                            // The joined constraint name is non-NULL only for primary-key columns.
                            column.IsPrimaryKey = this.IsNotNull(values[9]);

                            // The DataColumn is built last, after SqlType and the other properties
                            // have been set on the column.
                            column.DataColumn = new DataColumn(column.Name, column.ClrType);

                            columns.Add(column);
                        }
                    }
                }

                return columns;
            }
        }

        /// <summary>
        /// Returns true if the given object has a value, rather than being NULL.
        /// </summary>
        private bool IsNotNull(object value)
        {
            // Treats both a null reference and DBNull.Value as "no value", because reader buffers
            // use DBNull for SQL NULL.
            return value != null && value != DBNull.Value;
        }

        /// <summary>
        /// Returns true if the given name is already escaped with double quotes or
        /// square brackets.
        /// </summary>
        private bool IsNameEscaped(string name)
        {
            // Reads the first and last characters, so the name must be non-empty. An empty string
            // throws IndexOutOfRangeException here.
            char first = name[0];
            char last = name[name.Length - 1];

            // Both ends must belong to the same pair, so "[x\"" counts as not escaped.
            return (first == '[' && last == ']') || (first == '"' && last == '"');
        }

        /// <summary>
        /// If a name is contained within quotes or square brackets, remove them
        /// </summary>
        public string UnescapeName(string name)
        {
            // Only the outermost pair is removed. For example, "[Order Details]" becomes "Order
            // Details", while "Orders" comes back unchanged.
            if (!this.IsNameEscaped(name))
            {
                return name;
            }

            // strip off the surrounding [] or ""
            return name.Substring(1, name.Length - 2);
        }

        /// <summary>
        /// Prevent problems with names that contain special characters by
        /// making sure that the name is enclosed in [].
        /// </summary>
        public string EscapeName(string name)
        {
            // "Orders" becomes "[Orders]". Names already in [] or "" are returned as they are, so
            // a name is never wrapped twice.
            return !this.IsNameEscaped(name) ? string.Format("[{0}]", name) : name;
        }

        /// <summary>
        /// Create the sync articles table to keep track of anchor values.
        /// </summary>
        public void CreateSyncArticlesTable()
        {
            // Runs in system mode under the cache key "CreateSyncArticlesTable". The foreign key
            // references __sysSyncSubscriptions, so that table must be created first; deleting or
            // re-keying a subscription then cascades to its article rows.
            this.AsSystem(
                "CreateSyncArticlesTable",
                "CREATE TABLE __sysSyncArticles (    TableName        nvarchar(128)     NOT NULL,     SentAnchor       image    NULL DEFAULT NULL,     ReceivedAnchor   image    NULL DEFAULT NULL,     ClientId         uniqueidentifier  NOT NULL,     CONSTRAINT __sysSyncArticles_PK PRIMARY KEY (TableName),     CONSTRAINT __sysSyncArticles_FK FOREIGN KEY (ClientId)      REFERENCES __sysSyncSubscriptions(ClientId)       ON DELETE CASCADE ON UPDATE CASCADE );",
                null,
                delegate(SqlCeCommand command)
                    {
                        // CREATE TABLE reports -1 from ExecuteNonQuery, so any other count is
                        // treated as a failure.
                        if (command.ExecuteNonQuery() != -1)
                            throw new Im2SyncException("Failed to create __sysSyncArticles");
                        // Registers the new table with the current SystemTransaction, which exists
                        // only while a transaction is open.
                        this.systemTransaction.SetTableInfoAsSystem("__sysSyncArticles");
                    });
        }

        /// <summary>
        /// Adds table to list of tables in __sysSyncArticles.
        /// </summary>
        public void AddSyncArticle(string tableName, Guid clientId)
        {
            // Only TableName and ClientId are set, so both anchors start as NULL until
            // SetTableAnchor writes them. Adding the same table name twice breaks the primary key,
            // and that SqlCeException is not caught here.
            this.AsSystem(
                "AddSyncArticle",
                "INSERT INTO __sysSyncArticles(TableName, ClientId) VALUES (@tableName, @clientId)",
                new[] { "tableName", "clientId" },
                delegate(SqlCeCommand command)
                    {
                        command.Parameters["tableName"].Value = this.UnescapeName(tableName);
                        command.Parameters["clientId"].Value = clientId;
                        command.ExecuteNonQuery();
                    });
        }

        /// <summary>
        /// Finds the clientId and machineId for the local machine associated with the given
        /// server.  Returns false, with empty ids, if none exists yet.
        /// </summary>
        public bool GetClientAndMachineId(Guid serverId, out Guid clientId, out Guid machineId)
        {
            // Local copies are needed because an anonymous method cannot capture out parameters.
            // They are copied to clientId and machineId after the query.
            Guid localClientId = Guid.Empty;
            Guid localMachineId = Guid.Empty;

            var found =
                this.AsNonSystem(
                    "GetClientAndMachineId",
                    " SELECT ClientId, MachineId FROM __sysSyncSubscriptions WHERE ServerId = @serverId",
                    new[] { "serverId" },
                    delegate(SqlCeCommand command)
                        {
                            command.Parameters["serverId"].Value = serverId;

                            using (SqlCeDataReader reader = command.ExecuteReader())
                            {
                                // Only the first row is read. ServerId is not a key of
                                // __sysSyncSubscriptions, so if several rows share it, the first
                                // one returned wins.
                                if (reader.Read())
                                {
                                    localClientId = reader.GetGuid(0);
                                    localMachineId = reader.GetGuid(1);
                                    return true;
                                }
                            }

                            localClientId = localMachineId = Guid.Empty;
                            return false;
                        });

            clientId = localClientId;
            machineId = localMachineId;
            return found;
        }

        /// <summary>
        /// Creates the sync subscriptions table
        /// </summary>
        public void CreateSyncSubscriptionsTable()
        {
            // ClientId is the only key. ServerId and MachineId may repeat, which is why lookups by
            // ServerId only read the first row.
            this.AsSystem(
                "CreateSyncSubscriptionsTable",
                "CREATE TABLE __sysSyncSubscriptions (ClientId uniqueidentifier NOT NULL, ServerId uniqueidentifier NOT NULL, MachineId uniqueidentifier NOT NULL, CONSTRAINT __sysSyncSubscriptions_PK PRIMARY KEY(ClientId));",
                null,
                delegate(SqlCeCommand command)
                    {
                        if (command.ExecuteNonQuery() != -1)
                            throw new Im2SyncException("Failed to create __sysSyncSubscriptions");

                        this.systemTransaction.SetTableInfoAsSystem("__sysSyncSubscriptions");
                    });
        }

        /// <summary>
        /// Update the specifed subscription
        /// </summary>
        public void UpdateSyncSubscription(Guid clientId, Guid machineId, Guid serverId)
        {
            // Matches rows by ServerId and also rewrites ClientId. Through ON UPDATE CASCADE,
            // __sysSyncArticles rows follow the new ClientId. If no row matches, nothing changes
            // and no error is raised.
            this.AsSystem(
                "UpdateSyncSubscription",
                "UPDATE __sysSyncSubscriptions SET MachineId = @machineId, ClientId = @clientId  WHERE ServerId = @serverId",
                new[] { "machineId", "clientId", "serverId" },
                delegate(SqlCeCommand command)
                    {
                        command.Parameters["machineId"].Value = machineId;
                        command.Parameters["clientId"].Value = clientId;
                        command.Parameters["serverId"].Value = serverId;
                        command.ExecuteNonQuery();
                    });
        }

        /// <summary>
        /// Create a new subscription
        /// </summary>
        public void InsertSyncSubscription(Guid clientId, Guid machineId, Guid serverId)
        {
            // Parameters are bound by name, so their order in the list does not have to match the
            // VALUES clause. A ClientId that already exists breaks the primary key.
            this.AsSystem(
                "InsertSyncSubscription",
                "INSERT INTO __sysSyncSubscriptions (ClientId, ServerId, MachineId) VALUES (@clientId, @serverId, @machineId);",
                new[] { "machineId", "clientId", "serverId" },
                delegate(SqlCeCommand command)
                    {
                        command.Parameters["machineId"].Value = machineId;
                        command.Parameters["clientId"].Value = clientId;
                        command.Parameters["serverId"].Value = serverId;
                        command.ExecuteNonQuery();
                    });
        }

        /// <summary>
        /// Clear any rows from __sysSyncArticles for this table.
        /// </summary>
        public void ClearSyncArticles(string tableName)
        {
            // Deleting zero rows is not an error. A SqlCeException, such as a failure on a missing
            // table, is only logged as a warning and not rethrown.
            this.AsSystem(
                "ClearSyncArticles",
                "DELETE FROM __sysSyncArticles WHERE TableName = @tableName",
                new[] { "tableName" },
                delegate(SqlCeCommand command)
                    {
                        command.Parameters["tableName"].Value = this.UnescapeName(tableName);
                        try
                        {
                            command.ExecuteNonQuery();
                        }
                        catch (SqlCeException e)
                        {
                            Log.WarnFormat("Error while clearing sync articles in {0} : {1}", tableName, e.Message);
                        }
                    });
        }

        /// <summary>
        /// Removes all system non-standard system columns from DataTable.
        /// </summary>
        public void RemoveSystemColumns(DataTable dataTable)
        {
            // RemoveAt shifts later columns down, and i-- re-checks the same index. For [Id,
            // __sysA, __sysB, Name], i=1 removes __sysA, then i=1 again removes __sysB, and Name
            // is kept.
            for (int i = 0; i < dataTable.Columns.Count; i++)
            {
                if (dataTable.Columns[i].ColumnName.StartsWith("__sys", StringComparison.OrdinalIgnoreCase))
                {
                    dataTable.Columns.RemoveAt(i);
                    i--;
                }
            }
        }

        /// <summary>
        /// Removes all system tables and columns from the given DataSet.
        /// </summary>
        public void RemoveSystemTables(DataSet dataSet)
        {
            // Uses the same remove-and-step-back loop for tables. Tables that are kept have their
            // __sys columns stripped instead.
            for (int i = 0; i < dataSet.Tables.Count; i++)
            {
                DataTable dataTable = dataSet.Tables[i];
                if (dataTable.TableName.StartsWith("__sys", StringComparison.OrdinalIgnoreCase))
                {
                    dataSet.Tables.RemoveAt(i);
                    i--;
                }
                else
                {
                    this.RemoveSystemColumns(dataTable);
                }
            }
        }

        /// <summary>
        /// Create the given table in the local database
        /// </summary>
        public void CreateTable(string tableName, SyncSchema syncSchema)
        {
            try
            {
                // Create the command text
                var createTableStatementBuilder = new CreateTableStatementBuilder(this);
                // The builder is given this instance, and it produces the full statement from the
                // SyncSchema for tableName.
                string cmdText = createTableStatementBuilder.BuildCreateCommand(syncSchema, tableName);

                // Not cached or prepared, because the statement differs for every table. It still
                // runs in the current transaction.
                using (SqlCeCommand cmd = this.connection.CreateCommand())
                {
                    cmd.CommandText = cmdText;
                    cmd.Transaction = this.SqlCeTransaction;
                    int result = cmd.ExecuteNonQuery();
                    
                    Log.InfoFormat("Creating table {0} with command: {1}, returned {2}", tableName, cmd.CommandText, result);
                    // A successful CREATE TABLE reports -1. Any other result throws with the table
                    // name and the statement text.
                    if (result != -1)
                    {
                        throw new Im2SyncException(
                            tableName,
                            cmdText,
                            "Microsoft SQL Server Compact",
                            "http://www.microsoft.com/sql/editions/compact/default.mspx");
                    }
                }
            }
            catch (SqlCeException e)
            {
                // Engine errors are wrapped so that callers see the table name in the message.
                throw new Im2SyncException(string.Format("Error creating table: {0}", tableName), e);
            }
        }

        /// <summary>
        /// Apply a foreign key constraint to the given table
        /// </summary>
        public void ApplyForeignKey(string tableName, ForeignKeyConstraint foreignKey)
        {
            // Returns silently when either table is missing. For a key from Orders to Customers, a
            // call while Customers is absent does nothing, and a later call made for Customers,
            // once both tables exist, applies it.
            if (!TableExists(foreignKey.Table.TableName) || !TableExists(foreignKey.RelatedTable.TableName))
                return;

            // Only applies the constraint when tableName is one of the two tables it links, with
            // case ignored.
            if (tableName.Equals(foreignKey.Table.TableName, StringComparison.OrdinalIgnoreCase)
                || tableName.Equals(foreignKey.RelatedTable.TableName, StringComparison.OrdinalIgnoreCase))
            {
                using (SqlCeCommand cmd = this.connection.CreateCommand())
                {
                    try
                    {
                        // The command text is built inside the try, so errors from building it
                        // reach the caller unwrapped unless they are a SqlCeException.
                        cmd.CommandText = this.BuildForeignKeyConstraint(foreignKey);
                        cmd.Transaction = this.SqlCeTransaction;
                        Log.DebugFormat("Applying foreign key to {0} with command: {1}", tableName, cmd.CommandText);
                        cmd.ExecuteNonQuery();
                    }
                    catch (SqlCeException e)
                    {
                        throw new Im2SyncException(
                            string.Format("Problem creating foreign key {0}", foreignKey.ConstraintName), e);
                    }
                }
            }
        }

        /// <summary>
        /// Returns a string that represents an alter table statement that can be used
        /// to add the given foreign key constraint to a table.
        /// </summary>
        private string BuildForeignKeyConstraint(ForeignKeyConstraint fk)
        {
            // Both column lists must be non-empty. The columns are paired by position in the
            // generated statement.
            if (fk.Columns.Length <= 0 || fk.RelatedColumns.Length <= 0)
            {
                throw new Im2SyncException("Empty foreign key");
            }

            var sb = new System.Text.StringBuilder();

            // With no name given, the name becomes FK_<table>_<related>, for example
            // FK_Orders_Customers, cut to at most 128 characters. It is written back onto the
            // caller's constraint, so later calls reuse it.
            if (string.IsNullOrEmpty(fk.ConstraintName))
            {
                var name = new System.Text.StringBuilder();
                name.Append("FK_").Append(this.UnescapeName(fk.Table.TableName)).Append("_").Append(this.UnescapeName(fk.RelatedTable.TableName));

                if (name.Length > 128)
                {
                    name.Remove(128, name.Length - 128);
                }

                fk.ConstraintName = name.ToString();
            }

            // Builds, for example: ALTER TABLE [Orders] ADD CONSTRAINT [FK_Orders_Customers]
            // FOREIGN KEY ( [CustomerId] ) REFERENCES [Customers] ( [Id] ) ON DELETE CASCADE ON
            // UPDATE NO ACTION, with extra spaces around each part.
            sb.Append("ALTER TABLE ").Append(this.EscapeName(fk.Table.TableName)).Append(" ADD CONSTRAINT ")
                .Append(
                    this.EscapeName(fk.ConstraintName)).Append(" FOREIGN KEY ( ");

            bool first = true;
            foreach (DataColumn dc in fk.Columns)
            {
                if (!first)
                {
                    sb.Append(", ");
                }

                sb.Append(this.EscapeName(dc.ColumnName));
                first = false;
            }

            sb.Append(" ) ")
              .Append(" REFERENCES ")
              .Append(this.EscapeName(fk.RelatedTable.TableName)).Append(" ( ");

            first = true;
            foreach (DataColumn dc in fk.RelatedColumns)
            {
                if (!first)
                {
                    sb.Append(", ");
                }

                sb.Append(this.EscapeName(dc.ColumnName));
                first = false;
            }

            sb.Append(" ) ");

            // Cascade, SetDefault and SetNull map to their SQL clauses, and any other rule,
            // Rule.None included, becomes NO ACTION.
            Rule deleteRule = fk.DeleteRule;
            sb.Append(" ON DELETE ");
            if (Rule.Cascade == deleteRule)
            {
                sb.Append(" CASCADE ");
            }
            else if (Rule.SetDefault == deleteRule)
            {
                sb.Append(" SET DEFAULT ");
            }
            else if (Rule.SetNull == deleteRule)
            {
                sb.Append(" SET NULL ");
            }
            else
            {
                sb.Append(" NO ACTION ");
            }

            // The update rule is mapped the same way as the delete rule above.
            Rule updateRule = fk.UpdateRule;
            sb.Append(" ON UPDATE ");
            if (Rule.Cascade == updateRule)
            {
                sb.Append(" CASCADE ");
            }
            else if (Rule.SetDefault == updateRule)
            {
                sb.Append(" SET DEFAULT ");
            }
            else if (Rule.SetNull == updateRule)
            {
                sb.Append(" SET NULL ");
            }
            else
            {
                sb.Append(" NO ACTION ");
            }

            return sb.ToString();
        }

        /// <summary>
        /// Any value other than SentAnchor yields the received-anchor column.
        /// </summary>
        private string AnchorName(SyncAnchorType syncAnchorType)
        {
            return syncAnchorType == SyncAnchorType.SentAnchor ? SentAnchorName : ReceivedAnchorName;
        }

        /// <summary>
        /// Gets the sent or received anchor for the given table.
        /// </summary>
        public SyncAnchor GetTableAnchor(string tableName, SyncAnchorType syncAnchorType)
        {
            string anchorName = this.AnchorName(syncAnchorType);
            // Returns null when the articles table or the user table is missing. This is the same
            // result as having no article row for the table.
            if (!TableExists("__sysSyncArticles") || !TableExists(tableName))
            {
                return null;
            }

            // The cache key includes the anchor name, because the cached command keeps its first
            // SQL text. Sent and received queries therefore need separate keys.
            return this.AsNonSystem(
                "GetTableAnchor" + anchorName,
                string.Format("SELECT {0} FROM __sysSyncArticles WHERE TableName = @tableName", anchorName),
                new[] { "tableName" },
                delegate(SqlCeCommand command)
                    {
                        command.Parameters["tableName"].Value = this.UnescapeName(tableName);

                        try
                        {
                            object result = command.ExecuteScalar();
                            // ExecuteScalar gives null when no article row exists, and DBNull when
                            // the row exists but the anchor column is NULL.
                            if (result == null)
                            {
                                return null;
                            }

                            if (!(result is DBNull))
                            {
                                // A non-NULL anchor is read as the raw image bytes. A NULL column
                                // gives an empty SyncAnchor, which callers can tell apart from
                                // null (no row).
                                return new SyncAnchor((byte[])result);
                            }

                            return new SyncAnchor();
                        }
                        catch (SqlCeException e)
                        {
                            throw new Im2SyncException(
                                string.Format("Failed to read table anchor for {0}: {1}", tableName, anchorName), e);
                        }
                    });
        }

        /// <summary>
        /// Sets either the sent or received anchor for the given table.
        /// </summary>
        public void SetTableAnchor(string tableName, SyncAnchor anchor, SyncAnchorType syncAnchorType)
        {
            string anchorName = this.AnchorName(syncAnchorType);
            // Unlike GetTableAnchor, missing tables throw a dedicated exception here instead of
            // being ignored.
            if (!TableExists("__sysSyncArticles"))
            {
                throw new Im2SyncTableDoesNotExistException("__sysSyncArticles");
            }

            if (!TableExists(tableName))
            {
                throw new Im2SyncTableDoesNotExistException(tableName);
            }

            this.AsSystem(
                "SetTableAnchor" + anchorName,
                string.Format("UPDATE __sysSyncArticles SET {0} = @anchorValue WHERE TableName = @tablename", anchorName),
                new[] { "tableName", "anchorValue" },
                delegate(SqlCeCommand command)
                    {
                        command.Parameters["tableName"].Value = this.UnescapeName(tableName);
                        // A null anchor, or one whose IsNull() is true, is stored as DB NULL.
                        // Otherwise its Anchor bytes are stored.
                        command.Parameters["anchorValue"].Value = anchor != null && !anchor.IsNull() ? anchor.Anchor : DBNull.Value;
                        try
                        {
                            // Zero affected rows means the table has no article row, for example
                            // when AddSyncArticle was never called for it, and that is reported as
                            // an error.
                            if (command.ExecuteNonQuery() < 1)
                                throw new Im2SyncException(
                                    "Failed to record new anchor for {0}: {1}",
                                    new object[] { tableName, anchorName });
                        }
                        catch (SqlCeException e)
                        {
                            // Engine errors are wrapped with the escaped table name and the anchor
                            // column name.
                            throw new Im2SyncException(
                                "Error while recording table anchor: " + this.EscapeName(tableName) + ", " + anchorName,
                                e);
                        }
                    });
        }

        /// <summary>
        /// A tx_log_beginning_serial_number is a file position offset. It is possible to pass an entire batch
        /// of operations defined by lcsn and ecsn to a sync agent. In short, if lcsn is 45 and ecsn is 67, we'd want
        /// to return the position on sdf where csn == 45.
        /// </summary>
        public long GetLBSN(long lcsn, long ecsn)
        {
            // Takes the smallest __sysTxBsn of commits with __sysTxCsn in (lcsn, ecsn] and caps
            // the result at lcsn + 1. With lcsn 45 and ecsn 67: a minimum of 30 returns 30, a
            // minimum of 50 returns 46, and no rows returns 46.
            return this.AsNonSystem(
                "GetLBSN",
                "SELECT min(__sysTxBsn) FROM __sysTxCommitSequence WHERE __sysTxCsn > @lcsn AND __sysTxCsn <= @ecsn",
                new[] { "lcsn", "ecsn" },
                delegate(SqlCeCommand command)
                    {
                        command.Parameters["lcsn"].Value = lcsn;
                        command.Parameters["ecsn"].Value = ecsn;
                        long lbsn;

                        object result = command.ExecuteScalar();
                        if (result == null || DBNull.Value == result)
                        {
                            lbsn = lcsn + 1;
                        }
                        else
                        {
                            lbsn = Convert.ToInt64(result, CultureInfo.InvariantCulture);
                            if (lbsn > lcsn)
                            {
                                lbsn = lcsn + 1;
                            }
                        }

                        return lbsn;
                    });
        }

        /// <summary>
        /// Begin a new transaction 
        /// </summary>
        public void BeginTransaction()
        {
            // Only one transaction may be open at a time. EndTransaction must run before the next
            // BeginTransaction.
            if (SqlCeTransaction != null)
            {
                throw new Im2SyncException("Attempt to create new transactiob before ending old transaction");
            }

            // Snapshot isolation is used for the whole sync session, and every command in this
            // class joins this transaction.
            this.SqlCeTransaction =
                this.connection.BeginTransaction(IsolationLevel.Snapshot);
            // The system-operation tracker is bound to the new transaction, so AsSystem can only
            // be used after this point.
            this.systemTransaction = new SystemTransaction(this.SqlCeTransaction);
        }

        /// <summary>
        /// End the current transaction.
        /// </summary>
        /// <param name="commit">true if the transaction should Commit, otherwise Rollback</param>
        public void EndTransaction(bool commit)
        {
            if (SqlCeTransaction == null)
            {
                throw new Im2SyncException("Attempt to end an unstarted transaction");
            }

            if (commit)
            {
                // Commits with CommitMode.Immediate instead of a deferred flush.
                SqlCeTransaction.Commit(CommitMode.Immediate);
                Log.Debug(@"**** Client Provider Commit Transaction ****");

            }
            else
            {
                SqlCeTransaction.Rollback();
                Log.Debug(@"**** Client Provider Rollback Transaction ****");
            }

            // Both fields are cleared after Dispose, so BeginTransaction can start a new session.
            // Cached commands were already detached by AsNonSystem.
            SqlCeTransaction.Dispose();
            SqlCeTransaction = null;
            this.systemTransaction = null;
        }

        /// <summary>
        /// Mark future sync agent operations as system operations.
        /// </summary>
        public void EnterSystemTransaction()
        {
            // Must be paired with LeaveSystemTransaction and needs an open transaction.
            // MigrateDatabaseToLatestVersion pairs the two calls through finally.
            this.systemTransaction.Enter();
        }

        /// <summary>
        /// Stop marking sync agent operations as system transactions.
        /// </summary>
        public void LeaveSystemTransaction()
        {
            this.systemTransaction.Leave();
        }

        /// <summary>
        /// Run the given operation with Create/UpdateTx tracking disabled.
        /// <para>
        /// This puts the system into and out of a system transaction, safely
        /// wrapping the given snippet.
        /// </para>
        /// </summary>
        public void AsSystem(string methodName, string defaultCommandText, IEnumerable<string> paramNames, Action<SqlCeCommand> operation)
        {
            // Wraps the Action in a Func that returns a dummy 1, so that both forms share the
            // generic path.
            this.AsSystem(
                methodName,
                defaultCommandText,
                paramNames,
                delegate(SqlCeCommand cmd)
                    {
                        operation(cmd);
                        return 1;
                    });
        }

        /// <summary>
        /// Run the given operation with Create/UpdateTx tracking disabled and return
        /// the operation's result.
        /// <para>
        /// This puts the system into and out of a system transaction, safely
        /// wrapping the given snippet.
        /// </para>
        /// </summary>
        public TValue AsSystem<TValue>(string methodName, string defaultCommandText, IEnumerable<string> paramNames, Func<SqlCeCommand, TValue> operation)
        {
            try
            {
                // Enter comes before the command runs, and Leave sits in finally, so system mode
                // is left even when the operation throws.
                this.systemTransaction.Enter();
                return this.AsNonSystem(methodName, defaultCommandText, paramNames, operation);
            }
            finally
            {
                this.systemTransaction.Leave();
            }
        }

        /// <summary>
        /// Run the given operation with Create/UpdateTx tracking disabled.
        /// <para>
        /// This puts the system into and out of a system transaction, safely
        /// wrapping the given snippet.
        /// </para>
        /// </summary>
        public void AsSystem(Action operation)
        {
            // Same Enter/Leave bracket for work that does not go through the command cache.
            try
            {
                this.systemTransaction.Enter();
                operation();
            }
            finally
            {
                this.systemTransaction.Leave();
            }
        }

        /// <summary>
        /// Run the given operation with Create/UpdateTx tracking disabled and return
        /// the operation's result.
        /// <para>
        /// This puts the system into and out of a system transaction, safely
        /// wrapping the given snippet.
        /// </para>
        /// </summary>
        public TResult AsSystem<TResult>(Func<TResult> operation)
        {
            try
            {
                this.systemTransaction.Enter();
                return operation();
            }
            finally
            {
                this.systemTransaction.Leave();
            }
        }

        /// <summary>
        /// Run the given operation outside of System Tx tracking.
        /// <para>
        /// NOTE: this relies on a prepared command that is cached per method name
        /// and attached to the current transaction for each call.
        /// </para>
        /// </summary>
        public void AsNonSystem(string methodName, string defaultCommandText, IEnumerable<string> paramNames, Action<SqlCeCommand> operation)
        {
            // Same adapter as the void AsSystem, turning the Action into a Func that returns 1.
            this.AsNonSystem(
                methodName,
                defaultCommandText,
                paramNames,
                delegate(SqlCeCommand cmd)
                    {
                        operation(cmd);
                        return 1;
                    });
        }

        /// <summary>
        /// Run the given operation outside of System Tx tracking and return the operation's result
        /// <para>
        /// NOTE: this relies on a prepared command that is cached per method name
        /// and attached to the current transaction for each call.
        /// </para>
        /// </summary>
        public TValue AsNonSystem<TValue>(string methodName, string defaultCommandText, IEnumerable<string> paramNames, Func<SqlCeCommand, TValue> operation)
        {
            SqlCeCommand cmd = null;
            TValue result;
            try
            {
                // On the first use of a key, a command is created with the given text and one
                // parameter per name. Parameters start with null values; the command is then
                // prepared and cached. Later calls with that key ignore defaultCommandText and
                // paramNames.
                if (!this.commandCache.TryGetValue(methodName, out cmd))
                {
                    cmd = this.connection.CreateCommand();
                    cmd.CommandText = defaultCommandText;
                    // A null paramNames, as used by the CREATE TABLE calls, gives a command with
                    // no parameters.
                    if (paramNames != null)
                    {
                        foreach (string p in paramNames)
                        {
                            cmd.Parameters.Add(new SqlCeParameter(p, null));
                        }
                    }

                    cmd.Prepare();

                    this.commandCache[methodName] = cmd;
                }

                // The check comes after the command is cached, so a call made without a
                // transaction still leaves the prepared command in the cache before throwing.
                if (SqlCeTransaction == null)
                {
                    throw new Im2SyncException("attempt to perform action before starting transaction");
                }

                cmd.Transaction = this.SqlCeTransaction;
                // Parameter values stay from the previous call on the cached command, so each
                // operation must set every value it relies on.
                result = operation(cmd);
            }
            finally
            {
                // Detaching in finally keeps cached commands from holding a transaction that
                // EndTransaction is about to dispose.
                if (cmd != null)
                    cmd.Transaction = null;
            }

            return result;
        }

        /// <summary>
        /// Opens its own transaction in system mode, so it must not be called while a session
        /// transaction is open; BeginTransaction would throw. The steps run in order: fix old
        /// anchors, create the version table, then store the version. commitOnSuccess becomes true
        /// only after all three succeed, so an exception rolls everything back. An up-to-date
        /// database also ends with a rollback, since nothing was changed.
        /// </summary>
        internal void MigrateDatabaseToLatestVersion()
        {
            Log.Info("Checking for sync code compatibility with database");

            bool commitOnSuccess = false;
            try
            {
                BeginTransaction();
                EnterSystemTransaction();

                int version = GetSyncCompatibleVersion();
                if (version >= LatestSyncCompatibleVersion)
                {
                    Log.Info("Database is compatible with this sync code version");
                    return;
                }

                MigrateOldSyncAnchors();
                CreateSyncCompatibleVersionTable();
                SetSyncCompatibleVersion();

                commitOnSuccess = true;
            }
            finally
            {
                LeaveSystemTransaction();
                EndTransaction(commitOnSuccess);
            }
        }

        private int GetSyncCompatibleVersion()
        {
            int version = 0;

            // Reads 0 when __sysSyncVersion is missing or its Version is NULL, and otherwise the
            // stored int.
            bool hasSyncVersionTable = TableExists("__sysSyncVersion");
            if (hasSyncVersionTable)
            {
                object o = Evvinia.Synchronization.Client.SyncSchema.ExecuteScalar("SELECT Version FROM __sysSyncVersion");
                if (!(o is DBNull))
                {
                    version = (int)o;
                }
            }

            return version;
        }

        private void MigrateOldSyncAnchors()
        {
            // Without an articles table there are no anchors to fix.
            if (!TableExists("__sysSyncArticles")) return;

            Log.Info("Migrating from old sync version: decrementing existing sync anchor values");

            var anchorsToFix = new List<Pair<string, long>>();

            // All anchors are read first and updated afterwards with a second command, so the
            // reader is closed before any row changes.
            using (
                var cmd =
                    new SqlCeCommand(
                        "SELECT TableName, SentAnchor FROM __sysSyncArticles WHERE SentAnchor IS NOT NULL", this.connection,
                        this.SqlCeTransaction))
            {
                using (SqlCeDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // The anchor bytes are read as an Int64 with BitConverter, so shorter
                        // arrays throw. Only positive values are lowered by one: a stored 10
                        // becomes 9, while 0 is left as it is.
                        long anchorValue = BitConverter.ToInt64((byte[])reader[SentAnchorName], 0);
                        if (anchorValue > 0)
                        {
                            var fix = new Pair<string, long>((string)reader["TableName"], anchorValue - 1);
                            anchorsToFix.Add(fix);
                        }
                    }
                }
            }

            using (
                var cmd = new SqlCeCommand(
                    "UPDATE __sysSyncArticles SET SentAnchor = @anchor WHERE TableName = @table", this.connection,
                    this.SqlCeTransaction))
            {
                // The parameters are created once, and only their values change for each row being
                // fixed.
                SqlCeParameter anchorParam = cmd.Parameters.Add("@anchor", SqlDbType.Image);
                SqlCeParameter tableParam = cmd.Parameters.Add("@table", SqlDbType.NVarChar, 128);
                foreach (Pair<string, long> fix in anchorsToFix)
                {
                    tableParam.Value = fix.First;
                    // GetBytes writes back in the same byte order that ToInt64 used to read the
                    // value.
                    anchorParam.Value = BitConverter.GetBytes(fix.Second);
                    cmd.ExecuteNonQuery();
                }
            }
        }

        private void CreateSyncCompatibleVersionTable()
        {
            // Does nothing when the table already exists, so a repeated migration does not fail
            // here.
            if (TableExists("__sysSyncVersion")) return;

            Log.Info("Creating __sysSyncVersion table to track sync code versions");

            using (
                var cmd = new SqlCeCommand("CREATE TABLE __sysSyncVersion (Version int NOT NULL)", this.connection, this.SqlCeTransaction))
            {
                cmd.ExecuteNonQuery();
            }

            // Registers the table as system through the current SystemTransaction and records it
            // in the existence cache without a query.
            this.systemTransaction.SetTableInfoAsSystem("__sysSyncVersion");
            this.tablesKnownToExist.Add("__sysSyncVersion");
        }

        private void SetSyncCompatibleVersion()
        {
            Log.Info("Marking database compatible with this sync version");

            // Inserts one row holding LatestSyncCompatibleVersion, built into the SQL text from
            // the constant. Any earlier rows in the table are left as they are.
            using (
                var cmd = new SqlCeCommand(
                    "INSERT INTO __sysSyncVersion (Version) VALUES (" + LatestSyncCompatibleVersion + ")", this.connection,
                    this.SqlCeTransaction))
            {
                cmd.ExecuteNonQuery();
            }
        }
    }
}
