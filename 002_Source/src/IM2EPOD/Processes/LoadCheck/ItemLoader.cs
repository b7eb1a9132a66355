/*
 * Reads load items from the database and presents them through a common LoadItemBase shape,
 * grouped by Identity in a LoadItemDictionary. LoadQuery builds raw SQL over the current captured
 * job, task and item records, keeps only rows whose status code has the DONE behaviour (and also
 * ABSENT for deliveries), and wraps each row in a LoadItem. LoadReviewQuery loads inventory item
 * rows for one task and wraps them in LoadReviewItem. UndeliveredItemQuery only returns SQL text
 * that totals the quantity still to deliver for each item type and identifier.
 */
namespace Evvinia.CEApp.Processes.LoadBase
{
	using System.Collections.Generic;
	using System.Data;
	using System.Linq;
	using System.Text;
	using Evvinia.CEApp.Processes.ItemIdentification;
	using Evvinia.Utils;
	using BraneRio;

	/// <summary>
	/// Represents load details read from the database
	/// </summary>
	internal abstract class LoadItemBase
	{
		/// <summary>
		/// Grouping key used by LoadItemDictionary.
		/// </summary>
		internal string Identity { get; set; }
		internal abstract string InternalItemId { get; }
		internal abstract string ItemId { get; }
		internal abstract string DisplayedItemId { get; }
		internal abstract string ItemType { get; }
		internal abstract MatchMode LoadMatchMode { get; }
		internal abstract string LoadStatus { get; }
		internal abstract string Uom { get; }
		internal abstract string DataEntryMechanism { get; }
		internal abstract double ActualQuantity { get; }
		internal abstract string Consignor { get; }
		internal abstract bool SignatureRequired { get; }
		internal abstract string AdditionalItemInformation { get; }
		internal abstract IEnumerable<string> ItemIdentifierTypes { get; } 
	}

	/// <summary>
	/// Represents load details read from the current capture tables
	/// </summary>
	internal class LoadItem : LoadItemBase
	{
		private readonly MItemData item;

		static readonly IEntityCache<SItemType> ItemTypeCache = Program.EntityCacheManager.GetCache<SItemType>();

		internal LoadItem(MItemData item)
		{
			this.item = item;
			// For example, ActualItemID "123" and PrimaryIdentifierType "BC" give "123-BC". A null
			// ActualItemID is formatted as empty text, which gives "-BC".
			Identity = string.Format("{0}-{1}", item.ActualItemID, item.PrimaryIdentifierType);
		}

		internal override string InternalItemId
		{
			get { return item.InternalItemID; }
		}

		internal override string ItemId
		{
			get
			{
				// ActualItemID comes from the LEFT JOIN on C_IndividualItem, so it is null when no
				// individual item was captured; the master ItemID is used instead.
				string itemId = item.GetValue<string>("ActualItemID");
				if (string.IsNullOrEmpty(itemId))
				{
					itemId = item.ItemID;
				}
				return itemId;
			}
		}

		internal override string DisplayedItemId
		{
			get
			{
				// When identifiers are masked, the captured or master ID is shown instead of the
				// stored display ID.
				if (item.ItemIDMatchMode.HasMaskedIdentifiers)
				{
					return ItemId;
				}
				return item.DisplayedItemID;
			}
		}

		internal override string ItemType
		{
			get { return item.ItemType; }
		}

		internal override MatchMode LoadMatchMode
		{
			get
			{
				// Flexible mode is resolved from how the item was captured: mechanism "Q" gives
				// Described and anything else gives Serialised. Masked modes are always treated as
				// Serialised.
				MatchMode matchMode = item.ItemIDMatchMode;
				if (matchMode == MatchMode.Flexible)
				{
					matchMode = DataEntryMechanism == "Q"
					            	? MatchMode.Described
					            	: MatchMode.Serialised;
				}
				else if (matchMode.HasMaskedIdentifiers)
				{
					return MatchMode.Serialised;
				}
				return matchMode;
			}
		}

