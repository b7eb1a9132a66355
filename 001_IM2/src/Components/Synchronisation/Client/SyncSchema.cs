/*
 * Gives the rest of the client static access to the device's SQL Server Compact database. The
 * connection string is set once by Initialise, which must run before any other member touches the
 * database. Most helpers open a fresh connection per call, run one statement and close it. The
 * nested SyncContext instead keeps one connection open for its lifetime and reads and writes
 * filter values per profile in the L_SyncContext table. Table existence is cached in a static
 * dictionary that is seeded at initialisation and consulted by TableExists, which
 * SyncContext.Create uses before creating its table; dirty and schema checks resolve the profile
 * by name and then go to IM2SyncManager.
 */
using log4net;
using Microsoft.Synchronization.Data;
using Microsoft.Synchronization.Services;
using Evvinia.CEApp.Processes.UserActivities;
using static Evvinia.CEApp.Processes.UserActivity;
using Evvinia.CEApp.Synchronisation;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SqlServerCe;
using System.IO;
using System.Timers;
using Evvinia.CEApp;

namespace Evvinia.Synchronization.Client
{
    /// <summary>
    /// This class provides access to the device's database and the supporting synchronisation metadata stored in that database.
    /// </summary>
    public class SyncSchema
    {
        /// <summary>
        /// Keyed by table name; the first group added for a table is kept and later ones are
        /// ignored.
        /// </summary>
        private static Dictionary<string, string> tableMappings = new Dictionary<string, string>();
        /// <summary>
        /// Cache of existence checks. Only true entries are trusted; false entries are checked
        /// against the database again each time.
        /// </summary>
        private static Dictionary<string, bool> tableExists = new Dictionary<string, bool>();
        /// <summary>
        /// Null until Initialise runs. Every connection in this class, including those of
        /// SyncContext, is built from it.
        /// </summary>
        private static string connectionString;

        public static void CheckDBExists(String databasePath)
        {
        }

        #region synchronisation metadata

        /// <summary>
        /// Adds a mapping between a table name and a group name. This is required when querying the system for the metadata of a table.
        /// </summary>
        /// <param name="tableName">The name of the table/scope that you wish to query about.</param>
        /// <param name="groupName">The name of the group the table resides within.</param>
        public static void AddMapping(string tableName, string groupName)
        {
            // Apparently tables can be added to a group multiple times (!)
            if (!tableMappings.ContainsKey(tableName))
            {
                tableMappings.Add(tableName, groupName);
            }
        }
        #endregion

        /// <summary>
        /// Stores the connection string before calling InitialiseExists, which needs it to open a
        /// connection. Calling this again replaces the string and adds the new database's tables to
        /// the cache without clearing old entries.
        /// </summary>
        public static void Initialise(String connectionString)
        {
            SyncSchema.connectionString = connectionString;
            InitialiseExists();
        }

        public static void DeleteOrphans(string childTable, string parentTable, string childFK, string parentPK)
        {
            // The four arguments fill the placeholders in order: child table, parent table, child
            // foreign key, parent primary key. For example, Child, Parent, ParentID, ID deletes
            // the Child rows whose ParentID has no matching Parent.ID. The names are put into the
            // SQL text directly, so they must be valid identifiers.
            string sql = string.Format("DELETE FROM {0} WHERE {2} IN (SELECT {0}.{2} FROM {0} LEFT JOIN {1} ON {0}.{2} = {1}.{3} WHERE {1}.{3} IS NULL)", childTable, parentTable, childFK, parentPK);       // We do this by a select and an out, we dont just delete the row so that we do not cause a tombstone
            using (SqlCeConnection con = new SqlCeConnection(connectionString))
            {
                con.Open();
                using (SqlCeCommand com = new SqlCeCommand(sql, con))
                {
                    com.ExecuteNonQuery();
                }
                con.Close();
            }
        }


