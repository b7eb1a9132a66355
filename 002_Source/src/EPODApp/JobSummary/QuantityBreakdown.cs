/*
 * Builds the quantity table shown in a job summary. GetJobSummary walks the job's task-type queue,
 * resolves each task's item type and description, drops types whose SItemType is marked
 * ExcludeFromJobSummaryTotals, and sums TaskQty per description and direction. The sums become up
 * to five labelled columns, ordered by description then direction, followed by a translated total
 * column. The element's DisplayTemplate names the table layout sized to that count, and null is
 * returned when no task survives the filter.
 */
using System.Linq;
using Evvinia.CEApp.Forms;
using Evvinia.Controls;
using Renvaren.Controls.AdvancedList;

using Evvinia.Utils;
using BraneRio;

namespace Evvinia.CEApp.Templates.JobSummary
{
	public class QuantityBreakdown
	{
		/// <summary>
		/// Grouping key for quantities: two headers are equal only when both Description and
		/// Direction match. GetHashCode combines the same two fields, so both must be non-null to
		/// hash.
		/// </summary>
		public class ColumnHeader: System.IEquatable<ColumnHeader>
		{
			public readonly string Description;
			public readonly string Direction;
			public ColumnHeader(string description, string direction)
			{
				Description = description;
				Direction = direction;
			}

			#region IEquatable<ColumnHeader> Members
			public bool Equals(ColumnHeader other)
			{
				return (
					other != null
					&& this.Description == other.Description
					&& this.Direction == other.Direction
					);
			}

			public override int GetHashCode()
			{
				return Description.GetHashCode() * 7 + Direction.GetHashCode() * 13;
			}
			#endregion
		}

		/// <summary>
		/// Used when a task has no ItemType. It loads this job's task records at the given display
		/// order and takes the first AdditionalItemTypes entry across them. It falls back to
		/// taskDescription when that entry is missing or empty.
		/// </summary>
		private static string AdditionalItemType(IJobInfo jobInfo, int taskDisplayOrder, string taskDescription)
		{
			using (var tasks = new MTaskDataCollection())
			{
				// Find the task record with this task display order
				var taskDataQuery = new MTaskDataQuery();
				taskDataQuery.Select(taskDataQuery.TaskAttributes)
					.Where(
						taskDataQuery.InternalJobID == jobInfo.InternalJobID,
						taskDataQuery.TaskDisplayOrder == taskDisplayOrder);
				tasks.Load(taskDataQuery);


				var additionalItemType = tasks
					.SelectMany(mt => mt.AdditionalItemTypes)
					.FirstOrDefault();

				return (string.IsNullOrEmpty(additionalItemType)) ? taskDescription : additionalItemType;
			}
		}

