/*
 * Integration tests of the generated data layer against the client store that synchronisation
 * fills. Every test starts from rows the program's own synchronisation brings, then checks load,
 * filter and order results, and inserts, updates and deletes its own rows. Each test removes the
 * rows it adds, so the counts the next test sees match the synced data.
 */
using System;
using System.Linq;
using BraneRio;
using Evvinia.Synchronization.Client;
using Xunit;

namespace IM2.Tests
{
	[Collection("Program")]
	public class DataLayerTests
	{
		public DataLayerTests(ProgramFixture program)
		{
			// The tables and rows come as they do in the program: after the reference data, by synchronisation of the users
			// of the site and of a job set.
			Assert.True(program.WaitForStartupSync(TimeSpan.FromSeconds(90)), "start-up synchronisation not complete");
			DeviceSync.Synchronise("Users", new SyncFilter { { "OperatingSiteID", "DEPOT1" } });
			DeviceSync.Synchronise("JobSet", new SyncFilter { { "InternalJobSetID", "JS1001" } });
		}

		[Fact]
		public void UsersAreLoadedFilteredOrderedCountedInsertedUpdatedAndDeleted()
		{
			var query = new MUserQuery();
			// The expected result shows both conditions must hold: SUP1 drops out of DEPOT1's
			// users. Descending order on text puts DRV2 before DRV1.
			query.Where(query.OperatingSiteID == "DEPOT1", query.UserID != "SUP1");
			query.OrderBy(query.UserID.Descending);
			var users = new MUserCollection();
			Assert.True(users.Load(query));
			Assert.Equal(new[] { "DRV2", "DRV1" }, users.Select(u => u.UserID));
			Assert.Equal("Dana Driver", users.First().UserName);

			var added = new MUser { OperatingSiteID = "DEPOT1", UserID = "DRV7", Password = "x", UserName = "New Driver", FullManifest = "N" };
			added.Save();
			// The count of 4 is the three synced DEPOT1 users (SUP1, DRV1, DRV2) plus DRV7.
			Assert.Equal(4, CountUsers("DEPOT1"));

			var loaded = new MUser();
			Assert.True(loaded.LoadByPrimaryKey("DEPOT1", "DRV7"));
			Assert.Equal("New Driver", loaded.UserName);
			loaded.UserName = "Renamed Driver";
			loaded.Save();
			var reloaded = new MUser();
			Assert.True(reloaded.LoadByPrimaryKey("DEPOT1", "DRV7"));
			Assert.Equal("Renamed Driver", reloaded.UserName);

			// The delete brings the count back to 3, leaving the synced users as they were found.
			reloaded.MarkAsDeleted();
			reloaded.Save();
			Assert.False(new MUser().LoadByPrimaryKey("DEPOT1", "DRV7"));
			Assert.Equal(3, CountUsers("DEPOT1"));
		}

		[Fact]
		public void JobsOfAJobSetAreLoadedInOrderAndSavedThroughTheirCollection()
		{
			var query = new UJobDataQuery("uj");
			query.Where(query.InternalJobSetID == "JS1001");
			query.OrderBy(query.InternalJobID.Descending);
			var jobs = new UJobDataCollection();
			Assert.True(jobs.Load(query));
			// Descending text order puts "J26001" ahead of "J1003" because '2' follows '1' at the
			// second character, whatever the lengths.
			Assert.Equal(new[] { "J26001", "J26000", "J1003", "J1002", "J1001" }, jobs.Select(j => j.InternalJobID));
			Assert.All(jobs, j => Assert.Equal("N", j.JobStarted));

			UJobData added = jobs.AddNew();
			added.InternalJobID = "JT1";
			// The separate set JSTEST lets this row be counted and removed apart from the synced
			// JS1001 jobs.
			added.InternalJobSetID = "JSTEST";
			added.JobStarted = "N";
			jobs.Save();
			Assert.Equal(1, DeviceSync.Count("SELECT COUNT(*) FROM U_JobData WHERE InternalJobSetID = 'JSTEST'"));

			var mine = new UJobDataCollection();
			var mineQuery = new UJobDataQuery("uj");
			mineQuery.Where(mineQuery.InternalJobSetID == "JSTEST");
			Assert.True(mine.Load(mineQuery));
			mine.Single().JobStarted = "Y";
			mine.Save();
			Assert.Equal("Y", Evvinia.Synchronization.Client.SyncSchema.ExecuteScalar("SELECT JobStarted FROM U_JobData WHERE InternalJobID = 'JT1'"));

			mine.MarkAllAsDeleted();
			mine.Save();
			Assert.Equal(0, DeviceSync.Count("SELECT COUNT(*) FROM U_JobData WHERE InternalJobSetID = 'JSTEST'"));
			// JS1001 still holding five rows shows that the delete reached only the rows this
			// collection loaded.
			Assert.Equal(5, DeviceSync.Count("SELECT COUNT(*) FROM U_JobData WHERE InternalJobSetID = 'JS1001'"));
		}

		private static int CountUsers(string site)
		{
			var count = new MUserQuery();
			// CountAll makes the query return a count. The (int) cast unboxes, so it throws if
			// ExecuteScalar returns another numeric type, such as long.
			count.es.CountAll = true;
			count.Where(count.OperatingSiteID == site);
			return (int)count.ExecuteScalar();
		}
	}
}