		internal override string LoadStatus
		{
			get { return string.Empty; }
		}

		internal override string Uom
		{
			get { return ItemTypeCache[item.ItemType].Uom; }
		}

		internal override string DataEntryMechanism
		{
			get { return item.GetValue<string>("DataEntryMechanism"); }
		}

		private bool IsQuantityPerItem
		{
			get { return LoadMatchMode.CanEditQuantity; }
		}

		internal override double ActualQuantity
		{
			// The captured StatusQuantity is used only when the resolved match mode allows
			// quantity editing; otherwise each row counts as one item.
			get { return IsQuantityPerItem ? item.GetValue<int>("StatusQuantity") : 1; }
		}

		internal override string Consignor
		{
			get { return item.ConsignorName; }
		}


		internal override string AdditionalItemInformation
		{
			get { return item.AdditionalItemInformation; }
		}

		internal override IEnumerable<string> ItemIdentifierTypes
		{
			get
			{
				// Primary comes before secondary, and null or empty types are skipped, so the list
				// can be empty.
				var result = new List<string>();
				if (!string.IsNullOrEmpty(item.PrimaryIdentifierType))
				{
					result.Add(item.PrimaryIdentifierType);
				}
				if (!string.IsNullOrEmpty(item.SecondaryIdentifierType))
				{
					result.Add(item.SecondaryIdentifierType);
				}
				return result;
			}
		}

		internal override bool SignatureRequired
		{
			// Only "Y", in either case, means a signature is required; null, empty and other
			// values mean none.
			get { return !string.IsNullOrEmpty(item.SignatureRequired) && item.SignatureRequired.ToUpper() == "Y"; }
		}

		internal string OriginalStatus
		{
			// Status code of the captured status-quantity row, which ToDictionary checks against
			// the accepted codes.
			get { return item.GetValue<string>("ItemStatus"); }
		}
	}

	/// <summary>
	/// Groups items by Identity, keeping input order within each list, so rows that share an
	/// identity end up in one list.
	/// </summary>
	internal class LoadItemDictionary : Dictionary<string, IList<LoadItemBase>>
	{
		internal LoadItemDictionary(IEnumerable<LoadItemBase> itemCollection)
		{
			foreach (var item in itemCollection)
			{
				string name = item.Identity;
				IList<LoadItemBase> items;
				if (!TryGetValue(name, out items))
				{
					items = new List<LoadItemBase>();
					this[name] = items;
				}
				items.Add(item);
			}
		}
	}

	internal static class LoadQuery
	{
		private static readonly IEntityCache<STaskType> TaskTypeCache = Program.EntityCacheManager.GetCache<STaskType>();

		/// <summary>
		/// Items on loading ("ON") tasks whose status code counts as done.
		/// </summary>
		internal static LoadItemDictionary NewLoadedItemQuery()
		{
			var entityQuery = NewItemQuery("ON");
			return ToDictionary(entityQuery, false);
		}

		/// <summary>
		/// Items on unloading ("OFF") tasks whose status code counts as done or absent.
		/// </summary>
		internal static LoadItemDictionary DeliveredItems()
		{
			var entityQuery = NewItemQuery("OFF");
			return ToDictionary(entityQuery, true);
		}

		private static LoadItemDictionary ToDictionary(string entityQuery, bool includeAbsentItems)
		{
			var doneCodes = CodesLoader.Categories(ApplicableFunctions.ItemStatus)
				.Codes(code => code.Behaviours.Contains("DONE"));
			
			var codeIds = new Set<string>(doneCodes.Select(code => code.StatusCodeID));
			
			if(includeAbsentItems)
			{
				var absentCodes = CodesLoader.Categories(ApplicableFunctions.ItemStatus)
						.Codes(code => code.Behaviours.Contains("ABSENT"));
				codeIds.AddRange(absentCodes.Select(code => code.StatusCodeID));
			}

			// Select and Where are deferred, so the rows are enumerated inside
			// LoadItemDictionary's constructor while the collection is still undisposed.
			using (var items = new MItemDataCollection())
			{
				// The SQL carries its values inline, so no parameters are passed.
				items.Load(entityQuery, new object[0]);
				var candidateItems = items.Select(mItem => new LoadItem(mItem));
				var loadedItems = candidateItems
					.Where(item => item.OriginalStatus != null && codeIds.Contains(item.OriginalStatus))
					.Cast<LoadItemBase>();
				return new LoadItemDictionary(loadedItems);
			}
		}

