/*
 * Assigns each item a decimal display order that follows the delivery sequence of its job. The
 * factory reads "OrderType" from a configuration group and returns either a delivery generator,
 * ascending or reversed, or a generator that gives every item 0. The delivery generator fills its
 * whole lookup once, in its constructor, by joining item rows to tasks that unload ("OFF") and
 * mapping each task's job to that job's actual sequence.
 */
namespace Evvinia.CEApp.Processes.LoadBase
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using Evvinia.CEApp.Processes.ItemIdentification;
	using Evvinia.Utils;
	using BraneRio;

	/// <summary>
	/// Generator for ascending or descending sort order based on task sequence.
	/// NB Sort order only applies to items included in the current job.
	/// </summary>
	internal class LoadDeliveryOrderGenerator : IDisplayOrderGenerator
	{
		private readonly IDictionary<string, decimal> itemOrder = new DefaultingDictionary<string, decimal>();
		private readonly bool descending;
		private readonly IEntityCache<STaskType> taskTypeCache = Program.EntityCacheManager.GetCache<STaskType>();

		internal LoadDeliveryOrderGenerator(bool descending, IEnumerable<string> itemIds)
		{
			this.descending = descending;
			LoadItemOrders(itemIds);
		}

		private void LoadItemOrders(IEnumerable<string> itemIdsRaw)
		{
			// The IDs are copied to an array once, so a deferred sequence is enumerated only once,
			// for both the emptiness check and the query filter.
			var itemIds = itemIdsRaw.ToArray();
			// With no items, or before job status data has loaded, nothing is recorded.
			if (itemIds.Length == 0 ||
			    !AppWide.JobStatusHelper.Loaded)
			{
				return;
			}

			// ToDictionary throws if two job entries share an InternalJobID.
			var jobOrders = AppWide.JobStatusHelper.JobData.ToDictionary(
				jd => jd.InternalJobID,
				jd => jd.ActualJobSequence);

			var offTasks =
				from tt in taskTypeCache
				where tt.Direction == "OFF"
				select tt.TaskTypeID;

			var taskQuery = new MTaskDataQuery("mt");
			var itemQuery = new MItemDataQuery("id");

			taskQuery
				.Select(taskQuery.InternalJobID, itemQuery.ItemID)
				.InnerJoin(itemQuery).On(itemQuery.InternalTaskID == taskQuery.InternalTaskID)
				.Where(taskQuery.TaskType.In(offTasks.ToArray()))
				.Where(itemQuery.ItemID.In(itemIds.ToArray()));

			using (var collection = new MTaskDataCollection())
			{
				collection.Load(taskQuery);
				foreach (var taskData in collection)
				{
					string itemId = taskData.GetValue<string>("ItemID");
					string jobId = taskData.InternalJobID;

					decimal jobOrder;

					// A job missing from the status data leaves jobOrder at 0.
					jobOrders.TryGetValue(jobId, out jobOrder);

					// Negating reverses the order: sequences 3 and 5 become -3 and -5, so an
					// ascending sort shows the job with sequence 5 first. A later row for the same
					// item overwrites an earlier one.
					itemOrder[itemId] = descending ? -jobOrder : jobOrder;
				}
			}
		}

		#region IDisplayOrderGenerator Members

		public decimal DisplayOrder(string itemId)
		{
			return itemOrder[itemId];
		}

		#endregion
	}

	internal class ItemDisplayOrderGeneratorFactory
	{
		private readonly string orderType;

		internal ItemDisplayOrderGeneratorFactory(ConfigurationLoader.GroupName configGroup)
		{
			var configLoader = new ConfigurationLoader(configGroup);
			orderType = configLoader["OrderType"] ?? string.Empty;
		}

		internal IDisplayOrderGenerator MakeGenerator(IEnumerable<string> itemIds)
		{
			// Matching ignores case, so "DeliveryReverse" selects the reversed generator.
			switch (orderType.ToLower())
			{
				case "delivery":
					return new LoadDeliveryOrderGenerator(false, itemIds);
				case "deliveryreverse":
					return new LoadDeliveryOrderGenerator(true, itemIds);
			}
			// An unset or unrecognised OrderType falls through to here, and every item gets order
			// 0.
			return new NullOrderGenerator();
		}

		private class NullOrderGenerator : IDisplayOrderGenerator
		{

			public decimal DisplayOrder(string itemid)
			{
				return 0;
			}

		}
	}
}
