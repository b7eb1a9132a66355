/*
 * Creates the SQL CE indexes listed in the S_ClientIndices table whose Created flag is still 'N',
 * one synchronised table at a time. Initialise primes a shared static count of pending rows, and
 * AttemptIndexCreation uses that count to skip work when nothing is outstanding. For the reference
 * profile it recounts first, so rows added since the last count are seen. After processing a
 * profile's existing tables, the count is refreshed again.
 */
using System;
using System.Data.SqlServerCe;
using log4net;

namespace Evvinia.Synchronization.Client
{
    internal static class SyncIndexes
    {
        readonly static ILog Log = LogManager.GetLogger(typeof(SyncIndexes));

        /// <summary>
        /// Pending count shared between calls; zero means later attempts do nothing unless the
        /// reference profile triggers a recount.
        /// </summary>
        private static int indexesRequireCreating;

        public static void Initialise()
        {
            if (SyncSchema.TableExists("S_ClientIndices"))
            {
                indexesRequireCreating = CalculateIndexesToCreate();
                return;
            }

            indexesRequireCreating = 0;
        }

        public static void AttemptIndexCreation(string profileName)
        {
            var profile = SyncProfiles.Lookup(profileName);
            // An unknown profile name is ignored silently.
            if (profile!=null)
            {
                if (profile.Name == SyncProfiles.Reference.Name)
                {
                    indexesRequireCreating = CalculateIndexesToCreate();
                }

                if (indexesRequireCreating>0)
                {
                    if (SyncSchema.TableExists("S_ClientIndices"))
                    {
                        var syncProfile = IM2SyncManager.GetProfile(profile);
                        var tableNames = syncProfile.GetTableNames();
                        foreach (var tableName in tableNames)
                        {
                            // Tables not yet present locally are skipped; their rows stay 'N' and
                            // are picked up on a later attempt.
                            if (SyncSchema.TableExists(tableName))
                            {
                                CreateIndex(tableName);
                            }
                        }
                    }
                    indexesRequireCreating = CalculateIndexesToCreate();
                }
            }
        }

        private static int CalculateIndexesToCreate()
        {
            return (int)SyncSchema.ExecuteScalar("SELECT COUNT(*) FROM S_ClientIndices WHERE Created='N'");
        }

        /// <summary>
        /// Each failed CREATE INDEX is logged and its row left at 'N', so it is retried next time.
        /// The remaining rows still proceed.
        /// </summary>
        private static void CreateIndex(string table)
        {
            var qry = new BraneRio.SClientIndicesQuery();
            qry.Where(qry.TableName == table, qry.Created == "N");
            using (var clientIndices = new BraneRio.SClientIndicesCollection())
            {
                clientIndices.Load(qry);
                foreach (var indice in clientIndices)
                {
                    try
                    {
                        // The index name is "IX_" followed by the row Id in N format, and
                        // IndexOptions supplies the column list.
                        var createIndiceCommand = string.Format("CREATE INDEX IX_{1:N} ON {0} ({2})", indice.TableName, indice.Id, indice.IndexOptions);
                        SyncSchema.ExecuteNonQuery(createIndiceCommand);
                        indice.Created = "Y";
                    }
                    catch (SqlCeException e)
                    {
                        Log.WarnFormat("Error Index [{0}.{1}]: {2}", indice.TableName, indice.Id, e.Message);
                    }
                }
                // Saving once after the loop persists every Created flag that was switched to 'Y'.
                clientIndices.Save();
            }
        }
    }
}
