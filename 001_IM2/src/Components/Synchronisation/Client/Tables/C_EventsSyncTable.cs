/*
 * Declares C_Events as an upload-only table in the group it is given, and stops it being reset
 * when the filter changes.
 */
using IM2.MAIN.Events;
using Microsoft.Synchronization.Data;
using Evvinia.CEApp;
using Evvinia.Synchronization.Client;
using Microsoft.Synchronization.Data.SqlServerCe;

namespace Evvinia.Synchronization.Client
{
    class C_EventsSyncTable : IM2SyncTable
    {
        public C_EventsSyncTable(SyncGroup group)
            : base(group, "C_Events")
        {
            this.SyncDirection = SyncDirection.UploadOnly;
            this.ResetOnFilterChange = false;
        }
    }
}