        /// <summary>
        /// Gets the sync profile from IM2SyncManager and asks it whether its schema is in place.
        /// </summary>
        public static bool SchemaExists(SyncProfiles profile)
        {
            ISyncProfile mnetsSyncProfile = IM2SyncManager.GetProfile(profile);
            return mnetsSyncProfile.SchemaExists();
        }

        public static bool SchemaExists(String profileName)
        {
            // An unknown name gives a null profile, which is passed on to the other overload
            // unchanged.
            SyncProfiles profile = SyncProfiles.Lookup(profileName);
            return SchemaExists(profile);
        }



        /// <summary>
        /// Checks if the current profile is dirty and if it needs to be soft reset
        /// </summary>
        /// <param name="profile">Profile name to check</param>
        /// <returns>True/False</returns>
        public static bool SchemaIsDirty(string profileName)
        {
            // As in SchemaExists, an unknown name reaches IM2SyncManager as null.
            SyncProfiles profile = SyncProfiles.Lookup(profileName);
            return IM2SyncManager.IsDirty(profile);
        }

        public static bool TableIsDirty(params string[] tableNames)
        {
            // Checks all the named tables together in a single call to IM2SyncManager.
            return IM2SyncManager.IsDirty(tableNames);
        }

        /// <summary>
        /// Retrieves the first field of the first row of a select statement
        /// </summary>
        /// <param name="sql">A select statement that will return a single value.</param>
        /// <returns></returns>
        public static object ExecuteScalar(string sql)
        {
            // Stays null when the query returns no rows.
            object result = null;
            using (SqlCeConnection con = new SqlCeConnection(connectionString))
            {
                con.Open();
                using (SqlCeCommand command = new SqlCeCommand(sql, con))
                {
                    result = command.ExecuteScalar();
                }
                con.Close();
            }
            return result;
        }

        /// <summary>
        /// This is an iterator, so nothing runs until enumeration starts. The connection stays open
        /// until the last row is read or the enumerator is disposed, so callers should either
        /// finish the loop or dispose it. Only the first column of each row is returned.
        /// </summary>
        public static IEnumerable<object> ExecuteSingleColumn(string sql)
        {
            using (SqlCeConnection connection = new SqlCeConnection(connectionString))
            {
                connection.Open();
                using (SqlCeCommand command = new SqlCeCommand(sql, connection))
                {
                    SqlCeDataReader reader = command.ExecuteReader();
                    while (reader.Read())
                    {
                        yield return reader[0];
                    }
                }
                connection.Close();
            }
        }

        public static int ExecuteNonQuery(string sql, params SqlCeParameter[] sqlParams)
        {
            int result = 0;
            using (SqlCeConnection connection = new SqlCeConnection(connectionString))
            {
                connection.Open();
                using (SqlCeCommand command = new SqlCeCommand(sql, connection))
                {
                    // Parameters are attached before execution; passing none runs the statement
                    // without parameters. The returned count is the number of rows the statement
                    // affected.
                    command.Parameters.AddRange(sqlParams);
                    result = command.ExecuteNonQuery();
                }
                connection.Close();
            }
            return result;
        }

        /// <summary>
        /// Returns the size of the database in bytes
        /// </summary>
        public static int GetDatabaseSize()
        {
            // Takes the size of the database file named by the current database strategy instead
            // of asking the database engine.
            FileInfo dbInfo = new FileInfo(Program.DatabaseStrategy.DatabasePath);
            int size = (int)dbInfo.Length;
            return size;
        }

        /// <summary>
        /// Returns true if the table exists in the database
        /// </summary>
        /// <param name="tableName">Name of the table</param>
        /// <returns></returns>
        public static bool TableExists(string tableName)
        {
            // Check cache
            bool exists;
            // A cached true returns at once. A cached false or a missing entry falls through to a
            // fresh query, so a table created since the last check is still found.
            if (tableExists.TryGetValue(tableName, out exists))
            {
                if (exists)
                {
                    return true;
                }
            }

            return InternalTableExists(tableName);
        }

