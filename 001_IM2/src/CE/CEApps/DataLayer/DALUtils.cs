/*
 * Registers one EntitySpaces connection to a SQL Server CE database under a fixed name and makes
 * it the default. Queries and collections that set no connection of their own then run against the
 * connection string passed to Connect.
 */
using EntitySpaces.Interfaces;

namespace Evvinia.CEApp
{
    class DALUtils
    {
        private const string ConnectionName = "SqlCe";
        private const string DataProvider = "EntitySpaces.SqlServerCeProvider.CF";
        private const string MetadataKey = "esDefault";
        private const string DatabaseVersion = "2005";

        public static void Connect(string connectionString)
        {
            esConnectionElement baseConnection = new esConnectionElement
                {
                    Name = ConnectionName,
                    ConnectionString = connectionString,
                    Provider = DataProvider,
                    ProviderClass = "DataProvider",
                    SqlAccessType = esSqlAccessType.DynamicSQL,
                    ProviderMetadataKey = MetadataKey,
                    DatabaseVersion = DatabaseVersion
                };
            esConfigSettings.ConnectionInfo.Connections.Add(baseConnection);
            // Default names the entry added just above, so it must come after the Add; calling
            // Connect again adds another entry under the same name.
            esConfigSettings.ConnectionInfo.Default = ConnectionName;
        }
    }
}