		public static SummaryElement GetJobSummary(IJobInfo jobInfo)
		{
			using (var tasks = new STaskTypeCollection())
			{
				tasks.LoadTaskTypeQueue(jobInfo, Program.BaseConfig.ActiveSettings.DefaultLanguageCode);
				var sItemTypeCol = Program.EntityCacheManager.GetCache<SItemType>();

				var result = new SummaryElement("JobSummary.TwoColumnTable");
				var totalsForColAndDirection = new DefaultingDictionary<ColumnHeader, decimal>();

				// SItemType table defines what items should show in the summary - remove non-matching types first
				foreach (STaskType t in tasks)
				{
					var itemType = DetermineItemType(jobInfo, t);

					if (SkipItemDisplay(sItemTypeCol, itemType)) continue;

					var itemDescription = DetermineItemDescription(itemType, t);
					var direction = t.Direction;
					// A task without a TaskQty value counts as 0, which still creates its column.
					var quantity = t.GetValue<decimal>("TaskQty", 0.0m);

					var header = new ColumnHeader(itemDescription, direction);
					// Tasks with the same description and direction add into one entry; for
					// example, two tasks for one description and direction with quantities 2 and 3
					// give one entry of 5.
					totalsForColAndDirection[header] += quantity;
				}

				int actualColumnNum = 0;
				decimal totalQuantityOverall = 0.0m;

				// We order items by Description in case of multiple direction for one task
				foreach (var kv in totalsForColAndDirection.OrderBy(kv => kv.Key.Description).ThenBy(kv => kv.Key.Direction))
				{
					string quantity;
					var value = kv.Value;
					var columnHeader = kv.Key;
					// A zero sum shows only the direction text. Otherwise G29 prints the decimal
					// without trailing zeros, so 2.50 becomes "2.5", followed by the direction
					// text.
					if (value == 0m)
					{
						// Show direction only if there's no quantity
						quantity = STaskType.DirectionType.Display(columnHeader.Direction);
					}
					else
					{
						quantity = string.Format("{0:G29}{1}", value, STaskType.DirectionType.Display(columnHeader.Direction));
					}

					// Limit code to options actually available
					if (actualColumnNum < 5)
					{
						// Only the first five entries get columns, which leaves index 5 free for
						// the total; later entries still add into the overall total.
						result.ColHeaders[actualColumnNum] = columnHeader.Description;
						result.ColValues[actualColumnNum] = quantity;
					}

					totalQuantityOverall += value;
					// actualColumnNum stops at 5, so it counts the shown columns and is also the
					// index where the total is written.
					if (actualColumnNum < 5) actualColumnNum++;
				}

				// A zero overall total is shown as a single space rather than "0".
				string totalString = (totalQuantityOverall == 0m) ? " " : string.Format("{0:G29}", totalQuantityOverall);

				if (actualColumnNum == 0)
				{
					// NO relevant tasks - return nothing (and so not show)
					return null;
				}
				else
				{
					// We have at least 1 relevant task: Show total
					result.ColHeaders[actualColumnNum] = TranslatorFactory.ForName("JobSummaryForm").Text("AdvancedListTotalHeader");
					result.ColValues[actualColumnNum] = totalString;
				}

				// One shown column plus the total uses index 0, the two-column table. For example,
				// three shown columns put the total at index 3 and select FourColumnTable, and the
				// cap of 5 selects SixColumnTable.
				result.DisplayTemplate = SummaryTemplates[actualColumnNum - 1];
				return result;
			}
		}

		/// <summary>
		/// Determine the appropriate description to use for an item type.
		/// </summary>
		private static string DetermineItemDescription(string itemType, STaskType taskType)
		{
			var itemDescription = taskType.GetValue<string>("ItemDescription");
			// An empty or missing ItemDescription falls back to the item type itself.
			if (string.IsNullOrEmpty(itemDescription))
			{
				itemDescription = itemType;
			}
			return itemDescription;
		}

		/// <summary>
		/// Determine the appropriate type to use for an item.
		/// </summary>
		private static string DetermineItemType(IJobInfo jobInfo, STaskType t)
		{
			var itemType = t.GetValue<string>("ItemType");
			// When the task has no ItemType, the type is looked up from task records by display
			// order, ending at the task description if that lookup finds nothing.
			if (string.IsNullOrEmpty(itemType))
			{
				itemType = AdditionalItemType(jobInfo, t.GetValue<int>("TaskDisplayOrder"), t.GetValue<string>("TaskDescription"));
			}
			return itemType;
		}

		/// <summary>
		/// An item type missing from the SItemType cache is not skipped; only an entry that is
		/// found and has ExcludeFromJobSummaryTotals set is skipped.
		/// </summary>
		private static bool SkipItemDisplay(IEntityCache<SItemType> sItemTypeCol, string itemType)
		{
			var sItemType = sItemTypeCol[itemType];

			return (sItemType != null) && (sItemType.ExcludeFromJobSummaryTotals);
		}

		/// <summary>
		/// Indexed by shown column count minus one; each layout includes the extra total column.
		/// </summary>
		private static readonly string[] SummaryTemplates = new[]{
				"JobSummary.TwoColumnTable",
				"JobSummary.ThreeColumnTable",
				"JobSummary.FourColumnTable",
				"JobSummary.FiveColumnTable",
				"JobSummary.SixColumnTable"
				};
	}
}
