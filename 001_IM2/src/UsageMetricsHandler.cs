/*
 * Counts how often parts of the app are used and writes those counts to the metrics table once an
 * hour. Static IncrementCount overloads fill in defaults and funnel into one private overload.
 * That overload records a short description of the call in a per-group recent-usage list. When
 * metrics are enabled, it also adds the quantity to an in-memory metric row for the current user,
 * site, group, subgroup, key and context. An instance acts as a timer: on each top-of-hour tick it
 * swaps out the pending rows, adds a memory reading, and saves them on a background thread. The
 * recent-usage lists are exposed through AddContext and LastUsage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BraneRio;
using System.Threading;
using log4net;
using System.Data.SqlServerCe;
using Evvinia.Synchronization.Client;
using Evvinia.CEApp.Communications;
using Evvinia.CEApp.HHT;
using Evvinia.CEApp.ProcessControl;
using static Evvinia.CEApp.Processes.UserActivity;
using Microsoft.Synchronization.Data;
using SyncSchema = Evvinia.Synchronization.Client.SyncSchema;

namespace Evvinia.CEApp.AppWide
{
	public class UsageMetricsHandler : TimerHandler
	{
		/// <summary>
		/// Group used by every public overload except the process and sync ones, which pass their
		/// own groups.
		/// </summary>
		private const string UsageMetricGroup = "AppUsage";
		/// <summary>
		/// Each group's recent-usage list keeps at most this many entries; the oldest is dropped
		/// first.
		/// </summary>
		private const int maxContext = 5;

		/// <summary>
		/// Pending metric rows for the current hour, shared by all callers; OnTick moves them out
		/// and empties the list.
		/// </summary>
		private static List<ZHHTMetrics> usageMetrics = new List<ZHHTMetrics>();
		/// <summary>
		/// Gates whether counts are added to usageMetrics; read from the EnableUsageMetrics
		/// setting, defaulting to false, and re-read on each tick.
		/// </summary>
		private static bool allowAccess = false;
		/// <summary>
		/// Per metric group, recent usage descriptions keyed by UTC timestamp, which SortedList
		/// keeps in ascending order.
		/// </summary>
		private static Dictionary<string, SortedList<DateTime, string>> mostRecentContext = new Dictionary<string, SortedList<DateTime, string>>();

		private static string usageSubGroup;

		/// <summary>
		/// Gets or sets a key which can group different metrics together, if provided as the SubGroup part of the metrics key
		/// </summary>
		public static string UsageSubGroup { get { return usageSubGroup; } set { usageSubGroup = value; } }

		/// <summary>
		/// Increments a usage metric for the specified key, using the existing value in the database as a baseline
		/// </summary>
		/// <param name="key">The key or category for which to increase the usage metric</param>
		public static void IncrementCount(string key)
		{
			// Uses the shared UsageSubGroup; if that is null or empty, the count is not kept (see
			// the private overload), though the recent-usage entry still is.
			IncrementCount(UsageSubGroup, key);
		}

		/// <summary>
		/// Increments a usage metric for the specified key, using the existing value in the database as a baseline
		/// </summary>
		/// <param name="key">The key or category for which to increase the usage metric</param>
		public static void IncrementCount(string key, int quantity)
		{
			// When the universal scope is on, it is recorded as the metric's context, so counts
			// under different scopes become separate rows.
			if (Program.AppEntryPoint.UniversalScopeEnabled)
			{
                IncrementCount(UsageMetricGroup, UsageSubGroup, key, Program.AppEntryPoint.UniversalScope, quantity);
			}
			else
			{
                IncrementCount(UsageMetricGroup, UsageSubGroup, key, null, quantity);
			}
		}

		/// <summary>
		/// Increments a usage metric for the specified key, using the existing value in the database as a baseline
		/// </summary>
		/// <param name="key">The key or category for which to increase the usage metric</param>
		/// <param name="context">Any variable-bound information which should also be recorded about the usage</param>
		public static void IncrementCount(string key, Context context)
		{
			IncrementCount(UsageSubGroup, key, context);
		}

		/// <summary>
		/// Increments a usage metric for the specified key, using the existing value in the database as a baseline
		/// </summary>
		/// <param name="subGroup">The key under which to count independently the subsequent count or category</param>
		/// <param name="key">The key or category for which to increase the usage metric</param>
		public static void IncrementCount(string subGroup, string key)
		{
            // Same scope choice as the quantity overload, but it goes through the three-argument
            // overload with a quantity of 1.
            if (Program.AppEntryPoint.UniversalScopeEnabled)
            {
                IncrementCount(subGroup, key, Program.AppEntryPoint.UniversalScope);
            }
            else
            {
                IncrementCount(subGroup, key, null);
            }
		}

		internal static void IncrementCount(IProcessObserver process, string branchName, string resultText)
		{
			// Processes of this controller type are not counted here.
			if (!(process is CEApp.Process.SimpleSentryProcessController))
			{
				// Possible that type may not provide MenuController but instead a SendResult method.
				Type testType = process.GetType().BaseType;
                // A generic base type is reduced to its open definition so it can be compared
                // against MenuControllerProcessBase<>.
                var type = (testType.IsGenericType) ? testType.GetGenericTypeDefinition() : testType;
				// Processes deriving directly from the menu controller base are skipped; the rest
				// are counted under AppProcesses, keyed by their type name and branch, with the
				// result text in the context.
				if (type != typeof(CEApp.Processes.MenuControllerProcessBase<>))
				{
					Context context = new Context();
					context.Add("result", resultText);
                    if (Program.AppEntryPoint.UniversalScopeEnabled)
					{
                        context.Merge(Program.AppEntryPoint.UniversalScope);
					}
					IncrementCount("AppProcesses", process.GetType().Name, branchName, context);
				}
			}
		}

        /// <summary>
        /// Counts sync traffic by byte volume rather than by calls, with the sync group name as the
        /// subgroup and no context.
        /// </summary>
        internal static void IncrementCount(SyncGroupMetadata syncGroup, bool dataReceived, int dataLength)
        {
            var key = "BytesSent";
            if (dataReceived) key = "BytesReceived";
            IncrementCount("Sync", syncGroup.GroupName, key, null, dataLength);
        }

		public static void IncrementCount(string subGroup, string key, Context context)
		{
			IncrementCount(UsageMetricGroup, subGroup, key, context, 1);
		}

		private static void IncrementCount(string group, string subGroup, string key, Context context)
		{
			IncrementCount(group, subGroup, key, context, 1);
		}

		private static void IncrementCount(string group, string subGroup, string key, Context context, int quantity)
		{
            // Runs before the access check, so recent-usage history is kept even when metrics are
            // disabled or the subgroup is empty.
            StoreMostRecentUsage(group, subGroup, key, context);
            // Counting needs both the setting and a non-empty subgroup.
            if (allowAccess && !String.IsNullOrEmpty(subGroup))
            {
                string userID = null;
                if (Evvinia.CEApp.Processes.UserActivity.UserAPI.PrimaryUser != null)
                {
                    userID = Evvinia.CEApp.Processes.UserActivity.UserAPI.PrimaryUser.UserID;
                }
                // Rows match on user, site, group, subgroup, key and the serialized context XML;
                // MetricDate is not compared, since the list is emptied every hour.
                var existing = usageMetrics.FirstOrDefault(item =>
                    (item.UserID == userID &&
                    item.OperatingSiteID == Program.BaseConfig.ActiveSettings.OperatingSite &&
                    item.MetricGroup == group &&
                    item.Context == (context != null ? context.ToXmlString(false) : null) &&
                    item.MetricSubGroup == subGroup &&
                    item.MetricKey == key));
                if (existing == null)
                {
                    var newMetric = new ZHHTMetrics()
                    {
                        Id = Guid.NewGuid(),
                        SerialNo = Hardware.Instance.Device.ESN,
                        OperatingSiteID = Program.BaseConfig.ActiveSettings.OperatingSite,
                        UserID = userID,
                        MetricDate = new DateTime(DateTime.UtcNow.Ticks - (DateTime.UtcNow.Ticks % TimeSpan.TicksPerHour)),
                        MetricGroup = group,
                        MetricSubGroup = subGroup,
                        MetricKey = key,
                        MetricValue = quantity,
                        Context = context != null ? context.ToXmlString(false) : null
                    };
                    usageMetrics.Add(newMetric);
                }
                else
                {
                    // A matching row just grows by the quantity, for example 1 per call or a byte
                    // count for sync.
                    existing.MetricValue += quantity;
                }
            }
        }

        private static void StoreMostRecentUsage(string group, string subGroup, string key, Context context)
        {
            if (!mostRecentContext.ContainsKey(group))
            {
                mostRecentContext.Add(group, new SortedList<DateTime, string>());
            }
            var targetContext = mostRecentContext[group];
            // Makes room before adding, so the list never exceeds maxContext entries.
            if (targetContext.Count >= maxContext)
            {
                targetContext.RemoveAt(0);
            }
            DateTime now = Clock.UtcNowAnachronicMilliseconds;
            if (targetContext.Count > 0)
            {
                DateTime maxDate = targetContext.Keys.Max();
                if (now < maxDate) now.AddSeconds(1);
            }
            // If the timestamp is already a key, this call's description is not recorded.
            if(!targetContext.ContainsKey(now))
            {
                string additional = string.Empty;
                if (context != null)
                {
                    additional = context.ToString(false);
                }
                if (string.IsNullOrEmpty(additional))
                {
                    targetContext.Add(now, string.Format("{0} - {1}", subGroup, key));
                }
                else
                {
                    targetContext.Add(now, string.Format("{0} - {1} : {2}", subGroup, key, additional));
                }
            }
        }

		/// <summary>
		/// The constructor replaces the base interval with the time until the next UTC hour. At
		/// 14:37:12.500 that gives 1,367,500 ms, so the first tick lands on 15:00. It also reads
		/// the setting and hooks OnTick.
		/// </summary>
		public UsageMetricsHandler() : base ("AppUsageMetricsHandler", 1000, false)
		{
			Interval = Convert.ToInt32((new DateTime(DateTime.UtcNow.Ticks - (DateTime.UtcNow.Ticks % TimeSpan.TicksPerHour)).AddHours(1) - DateTime.UtcNow).TotalMilliseconds);
			Enabled = true;
			ConfigurationLoader appConfig = new ConfigurationLoader(ConfigurationLoader.GroupName.Config);
			allowAccess = appConfig.BoolConfigValue("EnableUsageMetrics", false);
			Tick += new TimerHandlerDelegate(OnTick);
		}

		private void OnTick(TimerHandlerEventArgs args)
		{
			// The timer stays off while the pending rows are swapped out and the next interval is
			// computed.
			Enabled = false;
			var appConfig = new ConfigurationLoader(ConfigurationLoader.GroupName.Config);
            var saveMetrics = new List<ZHHTMetrics>();
			// Counting is off while the pending rows are copied and cleared, then set again from
			// the current setting.
			allowAccess = false;
			saveMetrics.AddRange(usageMetrics);
			usageMetrics.Clear();
			allowAccess = appConfig.BoolConfigValue("EnableUsageMetrics", false);
            
            if (saveMetrics.Count > 0)
            {
                string owner = Evvinia.CEApp.Processes.UserActivity.UserAPI.PrimaryUser == null ? null : Evvinia.CEApp.Processes.UserActivity.UserAPI.PrimaryUser.UserID;
                // Adds a reading of managed heap size in KB, dated like the first pending row and
                // with an empty subgroup.
                var memTracker = new ZHHTMetrics()
                {
                    Id = Guid.NewGuid(),
                    SerialNo = Hardware.Instance.Device.ESN,
                    OperatingSiteID = Program.BaseConfig.ActiveSettings.OperatingSite,
                    UserID = owner,
                    MetricGroup = UsageMetricGroup,
                    MetricSubGroup = string.Empty,
                    MetricDate = saveMetrics[0].MetricDate,
                    MetricKey = "UsedMemoryKb",
                    MetricValue = (int)(GC.GetTotalMemory(false) / 1024)
                };
                saveMetrics.Add(memTracker);

                // Saving runs on a below-normal-priority thread so the tick returns without
                // waiting on the database. The thread gets its own list, so new counts go into the
                // emptied shared list.
                ThreadStart bgKickoff = () => { 
                    backgroundSave(saveMetrics); 
                };
                new Thread(bgKickoff)
                {
                    Name = "UsageMetricsHourlySave",
                    Priority = ThreadPriority.BelowNormal
                }.Start();
            }

			// Works out the next top of the hour again on each tick, so the interval does not
			// drift over time.
			DateTime oneHourFromCurrentPulse = new DateTime(DateTime.UtcNow.Ticks - (DateTime.UtcNow.Ticks % TimeSpan.TicksPerHour)).AddHours(1);
			Interval = Convert.ToInt32((oneHourFromCurrentPulse - DateTime.UtcNow).TotalMilliseconds);
			Enabled = true;
		}

        private void backgroundSave(List<ZHHTMetrics> currentMetrics)
        {
            try
            {
                // Nothing is saved if the metrics table does not exist yet; those rows are
                // dropped.
                if (SyncSchema.TableExists("Z_HHTMetrics"))
                {
                    foreach (var metric in currentMetrics)
                    {
                        metric.Save();
                    }
                    if (currentMetrics.Count > 0)
                    {
                        // After the rows are saved, an instant event is recorded with the
                        // universal scope.
                        EventRecording.Instant(IM2.MAIN.Events.Instant.UsageMetricsSaved,
                            new EventData("UsageMetricsSaved"),
                            Program.AppEntryPoint.UniversalScope);
                    }
                }
            }
            catch (SqlCeException)
            {
                //Don't log an error for this, since we haven't synced down the tables.
                //we're saving usage metrics for the next time, collecting them for the upload.
            }
        }

        /// <summary>
        /// Adds one entry per metric group, named "Recent" plus the group name, such as
        /// RecentAppUsage. Its value lists that group's stored descriptions, newest first, one per
        /// CRLF-separated line, each prefixed with its timestamp.
        /// </summary>
        internal static void AddContext(Context exceptionContext)
        {
            foreach (string key in mostRecentContext.Keys)
            {
                var sortedContext = mostRecentContext[key];
                string dateOrdered = string.Join("\r\n",
                    (from item in sortedContext.OrderByDescending(entry => entry.Key)
                    select item.Key.ToString("yyyy-MM-dd HH:mm:ss ") + item.Value).ToArray());

                exceptionContext.Add("Recent" + key, dateOrdered);
            }
        }

        internal static DateTime LastUsage
        {
            get
            {
                // When no usage has been stored yet, DateTime.MinValue is returned.
                if (mostRecentContext == null || mostRecentContext.Count == 0) return DateTime.MinValue;
                // Otherwise returns the latest timestamp across all groups' recent-usage lists.
                return mostRecentContext.Values.SelectMany(item => from element in item.Keys select element).Max();
            }
        }
    }

}
