using System;
using System.Threading;
using Evvinia.Synchronization.Client;
using Xunit;

namespace IM2.Tests
{
	/// <summary>Runs a sync profile of the started program, as its sync queue does, once the queue is idle.</summary>
	internal static class DeviceSync
	{
		public static ISyncProfile Synchronise(string profileName, SyncFilter filter = null)
		{
			ISyncProfile profile = IM2SyncManager.GetProfile(SyncProfiles.Lookup(profileName));
			DateTime deadline = DateTime.UtcNow.AddSeconds(60);
			while (!IM2SyncManager.TryWhileNotSynchronising(() =>
			{
				if (filter != null)
					profile.SetNextFilter(filter);
				profile.Synchronise();
			}))
			{
				Assert.True(DateTime.UtcNow < deadline, "the sync queue stayed busy");
				Thread.Sleep(100);
			}
			return profile;
		}

		public static int Count(string sql)
		{
			return Convert.ToInt32(Evvinia.Synchronization.Client.SyncSchema.ExecuteScalar(sql));
		}
	}
}