        public static void TruncateTable(String tableName)
        {
            using (SqlCeConnection con = new SqlCeConnection(connectionString))
            {
                con.Open();

                // Removes every row with DELETE and leaves the table itself in place.
                using (SqlCeCommand com = new SqlCeCommand(String.Format("DELETE FROM {0}", tableName), con))
                {
                    com.ExecuteNonQuery();
                }
                con.Close();
            }
        }

        /// <summary>
        /// Runs any statement and returns its rows as text. Each value is followed by a tab and
        /// rows are joined with CR LF, so rows (1, a) and (2, b) give "1\ta\t\r\n2\tb\t". On any
        /// exception the exception text is returned instead of being thrown.
        /// </summary>
        public static string DebugQuery(string sql)
        {
            string result;
            try
            {
                List<string> resultSet = new List<string>();
                using (SqlCeConnection connection = new SqlCeConnection(connectionString))
                {
                    connection.Open();
                    using (SqlCeCommand command = new SqlCeCommand(sql, connection))
                    {
                        SqlCeResultSet rs = command.ExecuteResultSet(ResultSetOptions.None);
                        // One buffer, sized to the column count, is reused for every row.
                        object[] values = new object[rs.FieldCount];
                        while (rs.Read())
                        {
                            string row = string.Empty;
                            rs.GetValues(values);
                            foreach (object data in values)
                            {
                                row += string.Format("{0}\t", data);
                            }
                            resultSet.Add(row);
                        }
                    }
                    connection.Close();
                }
                result = string.Join("\r\n", resultSet.ToArray());
            }
            catch (Exception ex)
            {
                result = ex.ToString();
            }
            return result;
        }

        private static void InitialiseExists()
        {
            using (SqlCeConnection con = new SqlCeConnection(connectionString))
            {
                con.Open();
                // Seeds the cache with every user table in the database and marks each one as
                // existing.
                using (SqlCeCommand com = new SqlCeCommand("SELECT TABLE_NAME FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_TYPE = 'TABLE'", con))
                {
                    InternalInitialiseExists(com.ExecuteReader());
                }
                con.Close();
            }
        }

        private static void InternalInitialiseExists(SqlCeDataReader reader)
        {
            while (reader.Read())
            {
                // Entries are only ever set to true here; tables missing from the result keep
                // whatever value was cached before.
                tableExists[(string)reader[0]] = true;
            }
        }

        private static bool InternalTableExists(string tableName)
        {
            using (SqlCeConnection con = new SqlCeConnection(connectionString))
            {
                int count = 0;
                con.Open();
                using (SqlCeCommand com = new SqlCeCommand("SELECT COUNT(*) AS TableExists FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = @TableName", con))
                {
                    com.Parameters.AddWithValue("@TableName", tableName ?? string.Empty);
                    count = (int)com.ExecuteScalar();
                }
                con.Close();

                bool exists = count > 0;

                // Caches both outcomes, but TableExists later trusts only the true ones.
                tableExists[tableName] = exists;

                return exists;
            }
        }

        /// <summary>
        /// Holds one connection open from construction until Dispose, so it must be used in a using
        /// block or disposed explicitly. All of its commands run on that connection. Initialise
        /// must have run first, because the constructor opens its connection from SyncSchema's
        /// connection string.
        /// </summary>
        public class SyncContext : IDisposable
        {
            /// <summary>
            /// Every column is NOT NULL, which is why AddParameter turns null values into empty
            /// strings before they are written.
            /// </summary>
            private const string SyncContextCreation = @"
CREATE TABLE L_SyncContext
(
    [Profile] [NVARCHAR](50) NOT NULL,
    [FilterType] [NVARCHAR](50) NOT NULL,
    [Filter] [NVARCHAR](50) NOT NULL,
    [FilterValue] [NVARCHAR](50) NOT NULL
);";