		/// <summary>
		/// Joining through each U_ table's CurrentCapturedRecordID keeps only the current captured
		/// record of each job, task and item. Only status rows with a positive quantity are
		/// returned.
		/// </summary>
		private static string NewItemQuery(string taskDirection)
		{
			var sb = new StringBuilder();
			sb.Append(
				@"SELECT MI.[InternalItemID]
	, MI.[DisplayedItemID]
	, MI.[ItemID]
	, MI.[ItemIDMatchMode]
	, MI.[ExpectedQuantity]
	, MI.[ItemType]
	, MI.[PrimaryIdentifierType]
	, MI.[SecondaryIdentifierType]
	, MI.[SignatureRequired]
	, CI.[DataEntryMechanism]
	, CISQ.[ItemStatus]
	, CISQ.[StatusQuantity]
	, CII.[ActualItemID]
FROM U_JobData UJ
INNER JOIN C_JobData CJ ON UJ.CurrentCapturedRecordID = CJ.ID
INNER JOIN C_TaskData CT ON CJ.ID = CT.JobCapturedID
INNER JOIN C_ItemData CI ON CT.ID = CI.TaskCapturedID

INNER JOIN [U_TaskData] UT ON UT.[CurrentCapturedRecordID] = CT.ID
INNER JOIN [U_ItemData] UI ON UI.[CurrentCapturedRecordID] = CI.ID

INNER JOIN [M_ItemData] MI ON MI.[InternalItemID] = CI.[InternalItemID]
INNER JOIN [M_TaskData] MT ON MT.[InternalTaskID] = CT.[InternalTaskID]

INNER JOIN [C_ItemStatusQuantity] CISQ ON CISQ.[CapturedItemID] = CI.[ID]
LEFT JOIN [C_IndividualItem] CII ON CII.[ItemStatusQuantityID] = CISQ.[ID]
WHERE CISQ.[StatusQuantity] > 0");

			var offTasks =
				from tt in TaskTypeCache
				where tt.Direction == taskDirection
				select tt.TaskTypeID;

			var candidateTasks = offTasks.ToArray();
			// Quotes are doubled and the trailing "null" absorbs the last comma; for task types A
			// and B this gives "IN ('A','B',null)". If no task type has the direction, no task
			// filter is added.
			if (candidateTasks.Any())
			{
				sb.Append("AND MT.TaskType IN (");
				foreach (string taskType in candidateTasks)
				{
					sb.Append("'");
					sb.Append(taskType.Replace("'", "''"));
					sb.Append("',");
				}
				sb.Append("null)");
			}

			return sb.ToString();
		}

		/// <summary>
		/// Remaining quantity is expected minus completed, where completed sums status quantities
		/// with DONE or ABSENT behaviour. For example, expected 10 and completed 4 gives
		/// ExpectedQuantity 6, while 10 and 10 fails the HAVING clause and drops the group. Master
		/// items with no captured record pass the WHERE clause through "CI.ID IS NULL".
		/// </summary>
		public static string UndeliveredItemQuery(IList<string> excludedItems)
		{
			var offTasks =
				from tt in TaskTypeCache
				where tt.Direction == "OFF"
				select tt.TaskTypeID;

			var sb = new StringBuilder();
			sb.Append(
				@"SELECT MI.DisplayedItemID
	,MI.ItemID
	,MI.ItemIDMatchMode
	,MI.ItemType
	,MI.PrimaryIdentifierType
	,MI.SecondaryIdentifierType
	,SUM(MI.ExpectedQuantity) - COALESCE(SUM(CISQ.CompletedQuantity), 0) AS ExpectedQuantity
,SUM(MI.ExpectedQuantity) OrgExpectedQty
, COALESCE(SUM(CISQ.CompletedQuantity), 0) AS CompletedQty
FROM M_ItemData MI
INNER JOIN M_TaskData MT ON MT.InternalTaskID = MI.InternalTaskID
LEFT JOIN C_ItemData CI ON CI.InternalItemID = MI.InternalItemID
LEFT JOIN U_ItemData UI ON CI.ID = UI.CurrentCapturedRecordID
LEFT JOIN C_TaskData CT ON CI.TaskCapturedID = CT.ID
LEFT JOIN U_TaskData UT ON CT.ID = UT.CurrentCapturedRecordID
LEFT JOIN C_JobData CJ ON CT.JobCapturedID = CJ.ID
LEFT JOIN U_JobData UJ ON CJ.ID = UJ.CurrentCapturedRecordID
LEFT JOIN (SELECT 
				isq.CapturedItemID
				, SUM(isq.StatusQuantity) AS CompletedQuantity
		 FROM C_ItemStatusQuantity isq
		 JOIN S_Codes cd on cd.ID = isq.ItemStatus
		 WHERE (cd.Behaviour LIKE '%DONE%' OR cd.Behaviour LIKE '%ABSENT%')
		 GROUP BY isq.CapturedItemID) CISQ ON CISQ.CapturedItemID = CI.ID
WHERE ((ui.CurrentCapturedRecordID is not null
		AND UT.CurrentCapturedRecordID is not null
		AND UJ.CurrentCapturedRecordID is not null)
	OR CI.ID IS NULL) ");

			var candidateTasks = offTasks.ToArray();
			if (candidateTasks.Any())
			{
				sb.Append("AND MT.TaskType IN (");
				foreach (string taskType in candidateTasks)
				{
					sb.Append("'");
					sb.Append(taskType.Replace("'", "''"));
					sb.Append("',");
				}
				sb.Append("null)");
			}

			// The trailing comma is trimmed here instead of using a null entry, because NOT IN
			// against a list that contains NULL matches no rows.
			if (excludedItems.Any())
			{
				sb.Append("AND MI.ItemType NOT IN (");
				foreach (string excludedItem in excludedItems)
				{
					sb.Append("'");
					sb.Append(excludedItem.Replace("'", "''"));
					sb.Append("',");
				}
				sb.Length--;
				sb.Append(")");
			}
			sb.Append(
				@" GROUP BY MI.DisplayedItemID
	,MI.ItemID
	,MI.ItemIDMatchMode
	,MI.ItemType
	,MI.PrimaryIdentifierType
	,MI.SecondaryIdentifierType
HAVING SUM(MI.ExpectedQuantity) > COALESCE(SUM(CISQ.CompletedQuantity), 0)");
			return sb.ToString();
		}
	}

	/// <summary>
	/// Represents load details read from the inventory tables
	/// </summary>
	internal class LoadReviewItem : LoadItemBase
	{
		private readonly CInventoryItemData inventoryItem;
		/// <summary>
		/// One shared empty array, since inventory rows carry no identifier types.
		/// </summary>
		private static readonly string[] NoIdentifierTypes = new string[]{};

		internal LoadReviewItem(CInventoryItemData item)
		{
			inventoryItem = item;
			// Inventory items are grouped by ItemID alone.
			Identity = item.ItemID;
		}

		internal override string InternalItemId
		{
			get { return inventoryItem.InternalItemID; }
		}

		internal override string ItemId
		{
			get { return inventoryItem.ItemID; }
		}

		internal override string DisplayedItemId
		{
			get { return inventoryItem.DisplayedItemID; }
		}

		internal override string ItemType
		{
			get { return inventoryItem.ItemType; }
		}

		internal override MatchMode LoadMatchMode
		{
			get { return inventoryItem.ItemIDMatchMode; }
		}

		internal override string LoadStatus
		{
			get { return inventoryItem.GetValue<string>("ItemStatus"); }
		}

		internal override string Uom
		{
			get { return inventoryItem.GetValue<string>("UOM"); }
		}

		internal override string DataEntryMechanism
		{
			get { return inventoryItem.DataEntryMechanism; }
		}

		internal override double ActualQuantity
		{
			get { return inventoryItem.GetValue<int>("StatusQuantity"); }
		}

		internal override string Consignor
		{
			get { return Attribute("ConsignorName");			}
		}

		internal override string AdditionalItemInformation
		{
			get { return Attribute("AdditionalItemInformation");}
		}

		internal override IEnumerable<string> ItemIdentifierTypes
		{
			get { return NoIdentifierTypes; }
		}

		private string Attribute(string attributeName)
		{
			return inventoryItem.ItemAttributesXml.ReadXmlNode(attributeName, "");
		}
		internal override bool SignatureRequired
		{
			get { return false; }
		}
	}

	/// <summary>
	/// Owns the collection it loads: the constructor runs the query at once, and Dispose releases
	/// the collection.
	/// </summary>
	internal class LoadReviewQuery : System.IDisposable
	{
		private readonly CInventoryItemDataQuery entityQuery;
		private readonly CInventoryItemDataCollection collection;
		
		internal static LoadItemDictionary CheckedItemQuery(string internalTaskId)
		{
			using(var result = new LoadReviewQuery(internalTaskId))
			{
				// The projection is enumerated inside LoadItemDictionary's constructor, before the
				// using block disposes the collection.
				var items = result.collection.Select(cInventoryItemData => new LoadReviewItem(cInventoryItemData)).Cast<LoadItemBase>();
				return new LoadItemDictionary(items);
			}
		}

		private LoadReviewQuery(string internalTaskId)
		{
			entityQuery = NewItemQuery(internalTaskId);
			collection = new CInventoryItemDataCollection();
			collection.Load(entityQuery);
		}
		
		public void Dispose()
		{
			collection.Dispose();
		}

		/// <summary>
		/// Inner joins drop inventory items that lack a status quantity, a known item type or a
		/// parent task. An item yields one row per status-quantity row, in creation order, for the
		/// given task only.
		/// </summary>
		private CInventoryItemDataQuery NewItemQuery(string internalTaskId)
		{
			var queryTask = new CTaskDataQuery("TD");
			
			var queryDel = new CInventoryDataQuery("ID");
			var queryItem = new CInventoryItemDataQuery("II");
			var queryStatus = new CInventoryItemStatusQuantityQuery("ISQ");
			var queryType = new SItemTypeQuery("IT");

			queryItem.Select(
				queryItem.InternalItemID,
				queryItem.ItemID,
				queryItem.DisplayedItemID,
				queryItem.ItemType,
				queryItem.ItemIDMatchMode,
				queryItem.ItemAttributes,
				queryItem.DataEntryMechanism,
				queryStatus.ItemStatus,
				queryStatus.StatusQuantity,
				queryType.Uom)
				.InnerJoin(queryDel).On(queryDel.Id == queryItem.CInventoryDataID)
				.InnerJoin(queryStatus).On(queryStatus.CInventoryItemDataID == queryItem.Id)
				.InnerJoin(queryType).On(queryType.ItemTypeID == queryItem.ItemType)
				.InnerJoin(queryTask).On(queryTask.Id == queryDel.CTaskDataID)
				.Where(queryTask.InternalTaskID == internalTaskId)
				.OrderBy(queryItem.RecordCreateTime.Ascending);
			return queryItem;
		}
	}
}
