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

		/// <summary>
		/// Waits until the sync queue has run every profile queued (a driver goes on once the screens show the syncs done):
		/// a run entered while the clear-out of the last one still syncs would race it.
		/// </summary>
		public static void WaitForQueue()
		{
			var flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Instance;
			object queue = typeof(IM2SyncManager).GetField("queue", flags).GetValue(null);
			object queued = queue.GetType().GetField("internalQueue", flags).GetValue(queue);
			System.Reflection.PropertyInfo isEmpty = queued.GetType().GetProperty("IsEmpty");
			DateTime deadline = DateTime.UtcNow.AddSeconds(60);
			bool empty = false;
			while (!IM2SyncManager.TryWhileNotSynchronising(() => { lock (queued) empty = (bool)isEmpty.GetValue(queued); }) || !empty)
			{
				Assert.True(DateTime.UtcNow < deadline, "the sync queue stayed busy");
				Thread.Sleep(100);
			}
		}

		public static int Count(string sql)
		{
			return Convert.ToInt32(Evvinia.Synchronization.Client.SyncSchema.ExecuteScalar(sql));
		}
	}
}