            private const string SyncContextRecovery = @"SELECT [FilterValue] FROM L_SyncContext WHERE [Profile] = @Profile AND [FilterType] = @FilterType AND [Filter] = @Filter";
            private const string SyncContextDeletion = @"DELETE FROM [L_SyncContext] WHERE [Profile] = @Profile AND [FilterType] = @FilterType AND [Filter] = @Filter";
            private const string SyncContextInsertion = @"INSERT INTO [L_SyncContext]([Profile], [FilterType], [Filter], [FilterValue]) VALUES(@Profile, @FilterType, @Filter, @FilterValue)";
            private const string SyncContextProfileDeletion = @"DELETE FROM [L_SyncContext] WHERE [Profile] = @Profile AND [FilterType] = @FilterType";

            private readonly SqlCeConnection connection;

            public SyncContext()
            {
                connection = new SqlCeConnection(SyncSchema.connectionString);
                connection.Open();
            }

            public void Dispose()
            {
                if (connection != null) connection.Dispose();
            }

            /// <summary>
            /// Runs the CREATE only when TableExists reports the table missing. Because a cached
            /// false is never trusted, a later TableExists call sees the new table.
            /// </summary>
            public void Create()
            {
                if (!SyncSchema.TableExists("L_SyncContext")) // The table is created in the first setup but if we have upgraded the app then it wont exist!!
                {
                    using (SqlCeCommand com = new SqlCeCommand(SyncContextCreation, connection))
                    {
                        com.ExecuteNonQuery();
                    }
                }
            }

            /// <summary>
            /// Stored in the FilterType column as the member name, "Current" or "Next".
            /// </summary>
            public enum FilterType
            {
                Current,
                Next
            }

            private static void AddParameter(SqlCeCommand com, string name, string value)
            {
                // Null becomes the empty string, so a null filter and an empty filter name address
                // the same row.
                com.Parameters.AddWithValue(name, value ?? string.Empty);
            }

            /// <summary>
            /// Returns null when no row matches, because ExecuteScalar then gives null and the cast
            /// keeps it. The initial empty string is always overwritten.
            /// </summary>
            public string Recover(SyncProfiles profile, FilterType filterType, string filter)
            {
                string result = string.Empty;

                using (SqlCeCommand com = new SqlCeCommand(SyncContextRecovery, connection))
                {
                    AddParameter(com, "@Profile", profile.Name);
                    AddParameter(com, "@FilterType", filterType.ToString());
                    AddParameter(com, "@Filter", filter);
                    object oResult = com.ExecuteScalar();
                    result = (string)oResult;
                }

                return result;
            }

            /// <summary>
            /// Replaces any existing value by deleting the matching row first and then inserting
            /// the new one. This keeps at most one row per profile, filter type and filter, as long
            /// as rows are written only through this method.
            /// </summary>
            public void Store(SyncProfiles profile, FilterType filterType, string filter, string filterValue)
            {
                using (SqlCeCommand com = new SqlCeCommand(SyncContextDeletion, connection))
                {
                    AddParameter(com, "@Profile", profile.Name);
                    AddParameter(com, "@FilterType", filterType.ToString());
                    AddParameter(com, "@Filter", filter);
                    com.ExecuteNonQuery();
                }

                using (SqlCeCommand com = new SqlCeCommand(SyncContextInsertion, connection))
                {
                    AddParameter(com, "@Profile", profile.Name);
                    AddParameter(com, "@FilterType", filterType.ToString());
                    AddParameter(com, "@Filter", filter);
                    AddParameter(com, "@FilterValue", filterValue);
                    com.ExecuteNonQuery();
                }
            }

            /// <summary>
            /// Removes every filter value stored for the profile under the given filter type,
            /// whatever the filter name.
            /// </summary>
            public void DeleteProfile(SyncProfiles profile, FilterType filterType)
            {
                using (SqlCeCommand com = new SqlCeCommand(SyncContextProfileDeletion, connection))
                {
                    AddParameter(com, "@Profile", profile.Name);
                    AddParameter(com, "@FilterType", filterType.ToString());
                    com.ExecuteNonQuery();
                }
            }
        }

        public SyncSchema()
        {
        }
    }
}
