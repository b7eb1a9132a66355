/*
 * Maintenance task that deletes questionnaire rows older than an expiry period, but only when the
 * C_Questionnaire table exists. SetConnection has to be called before Run, because the delete
 * opens its own connection from that stored string. Run reads three config values, picks the
 * period in days and passes it to DeleteQuestionnaire.
 */
using System;
using System.Data.SqlServerCe;

namespace Evvinia.CEApp.Maintenance
{
    public class Questionnaires : MaintenanceTaskBase, IDBMaintenanceTask
    {
        private string connectionString;

        public int Order
        {
            get { return 100; }
        }

        public void SetConnection(string newConnectionString)
        {
            connectionString = newConnectionString;
        }

        private void DeleteQuestionnaire(int expiryDays)
        {
            // Rows whose CapturedDeviceTime is before now minus expiryDays are removed. With 7
            // days, a row captured 8 days ago is deleted and one from 6 days ago is kept.
            DateTime expiryDate = Clock.Now.AddDays(-1 * expiryDays);
            using (SqlCeConnection connection = new SqlCeConnection(connectionString))
            {
                connection.Open();
                using (SqlCeCommand command = connection.CreateCommand())
                {
                    command.CommandText = "DELETE FROM C_Questionnaire WHERE CapturedDeviceTime < ?";
                    command.Parameters.Add("expiryDate", System.Data.SqlDbType.DateTime).Value = expiryDate;
                    command.ExecuteNonQuery();
                }
            }
        }

        public void Run(ConfigurationLoader config)
        {
            if (Evvinia.Synchronization.Client.SyncSchema.TableExists("C_Questionnaire"))
            {
                int defaultExpiryDays = config.IntConfigValue("Questionnaires.UnsyncedExpiryDays", 14);
                int syncedExpiryDays = config.IntConfigValue("Questionnaires.ExpiryDays", 7);
                bool checkSync = config.BoolConfigValue("Questionnaires.CheckSync", false);

                int expiryDays = defaultExpiryDays;
                // The synced period is used only when it is shorter than the default. If CheckSync
                // is on, the table must also have no unsynced changes. With the defaults 14 and 7
                // the period is 7, unless CheckSync is on and the table is dirty, which keeps it
                // at 14.
                if (syncedExpiryDays < defaultExpiryDays)
                {
                    if (!(checkSync && Evvinia.Synchronization.Client.SyncSchema.TableIsDirty("C_Questionnaire")))
                        expiryDays = syncedExpiryDays;
                }

                DeleteQuestionnaire(expiryDays);
            }
        }
    }
}
