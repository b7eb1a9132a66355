/*
 * Base for the app's sync tables. It sets the group and name and tracks inserts and updates by
 * default. It uses the local table if it already exists and creates it otherwise.
 * ResetOnFilterChange can be set only by subclasses.
 */
using Evvinia.CEApp.HHT;
using Microsoft.Synchronization.Data;
using System.Data.SqlServerCe;

namespace Evvinia.Synchronization.Client
{
    public abstract class IM2SyncTable : SyncTable
    {
        public TrackingOptions TrackingOptions = TrackingOptions.Insert | TrackingOptions.Update;

        bool resetOnFilterChange;

        protected IM2SyncTable(SyncGroup group, string tableName)
        {
            this.SyncGroup = group;
            this.TableName = tableName;
            this.CreationOption = SyncSchema.TableExists(tableName) ? TableCreationOption.UseExistingTableOrFail : TableCreationOption.CreateNewTableOrFail;
        }


        public bool ResetOnFilterChange
        {
            get { return resetOnFilterChange; }
            protected set { resetOnFilterChange = value; }
        }
    }
}
