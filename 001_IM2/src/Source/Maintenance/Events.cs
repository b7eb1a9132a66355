/*
 * Maintenance task that purges old rows from the C_Events table, but only when that table exists.
 * Events older than the unsynced expiry are deleted without condition, while those older than the
 * shorter normal expiry are deleted too unless sync checking is on and the table is dirty.
 */
using System;
using BraneRio;
using log4net;
using Evvinia.Synchronization.Client;

namespace Evvinia.CEApp.Maintenance
{
    public class Events : MaintenanceTaskBase, IMaintenanceTask
    {
        public int Order
        {
            get { return 100; }
        }

        private void DeleteEvents(int expiryDays)
        {
            // expiryDays arrives negative from Run, so AddDays moves the cutoff back: a configured
            // 7 becomes -7, and events older than a week before Clock.Now are removed.
            DateTime timeBound = Clock.Now.AddDays(expiryDays);
            CEventsQuery query = new CEventsQuery();
            query.Where(query.EventTime < timeBound);

            using (CEventsCollection events = new CEventsCollection())
            {
                events.Load(query);
                events.MarkAllAsDeleted();
                events.Save();
            }
        }

        public void Run(ConfigurationLoader config)
        {
            if (SyncSchema.TableExists("C_Events"))
            {
                int expiryDays = -config.IntConfigValue("Events.ExpiryDays", 7);
                int unsyncedExpiryDays = -config.IntConfigValue("Events.UnsyncedExpiryDays", 14);
                bool checkSync = config.BoolConfigValue("Events.CheckSync", false);

                // Delete any events that are very old
                DeleteEvents(unsyncedExpiryDays);

                // With sync checking enabled, only delete old events if the table is not dirty
                if (!checkSync || checkSync && !SyncSchema.TableIsDirty("C_Events"))
                {
                    DeleteEvents(expiryDays);
                }
            }
        }
    }
}
