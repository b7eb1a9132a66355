/*
 * Maintenance task that compacts the SQL Server Compact database. Its Order of 10000 places it
 * after tasks with lower Order values, such as Events.
 */
using System;

namespace Evvinia.CEApp.Maintenance
{
    using System.Data.SqlServerCe;
    using log4net;

    public class ShrinkDatabase : MaintenanceTaskBase, IDBMaintenanceTask
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(ShrinkDatabase));

        private string connectionString;

        /// <summary>
        /// Sets the connection string of the database.
        /// </summary>
        /// <param name="ConnectionString">Database connection string.</param>
        public void SetConnection(string ConnectionString)
        {
            this.connectionString = ConnectionString;
        }

        public int Order
        {
            get { return 10000; }
        }

        public void Run(ConfigurationLoader config)
        {
            using (SqlCeEngine engine = new SqlCeEngine(this.connectionString))
            {
                Log.Debug("Shrinking database");

                try
                {
                    // Shrink failures are logged as a warning and swallowed, so they never reach
                    // RunStartupMaintenance's error handler. SetConnection must be called first,
                    // as RunMaintenance does for database tasks.
                    engine.Shrink();
                }
                catch (Exception ex)
                {
                    Log.Warn("Error while attempting to shrink database", ex);
                }
            }
        }
    }
}
