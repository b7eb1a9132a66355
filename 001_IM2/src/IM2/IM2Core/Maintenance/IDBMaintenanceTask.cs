namespace Evvinia.CEApp.Maintenance
{
    /// <summary>
    /// Interface required by maintenance tasks that accesss the database.
    /// </summary>
    public interface IDBMaintenanceTask : IMaintenanceTask
    {
        /// <summary>
        /// Indicates that the maintenance should use the communication database for its operation.
        /// </summary>
        /// <param name="connectionString">The entityspaces connection string.</param>
        void SetConnection(string connectionString);
    }
}
