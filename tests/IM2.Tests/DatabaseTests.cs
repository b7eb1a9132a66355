using System;
using System.Data;
using System.Data.SqlServerCe;
using System.IO;
using System.Linq;
using Evvinia.CEApp;
using Evvinia.CEApp.Database;
using Evvinia.CEApp.Synchronisation.CeSyncProvider;
using Evvinia.Synchronization.Client;
using Microsoft.Synchronization.Data;
using Xunit;

namespace IM2.Tests
{
	public class DatabaseTests : IDisposable
	{
		private readonly BaseConfigurationData savedConfig = Program.BaseConfig;
		private readonly FlashStrategy strategy;
		private IM2SyncProvider provider;

		public DatabaseTests()
		{
			// The program's base configuration, with a project code of its own so that the database is this test's alone.
			Program.BaseConfig = new BaseConfigurationData();
			Program.BaseConfig.Override("ProjectCode", "DBTEST");
			strategy = new FlashStrategy();
			File.Delete(strategy.DatabasePath);
		}

		public void Dispose()
		{
			if (provider != null) provider.Dispose();
			File.Delete(strategy.DatabasePath);
			Program.BaseConfig = savedConfig;
			if (Program.DatabaseStrategy != null && File.Exists(Program.DatabaseStrategy.DatabasePath))
			{
				// The started program's database again, for the data layer and the sync schema.
				Internal.CallStatic("Evvinia.CEApp.DALUtils", "Connect", Program.DatabaseStrategy.ConnectionString);
				Evvinia.Synchronization.Client.SyncSchema.Initialise(Program.DatabaseStrategy.ConnectionString);
			}
		}

		[Fact]
		public void FlashDatabaseFindsTrackedChangesAfterTheSentAnchorButNotRowsWrittenInASystemTransaction()
		{
			string created = null;
			strategy.OnCreateDatabase += cs => created = cs;
			strategy.Initialise();
			Assert.Equal(strategy.ConnectionString, created);
			Assert.True(File.Exists(strategy.DatabasePath));

			Internal.CallStatic("Evvinia.CEApp.DALUtils", "Connect", strategy.ConnectionString);
			Evvinia.Synchronization.Client.SyncSchema.Initialise(strategy.ConnectionString);
			provider = new IM2SyncProvider(strategy.ConnectionString);
			Assert.NotEqual(Guid.Empty, provider.ClientId);

			// M_User as the server describes it (a few of its columns), created and tracked as a sync does.
			var users = new DataTable("M_User");
			users.Columns.Add(Column("OperatingSiteID", typeof(string), "nvarchar", 50));
			users.Columns.Add(Column("UserID", typeof(string), "nvarchar", 50));
			users.Columns.Add(Column("UserName", typeof(string), "nvarchar", 100));
			users.PrimaryKey = new[] { users.Columns[0], users.Columns[1] };
			var schema = new Microsoft.Synchronization.Data.SyncSchema();
			schema.SchemaDataSet.Tables.Add(users);
			var group = new SyncGroup("Users");
			var session = new SyncSession();
			provider.BeginTransaction(session);
			var table = (SyncTable)Internal.New("Evvinia.Synchronization.Client.M_UserSyncTable", group);
			table.CreationOption = TableCreationOption.CreateNewTableOrFail;	// a new database (SyncSchema's table cache is the process's)
			provider.CreateSchema(table, schema);
			provider.EndTransaction(true, session);

			// Rows from the server are written in a system transaction: they are never changes to send.
			var download = new DataSet();
			DataTable rows = users.Clone();
			rows.Rows.Add("DEPOT1", "DRV1", "Dave Driver");
			rows.Rows.Add("DEPOT1", "DRV2", "Dana Driver");
			download.Tables.Add(rows);
			var received = new SyncGroupMetadata { GroupName = "Users", NewAnchor = new SyncAnchor(BitConverter.GetBytes(1L)) };
			received.TablesMetadata.Add(new SyncTableMetadata("M_User") { SyncDirection = SyncDirection.DownloadOnly });
			provider.ApplyChanges(received, download, session);
			Assert.Equal(2, Convert.ToInt32(Evvinia.Synchronization.Client.SyncSchema.ExecuteScalar("SELECT COUNT(*) FROM M_User")));

			SyncContext first = provider.GetChanges("M_User");
			Assert.Equal(0, ChangedRows(first).Count());
			provider.SetTableSentAnchor("M_User", first.NewAnchor);

			// Changes made on the device after the sent anchor are found: an update and an insert.
			Evvinia.Synchronization.Client.SyncSchema.ExecuteNonQuery("UPDATE M_User SET UserName = @name WHERE UserID = @id",
				new SqlCeParameter("@name", "David Driver"), new SqlCeParameter("@id", "DRV1"));
			Evvinia.Synchronization.Client.SyncSchema.ExecuteNonQuery("INSERT INTO M_User (OperatingSiteID, UserID, UserName) VALUES ('DEPOT1', 'SUP1', 'Sam Supervisor')");

			SyncContext second = provider.GetChanges("M_User");
			var changed = ChangedRows(second).ToDictionary(r => (string)r["UserID"]);
			Assert.Equal(new[] { "DRV1", "SUP1" }, changed.Keys.OrderBy(k => k));
			Assert.Equal(DataRowState.Modified, changed["DRV1"].RowState);
			Assert.Equal("David Driver", changed["DRV1"]["UserName"]);
			Assert.Equal(DataRowState.Added, changed["SUP1"].RowState);
			Assert.False(second.DataSet.Tables["M_User"].Columns.Contains("__sysChangeTxBsn"));

			// Once sent, they are not found again.
			provider.SetTableSentAnchor("M_User", second.NewAnchor);
			Assert.Equal(0, ChangedRows(provider.GetChanges("M_User")).Count());
		}

		private static DataColumn Column(string name, Type type, string providerType, int maxLength)
		{
			var column = new DataColumn(name, type) { MaxLength = maxLength };
			column.ExtendedProperties["ProviderDataType"] = providerType;
			return column;
		}

		private static System.Collections.Generic.IEnumerable<DataRow> ChangedRows(SyncContext context)
		{
			return context.DataSet.Tables.Cast<DataTable>().SelectMany(t => t.Rows.Cast<DataRow>());
		}
	}
}
