/*
 * Calls the device's DataSyncService for the Users group directly and checks that the server
 * filters M_User rows by operating site and returns only what changed after the anchor it is
 * given. Two DEPOT2 users are added to the server database, and full and then incremental changes
 * are read per site around an update and a delete. The DEPOT2 rows are removed again in finally.
 */
using System;
using System.Data;
using System.Linq;
using Evvinia.CEApp;
using Microsoft.Synchronization.Data;
using Xunit;

namespace IM2.Tests
{
	[Collection("Program")]
	public class ServerTests
	{
		private readonly ProgramFixture program;

		public ServerTests(ProgramFixture program)
		{
			this.program = program;
		}

		[Fact]
		public void GetChangesFiltersUsersByOperatingSiteAndSendsOnlyWhatChangedAfterTheAnchor()
		{
			// DEPOT2 has no users in the seed data: this test's own, so that the other tests' DEPOT1 stays as seeded.
			ServerStandIn server = program.Server;
			server.Execute("INSERT INTO M_User (OperatingSiteID, UserID, Password, UserName, FullManifest) VALUES ('DEPOT2', 'DRV8', 'x', 'Eve Driver', 'Y'), ('DEPOT2', 'DRV9', 'x', 'Finn Driver', 'Y')");
			try
			{
				object service = Internal.New("Evvinia.Synchronization.Client.DataSyncService", Program.BaseConfig.ActiveSettings.InternalSyncURL);

				// A null anchor asks for every row, so the three seeded DEPOT1 users come back,
				// each as an Added row.
				SyncContext depot1 = GetUsers(service, "DEPOT1", null);
				Assert.Equal(new[] { "DRV1", "DRV2", "SUP1" }, Rows(depot1).Select(r => (string)r["UserID"]).OrderBy(u => u));
				Assert.All(Rows(depot1), r => Assert.Equal(DataRowState.Added, r.RowState));
				Assert.Equal("Dave Driver", Rows(depot1).Single(r => (string)r["UserID"] == "DRV1")["UserName"]);

				SyncContext depot2 = GetUsers(service, "DEPOT2", null);
				Assert.Equal(new[] { "DRV8", "DRV9" }, Rows(depot2).Select(r => (string)r["UserID"]).OrderBy(u => u));
				// Passing the previous answer's NewAnchor asks only for later changes, and since
				// nothing changed, no rows come.
				SyncContext unchanged = GetUsers(service, "DEPOT2", depot2.NewAnchor);
				Assert.Empty(Rows(unchanged));

				server.Execute("UPDATE M_User SET UserName = 'Eve Smith' WHERE UserID = 'DRV8'");
				server.Execute("DELETE FROM M_User WHERE UserID = 'DRV9'");
				// One update and one delete since that anchor give exactly two rows: DRV8 as
				// Modified with its new name, and DRV9 as Deleted.
				DataRow[] changed = Rows(GetUsers(service, "DEPOT2", unchanged.NewAnchor)).ToArray();
				Assert.Equal(2, changed.Length);
				DataRow updated = changed.Single(r => r.RowState == DataRowState.Modified);
				Assert.Equal("DRV8", updated["UserID"]);
				Assert.Equal("Eve Smith", updated["UserName"]);
				DataRow deleted = changed.Single(r => r.RowState == DataRowState.Deleted);
				// A Deleted row's current values cannot be read, so its key and site are taken
				// from the Original version.
				Assert.Equal("DRV9", deleted["UserID", DataRowVersion.Original]);
				Assert.Equal("DEPOT2", deleted["OperatingSiteID", DataRowVersion.Original]);

				// The other site's changes are not DEPOT1's.
				Assert.Empty(Rows(GetUsers(service, "DEPOT1", depot1.NewAnchor)));
			}
			finally
			{
				// Runs even when an assertion fails, so that no DEPOT2 user stays behind for the
				// other tests that use this server.
				server.Execute("DELETE FROM M_User WHERE OperatingSiteID = 'DEPOT2'");
			}
		}

		private static SyncContext GetUsers(object service, string site, SyncAnchor anchor)
		{
			var group = new SyncGroupMetadata { GroupName = "Users" };
			group.TablesMetadata.Add(new SyncTableMetadata("M_User") { SyncDirection = SyncDirection.DownloadOnly, LastReceivedAnchor = anchor });
			var session = new SyncSession { ClientId = Guid.NewGuid() };
			// Both filter parameters are what the server narrows M_User by, and between calls only
			// the site differs.
			session.SyncParameters.Add("@ProjectCode_Filter", Program.BaseConfig.ProjectCode);
			session.SyncParameters.Add("@OperatingSiteID_Filter", site);
			// the service call itself (GetChanges2), as DataSyncService.GetChanges makes it: GetChanges would also raise the
			// program's Sync.GotChanges event, and the sync controls would wait for a Users sync that never started
			object[] args = { group, session, null };
			var context = (SyncContext)Internal.Call(service, "GetChanges2", args);
			// The reflected call writes the changes as serialised bytes into args[2], and these
			// are deserialised into the context's DataSet, which Rows reads.
			context.DataSet = (DataSet)new CompactFormatter.CompactFormatterPlus().Deserialize(new System.IO.MemoryStream((byte[])args[2]));
			return context;
		}

		private static System.Collections.Generic.IEnumerable<DataRow> Rows(SyncContext context)
		{
			// Flattens every table of the answer into one sequence of rows, with deleted rows
			// included.
			return context.DataSet.Tables.Cast<DataTable>().SelectMany(t => t.Rows.Cast<DataRow>());
		}
	}
}
