using System;
using System.Linq;
using BraneRio;
using Evvinia.CEApp;
using Evvinia.CEApp.HHT;
using Evvinia.CEApp.Synchronisation;
using Evvinia.Synchronization.Client;
using Xunit;

namespace IM2.Tests
{
	[Collection("Program")]
	public class SyncTests
	{
		private readonly ProgramFixture program;

		public SyncTests(ProgramFixture program)
		{
			this.program = program;
		}

		[Fact]
		public void ReferenceSyncFillsTheDeviceWithTheServersRowsAndAnEventRecordedOnTheDeviceArrivesAtTheServer()
		{
			ServerStandIn server = program.Server;

			ISyncProfile reference = DeviceSync.Synchronise("Reference");
			Assert.True(reference.SchemaExists());
			foreach (string table in reference.GetTableNames())
				Assert.Equal(Convert.ToInt32(server.Scalar("SELECT COUNT(*) FROM " + table)), DeviceSync.Count("SELECT COUNT(*) FROM " + table));
			Assert.Equal(new object[] { "DEPOT1", "DEPOT2" },
				Evvinia.Synchronization.Client.SyncSchema.ExecuteSingleColumn("SELECT SiteID FROM V_Sites ORDER BY SiteID").ToArray());

			// C_Events is an upload table of the Notifications profile: its first sync creates it, the next one sends the row.
			DeviceSync.Synchronise("Notifications");
			string text = "sync test " + Guid.NewGuid();
			var recorded = new CEvents
			{
				Id = Guid.NewGuid(),
				SerialNo = Hardware.Instance.Device.ESN,
				EventType = "SyncTest",
				EventTime = DateTime.UtcNow,
				EventPointType = "I",
				EventText = text,
			};
			recorded.Save();
			// Saving alone must not send the row to the server.
			Assert.Equal(0, Convert.ToInt32(server.Scalar("SELECT COUNT(*) FROM C_Events WHERE EventText = @p0", text)));

			DeviceSync.Synchronise("Notifications");
			Assert.Equal(1, Convert.ToInt32(server.Scalar("SELECT COUNT(*) FROM C_Events WHERE EventText = @p0 AND SerialNo = @p1 AND EventType = 'SyncTest'", text, recorded.SerialNo)));
			// The ID must survive the upload, proving that the server row is the device's record
			// and not a copy made elsewhere.
			Assert.Equal(recorded.Id, Guid.Parse(Convert.ToString(server.Scalar("SELECT ID FROM C_Events WHERE EventText = @p0", text))));
		}
	}
}
