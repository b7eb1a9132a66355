/*
 * Builds the list of items still to be unloaded for offload tasks by reading the local SQL Server
 * CE tables directly. Calculate first finds master tasks whose task type direction is "OFF". It
 * maps them to their current captured tasks that belong to a current job, loads their master
 * items, and links captured item rows back to those items. It then subtracts the quantities
 * already marked with a DONE or ABSENT status. Each remaining item with a positive quantity
 * becomes one or more IdentifiableItem entries, which are returned together with the identifier
 * types met along the way.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using log4net;
using System.Data.SqlServerCe;
using Evvinia.CEApp.ProcessControl.ProcessControllerBases;
using Evvinia.Utils;
using Evvinia.CEApp.Processes.LoadBase;
using static Evvinia.CEApp.ConfigurationLoader;
using Evvinia.EPOD.Processes;
using BraneRio;

namespace Evvinia.CEApp.Processes.ItemIdentification
{
    /// <summary>
    /// Item types listed in excludedItemTypes are skipped when master items are read.
    /// </summary>
    internal class UndeliveredItemCalculator : ItemCalculatorBase
    {
        private readonly IList<string> excludedItemTypes;
        private readonly ItemDisplayOrderGeneratorFactory displayOrderGeneratorFactory;

        /// <summary>
        /// The excluded types are copied into an array, so later changes to the caller's sequence
        /// have no effect.
        /// </summary>
        public UndeliveredItemCalculator(IEnumerable<string> excludedItemTypes, GroupName configGropupName)
        {
            this.excludedItemTypes = excludedItemTypes.ToArray();
            displayOrderGeneratorFactory = new ItemDisplayOrderGeneratorFactory(configGropupName);
        }

        public override ItemCalculatorResults Calculate(ITaskProcessObserver taskObserver,
                                            IItemScanningProcessObserver itemScanningProcessObserver,
                                            CategoryList categoryList,
                                            bool readOnly)
        {
            IdentifiableItemBoundList expectedItems = new IdentifiableItemBoundList();

            // Despite its name, this set collects both primary and secondary identifier types.
            var primaryIdentifierTypes = new Set<string>();

            Dictionary<string, MItemCache> items;
            // All reads share one open connection, and the steps must run in this order because
            // each one uses the previous result.
            using (var connection = new SqlCeConnection(Program.DatabaseStrategy.ConnectionString))
            {
                connection.Open();
                var mTasks = GetOffloadTasks(connection);

                var cTasks = GetCurrentCapturedTasks(connection, mTasks);

                items = GetItemsForOffloadTasks(connection, mTasks); 

                // The values in cItems are the same MItemCache objects as in items, so subtracting
                // from them changes the quantities used below.
                var cItems = GetCurrentCapturedItems(connection, items, cTasks);

                cTasks = null; // No longer required
                mTasks = null; // No longer required

                SubtractCompletedQuantity(connection, cItems);
            }
            {
                // The generator is given every remaining item ID before any item asks it for a
                // display order.
                IDisplayOrderGenerator displayOrderGenerator =
                    displayOrderGeneratorFactory.MakeGenerator(items.Values.Select(i => i.ItemID));


                foreach (MItemCache undeliveredItem in items.Values)
                {
                    foreach (IdentifiableItem item in CreateUnloadItems(undeliveredItem, displayOrderGenerator, itemScanningProcessObserver.DefaultPendingStatus))
                    {
                        expectedItems.Add(item);
                    }
                    if (undeliveredItem.PrimaryIdentifierType != null)
                    {
                        primaryIdentifierTypes.Add(undeliveredItem.PrimaryIdentifierType);
                    }
                    if (undeliveredItem.SecondaryIdentifierType != null)
                    {
                        primaryIdentifierTypes.Add(undeliveredItem.SecondaryIdentifierType);
                    }
                }

                // DefaultIfEmpty yields the single value "ItemHandling" in place of an empty set.
                return new ItemCalculatorResults(expectedItems, primaryIdentifierTypes.DefaultIfEmpty("ItemHandling"));
            }
        }

        /// <summary>
        /// Reduces ExpectedQuantity for every captured item whose status row carries a code with
        /// the DONE or ABSENT behaviour. Several rows for one item each subtract, so the result can
        /// drop to zero or below. For example, an expected 2 with rows of DONE 1 and ABSENT 2 ends
        /// at -1, and CreateUnloadItems then emits nothing for it.
        /// </summary>
        private static void SubtractCompletedQuantity(SqlCeConnection connection, Dictionary<Guid, MItemCache> cItems)
        {
            // Retrieve item data (for each item, if done the expected qty)
            var statusCodes =
                CodesLoader.Categories(ApplicableFunctions.ItemStatus)
                    .Codes(
                        (c) => c.HasAnyBehaviour("DONE", "ABSENT"));

            // TableDirect reads the whole C_ItemStatusQuantity table, and rows for captured items
            // not in cItems are ignored.
            using (SqlCeCommand command = new SqlCeCommand("C_ItemStatusQuantity", connection))
            {
                command.CommandType = CommandType.TableDirect;

                using (SqlCeDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        MItemCache undeliveredItem;
                        var capturedItemId = (Guid) reader["CapturedItemID"];
                        if (cItems.TryGetValue(capturedItemId, out undeliveredItem))
                        {
                            // Captured item is tied to task already captured
                            string itemStatus = (string) reader["ItemStatus"];
                            if (statusCodes.Any((c) => c.StatusCodeID == itemStatus))
                            {
                                // Item is marked as done
                                int statusQty = (int) reader["StatusQuantity"];
                                undeliveredItem.ExpectedQuantity -= statusQty;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Maps each C_ItemData row ID to the master item it captures. It keeps only rows whose
        /// InternalItemID is a loaded master item and whose TaskCapturedID is a current captured
        /// task. Several captured rows can map to the same master item, and Dictionary.Add throws
        /// if a row ID repeats.
        /// </summary>
        private static Dictionary<Guid, MItemCache> GetCurrentCapturedItems(SqlCeConnection connection, Dictionary<string, MItemCache> mItems, Set<Guid> cTasks)
        {
            var results = new Dictionary<Guid, MItemCache>();
            // Retrieve for each captured task the info for each item
            using (SqlCeCommand command = new SqlCeCommand("C_ItemData", connection))
            {
                command.CommandType = CommandType.TableDirect;
                
                using (SqlCeDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        Guid taskCapturedId = (Guid) reader["TaskCapturedID"];
                        string internalItemId = (string) reader["InternalItemID"];

                        if (mItems.ContainsKey(internalItemId) && cTasks.Contains(taskCapturedId))
                        {
                            results.Add((Guid)reader["ID"], mItems[internalItemId]);
                        }
                    }
                }
            }
            return results;
        }

        /// <summary>
        /// Reads M_ItemData and keeps the rows that belong to the given master tasks and whose item
        /// type is not excluded, keyed by InternalItemID. A repeated InternalItemID among the kept
        /// rows makes Dictionary.Add throw.
        /// </summary>
        private Dictionary<string, MItemCache> GetItemsForOffloadTasks(SqlCeConnection connection, Set<string> mTasks)
        {
            var results = new Dictionary<string, MItemCache>();
            // Retrieve for each master task info for each item
            using (SqlCeCommand command = new SqlCeCommand("M_ItemData", connection))
            {
                command.CommandType = CommandType.TableDirect;
                
                using (SqlCeDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        string internalTaskId = (string)reader["InternalTaskID"];
                        string itemType = (string)reader["ItemType"];
                        if (mTasks.Contains(internalTaskId) && !excludedItemTypes.Contains(itemType))
                        {
                            // A null expected quantity counts as 1, and a fractional one is
                            // truncated by the int cast, so 2.7 becomes 2.
                            decimal? expectedQty = reader.GetNullableValue<decimal>("ExpectedQuantity");

                            string internalItemId = reader.GetValue<string>("InternalItemID");
                            results.Add(internalItemId, new MItemCache
                                                            {
                                                                InternalItemID = internalItemId,
                                                                DisplayedItemID = reader.GetValue<string>("DisplayedItemID"),
                                                                ItemID = reader.GetValue<string>("ItemID"),
                                                                ItemIDMatchMode = reader.GetValue<string>("ItemIDMatchMode"),
                                                                ItemType = itemType,
                                                                PrimaryIdentifierType = reader.GetValue<string>("PrimaryIdentifierType"),
                                                                SecondaryIdentifierType = reader.GetValue<string>("SecondaryIdentifierType"),
                                                                ExpectedQuantity = expectedQty.HasValue ? (int)expectedQty.Value : 1
                                                            });
                        }
                    }
                }
            }
            return results;
        }

        /// <summary>
        /// Turns master task IDs into captured task IDs in two passes. First it seeks each master
        /// task in U_TaskData by its primary key and takes a non-null CurrentCapturedRecordID. Then
        /// it seeks each such ID in C_TaskData and drops those with no row there or whose
        /// JobCapturedID is not a current job's captured record.
        /// </summary>
        private static Set<Guid> GetCurrentCapturedTasks(SqlCeConnection connection, Set<string> mTasks)
        {
            Set<Guid> jobCapturedIds = CurrentJobIds(connection);

            // Retrieve for each master task the captured task ID (if there is one)
            Set<Guid> cTasks = new Set<Guid>();
            using (SqlCeCommand command = new SqlCeCommand("U_TaskData", connection)) // The load data is loaded from master without any update, therefore to current captured tasks are required to be in U_TaskData
            {
                command.CommandType = CommandType.TableDirect;
                command.IndexName = "PK_U_TaskData";
                using (SqlCeResultSet results = command.ExecuteResultSet(ResultSetOptions.Scrollable))
                {
                    foreach (string internalTaskId in mTasks)
                    {
                        // Seek on the PK index positions the result set, and Read must follow
                        // before the row's values can be read.
                        bool rowExists = results.Seek(DbSeekOptions.FirstEqual, internalTaskId);
                        if (rowExists)
                        {
                            results.Read();

                            Guid? currentCapturedRecordId = results.GetNullableValue<Guid>("CurrentCapturedRecordID");
                            if (currentCapturedRecordId.HasValue)
                            {
                                cTasks.Add(currentCapturedRecordId.Value);
                            }
                        }
                    }
                }
            }

            // IDs to drop are gathered first and removed after the loop, so the set is not changed
            // while it is being enumerated.
            System.Collections.Generic.List<Guid> tasksToDelete = new System.Collections.Generic.List<Guid>();
            using (SqlCeCommand command = new SqlCeCommand("C_TaskData", connection)) // We already have the mobile task ids, need to verify that the job is the correct one
            {
                command.CommandType = CommandType.TableDirect;
                command.IndexName = "PK_C_TaskData";
                using (SqlCeResultSet results = command.ExecuteResultSet(ResultSetOptions.Scrollable))
                {
                    foreach (Guid taskId in cTasks)
                    {
                        var rowExists = results.Seek(DbSeekOptions.FirstEqual, taskId);
                        if (rowExists)
                        {
                            results.Read();
                            Guid jobCapturedId = results.GetGuid(results.GetOrdinal("JobCapturedID"));
                            if (!jobCapturedIds.Contains(jobCapturedId))
                            {
                                // Remove it
                                tasksToDelete.Add(taskId);
                            }
                        }
                        else
                        {
                            // Remove as it has no matching task captured on mobile
                            tasksToDelete.Add(taskId);
                        }
                    }
                }

                foreach (Guid taskCapturedId in tasksToDelete)
                {
                    cTasks.Remove(taskCapturedId);
                }
            }
            return cTasks;
        }

        /// <summary>
        /// Collects the non-null CurrentCapturedRecordID of every U_JobData row, which
        /// GetCurrentCapturedTasks uses to keep only tasks under a current job.
        /// </summary>
        private static Set<Guid> CurrentJobIds(SqlCeConnection connection)
        {
            Set<Guid> jobCapturedIds = new Set<Guid>();
            using (SqlCeCommand command = new SqlCeCommand("U_JobData", connection))
            {
                command.CommandType = CommandType.TableDirect;

                using (SqlCeDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        Guid? currentCapturedRecordId = reader.GetNullableValue<Guid>("CurrentCapturedRecordID");
                        if (currentCapturedRecordId.HasValue) jobCapturedIds.Add(currentCapturedRecordId.Value);
                    }
                }
            }
            return jobCapturedIds;
        }

        /// <summary>
        /// Returns the InternalTaskID of every M_TaskData row whose TaskType is one of the cached
        /// task types with Direction "OFF".
        /// </summary>
        private static Set<string> GetOffloadTasks(SqlCeConnection connection)
        {
            IEntityCache<STaskType> taskTypesCache = Program.EntityCacheManager.GetCache<STaskType>();
            string[] uploadTasks = taskTypesCache
                                                .Where(
                                                    tt => tt.Direction == "OFF")
                                                .Select(
                                                    tt => tt.TaskTypeID).ToArray();

            var results = new Set<string>();
            using (SqlCeCommand command = new SqlCeCommand("M_TaskData", connection))
            {
                command.CommandType = CommandType.TableDirect;

                using (SqlCeDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        if (uploadTasks.Contains((string)reader["TaskType"]))
                        {
                            results.Add((string)reader["InternalTaskID"]);
                        }
                    }
                }
            }
            return results;
        }

        /// <summary>
        /// Expands one master item into display items according to its remaining quantity. A
        /// quantity of zero or less gives nothing. A quantity of 1, or a match mode that is not
        /// SingleLineOnly, gives one item carrying the whole quantity. Otherwise there is one item
        /// of quantity 1 per unit, so a remaining 3 under a SingleLineOnly mode gives three items.
        /// As an iterator, the body runs only when enumerated.
        /// </summary>
        private IEnumerable<IdentifiableItem> CreateUnloadItems(MItemCache undeliveredItem, IDisplayOrderGenerator orderGenerator, Code defaultPendingStatus)
        {
            IEntityCache<SItemType> itemTypeCache = Program.EntityCacheManager.GetCache<SItemType>();
            // The unit of measure comes from the item type cache and is resolved to its
            // description, falling back to empty texts.
            string uom = itemTypeCache[undeliveredItem.ItemType].Uom;

            STypeDescription uomDescription = GetUomDescription(uom);

            int quantity = undeliveredItem.ExpectedQuantity;
            if (quantity <= 0)
            {
                yield break;
            }
            
            // The stored match mode text is turned into a MatchMode through that type's explicit
            // conversion.
            MatchMode matchMode = (MatchMode)undeliveredItem.ItemIDMatchMode;

            if (quantity == 1 || !matchMode.SingleLineOnly)
            {
                yield return CreateUnloadItem(undeliveredItem, uomDescription, quantity, orderGenerator, defaultPendingStatus);
            }
            else
            {
                for (int i = 0; i < quantity; i++)
                {
                    yield return CreateUnloadItem(undeliveredItem, uomDescription, 1, orderGenerator, defaultPendingStatus);
                }
            }
        }

        /// <summary>
        /// Builds one display item. A fresh GUID gives each item its own InternalItemID, so split
        /// units stay distinct even though they share an ItemID. Both status lines start at the
        /// default pending status, excess quantity only warns, shortfall is refused, and no
        /// signature is required. DisplayedItemType comes from the item type description, while
        /// DisplayedLongItemType takes the unit's long text. DisplayedExpQty joins the quantity and
        /// the unit's short text, so 3 with short text S shows as "3 S".
        /// </summary>
        private IdentifiableItem CreateUnloadItem(MItemCache undeliveredItem, STypeDescription uomDescription, double quantity, IDisplayOrderGenerator orderGenerator,
                                                  Code defaultPendingStatus)
        {
            IdentifiableItem item = new IdentifiableItem
                                        {
                                            InternalItemID = Guid.NewGuid().ToString(),
                                            ItemID = undeliveredItem.ItemID,
                                            DisplayedItemID = undeliveredItem.DisplayedItemID,
                                            DisplayOrder = orderGenerator.DisplayOrder(undeliveredItem.ItemID),
                                            ItemType = undeliveredItem.ItemType,
                                            DisplayedItemType = GetDisplayedItemType(undeliveredItem.ItemType),
                                            DisplayedLongItemType = uomDescription.LongText,
                                            ItemStatusLine1 = new IdentifiableItem.ItemStatusLine(defaultPendingStatus),
                                            ItemStatusLine2 = new IdentifiableItem.ItemStatusLine(defaultPendingStatus),
                                            Consignor = "",
                                            AdditionalData = "",
                                            ExpectedQty = quantity,
                                            PermitExcessQty = Permission.Warn,
                                            PermitShortfallQty = Permission.NotAllowed,
                                            PrimaryIdentifierType = undeliveredItem.PrimaryIdentifierType,
                                            DefaultStatus = null,
                                            DefaultSetup = false,
                                            DisplayedExpQty =  String.Format("{0} {1}", quantity, uomDescription.ShortText),
                                            MatchMode = (MatchMode)undeliveredItem.ItemIDMatchMode,
                                            SignatureRequired = false,
                                        };

            return item;
        }

        /// <summary>
        /// Working record for one master item. ExpectedQuantity is mutable so completed quantities
        /// can be subtracted in place, and SecondaryIdentifierType is only used to collect
        /// identifier types.
        /// </summary>
        private class MItemCache
        {
            public string InternalItemID, DisplayedItemID, ItemID, ItemIDMatchMode, ItemType, PrimaryIdentifierType, SecondaryIdentifierType;

            public int ExpectedQuantity;
        }
    }
}
