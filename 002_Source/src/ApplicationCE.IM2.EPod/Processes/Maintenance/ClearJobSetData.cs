/*
 * Resets the synchronisation tables of the job set and inventory profiles through IM2SyncManager,
 * and reports an order of -1 so that it runs before the table-clearing maintenance tasks.
 */
using Evvinia.Synchronization.Client;
using log4net;
using Evvinia.EPOD;

namespace Evvinia.CEApp.Maintenance
{
    public class ClearJobSetData : MaintenanceTaskBase, IMaintenanceTask
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(ClearJobSetData));

        #region IMaintenanceTask members
        public int Order
        {
            // Run before any tables are cleared
            get { return -1; }
        }

        /// <summary>
        /// Profiles are reset in array order: job set first, then inventory.
        /// </summary>
        private static readonly SyncProfiles[] ProfilesToClear = new []
        {
            ApplicationSyncProfiles.JobSet,
            ApplicationSyncProfiles.Inventory
        };

        public void Run(ConfigurationLoader config)
        {
            Log.Info("Clearing all Job Set related tables");
            foreach (var profile in ProfilesToClear)
            {
                IM2SyncManager.ResetProfileTables(profile);
            }
        }
        #endregion
    }
}
