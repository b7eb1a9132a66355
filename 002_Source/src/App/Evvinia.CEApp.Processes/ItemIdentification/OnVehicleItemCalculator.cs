/*
 * Builds the list of items to check on the vehicle. Calculate groups the loaded items by key,
 * drops excluded item types and subtracts quantities already delivered. NewItemsToCheck then turns
 * each group with something left into one IdentifiableItem. In review mode, meaning a task
 * observer plus read-only, loaded items come from the task's checked-item query, nothing is
 * subtracted and each status line carries its recorded status and quantity; otherwise every status
 * line starts as the default pending status. Item IDs stay stable because PersistentItemId hashes
 * the identities, and also the task ID when there is a task.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using Evvinia.CEApp.ProcessControl.ProcessControllerBases;
using Evvinia.CEApp.Processes.LoadBase;
using Evvinia.Utils;
using BraneRio;

namespace Evvinia.CEApp.Processes.ItemIdentification
{
    class OnVehicleItemCalculator : ItemCalculatorBase
    {
        /// <summary>
        /// Shared by every instance; its 16-byte digest is what PersistentItemId turns into a Guid.
        /// </summary>
        private static readonly HashAlgorithm Hasher = MD5.Create();
        private readonly IEnumerable<string> excludedItemTypes;
        private readonly ItemDisplayOrderGeneratorFactory displayOrderGeneratorFactory;

        /// <summary>
        /// Common signature of MakeNewStatusLine and MakeReviewStatusLine, so Calculate picks one
        /// per run and NewItemsToCheck calls it once per status.
        /// </summary>
        protected delegate IdentifiableItem.ItemStatusLine StatusLineFunc(
            IItemScanningProcessObserver itemScanningProcessObserver, string statusCode, int quantity);

        public OnVehicleItemCalculator(IEnumerable<string> excludedItemTypes, ConfigurationLoader.GroupName configGropupName)
        {
            this.excludedItemTypes = excludedItemTypes;
            this.displayOrderGeneratorFactory = new ItemDisplayOrderGeneratorFactory(configGropupName);
        }

        public override ItemCalculatorResults Calculate(ITaskProcessObserver taskObserver,
                                                        IItemScanningProcessObserver itemScanningProcessObserver,
                                                        CategoryList categoryList, bool readOnly)
        {
            IdentifiableItemBoundList itemsToShow = new IdentifiableItemBoundList();
            Set<string> usedIdentifierTypes = new Set<string>();

            // Review mode needs both a task observer and readOnly; with a null observer the code
            // always takes the new-load path, because the review query reads the observer's
            // captured task record.
            bool useReviewFunctions = taskObserver == null ? false : readOnly;

            LoadItemDictionary loadedItems = useReviewFunctions
                                                 ? LoadReviewQuery.CheckedItemQuery(
                                                       taskObserver.CapturedTaskRecord.InternalTaskID)
                                                 : LoadQuery.NewLoadedItemQuery();

            // Delivered items are subtracted only in new-load mode; null here makes
            // NewItemsToCheck skip the subtraction.
            LoadItemDictionary deliveredItems = useReviewFunctions ? null : LoadQuery.DeliveredItems();

            IDisplayOrderGenerator orderGenerator = displayOrderGeneratorFactory.MakeGenerator(loadedItems.Keys);


            foreach (KeyValuePair<string, IList<LoadItemBase>> loadKeyGroup in loadedItems)
            {
                IList<LoadItemBase> groupedLoadItems = loadKeyGroup.Value;

                // Keeps items whose ItemType equals none of the excluded types; with an empty
                // exclusion list every item passes.
                List<LoadItemBase> filteredItemsToLoad = groupedLoadItems.Where(i => excludedItemTypes.All(ex => ex != i.ItemType)).ToList();


                IEnumerable<LoadItemBase> deliveredItemsForGroup = deliveredItems == null ? null : DeliveredItemsForKey(deliveredItems, loadKeyGroup.Key);

                // The cast gives the conditional operator a delegate type, because two bare method
                // groups have none.
                IdentifiableItem newIdentifiableItem =
                    NewItemsToCheck(itemScanningProcessObserver,
                                    taskObserver,
                                    filteredItemsToLoad, deliveredItemsForGroup,
                                    useReviewFunctions ? MakeReviewStatusLine : (StatusLineFunc)MakeNewStatusLine, 
                                    orderGenerator);

                // Null means the group's net quantity was zero or less, so the group is not shown.
                if (newIdentifiableItem != null)
                {
                    itemsToShow.Add(newIdentifiableItem);
                    // Identifier types come from the whole group, including items the exclusion
                    // filter dropped.
                    usedIdentifierTypes.AddRange(loadKeyGroup.Value.SelectMany(i => i.ItemIdentifierTypes));
                }
            }

            // Ensures the result never carries an empty identifier type set when no group produced
            // an item.
            if (usedIdentifierTypes.Count == 0) usedIdentifierTypes.Add("ItemHandling");

            return new ItemCalculatorResults(itemsToShow, usedIdentifierTypes);
        }

        /// <summary>
        /// Returns an empty sequence instead of null when nothing was delivered under the key, so
        /// the caller subtracts nothing.
        /// </summary>
        private IEnumerable<LoadItemBase> DeliveredItemsForKey(LoadItemDictionary deliveredItems, string key)
        {
            IList<LoadItemBase> deliveredItemsForKey;
            bool somethingDelivered = deliveredItems.TryGetValue(key, out deliveredItemsForKey);

            if (!somethingDelivered)
            {
                return Enumerable.Empty<LoadItemBase>();
            }

            return deliveredItemsForKey;
        }


        /// <summary>
        /// Nets quantities per load status, adding loaded items and subtracting delivered ones.
        /// Example: loaded 5 as status A and 3 as B, with 4 delivered as A, gives A=1, B=3 and
        /// expQty 4.
        /// </summary>
        private IdentifiableItem NewItemsToCheck
            (IItemScanningProcessObserver itemScanningProcessObserver, ITaskProcessObserver taskObserver,
             IList<LoadItemBase> loadedItems, IEnumerable<LoadItemBase> deliveredItems, StatusLineFunc statusLineFunction, IDisplayOrderGenerator orderGenerator)
        {
            double expQty = 0;
            DefaultingDictionary<string, double> statusSummary = new DefaultingDictionary<string, double>();

            foreach (LoadItemBase li in loadedItems)
            {
                statusSummary[li.LoadStatus] += li.ActualQuantity;
                expQty += li.ActualQuantity;
            }

            if (deliveredItems != null)
            {
                foreach (LoadItemBase li in deliveredItems)
                {
                    statusSummary[li.LoadStatus] -= li.ActualQuantity;
                    expQty -= li.ActualQuantity;
                }
            }

            // An empty loaded list leaves expQty at zero or below, so this return also keeps
            // First() below from running on an empty list.
            if (expQty <= 0)
            {
                return null;
            }

            LoadItemBase first = loadedItems.First();
            // A serialised group is always expected as one unit, whatever the summed quantity.
            if (first.LoadMatchMode == MatchMode.Serialised) expQty = 1;

            STypeDescription uomDesc = GetUomDescription(first.Uom);
            string consignor = first.Consignor;
            string additionalData = first.AdditionalItemInformation;

            string displayedExpQty = string.Format("{0} {1}", expQty, uomDesc.ShortText);

            IList<string> identities = loadedItems.Select(i => i.Identity).Distinct().ToList();
            // Several distinct identities are sorted ordinally and joined with '|' before hashing,
            // so the same set gives the same ID in any order; a single identity is used unchanged.
            string internalItemID = identities.Count == 1 ? identities.First() : PersistentItemId(string.Empty, string.Join("|", identities.OrderBy(s => s, StringComparer.Ordinal).ToArray()));
            // With a task, the ID is hashed again together with the selected task's ID, so the
            // same item gets a different ID in each task.
            string persistedInternalItemID = taskObserver == null ? internalItemID : PersistentItemId(taskObserver.SelectedTask.InternalTaskID, internalItemID);

            IdentifiableItem newItem =
                new IdentifiableItem
                {
                    InternalItemID = persistedInternalItemID,
                    ItemID = first.ItemId,
                    DisplayedItemID = first.DisplayedItemId,
                    DisplayOrder = orderGenerator.DisplayOrder(first.ItemId),
                    ItemType = first.ItemType,
                    DisplayedItemType = GetDisplayedItemType(first.ItemType),
                    DisplayedLongItemType = uomDesc.LongText,
                    ItemStatusLine1 = new IdentifiableItem.ItemStatusLine(itemScanningProcessObserver.DefaultPendingStatus), 
                    ItemStatusLine2 = new IdentifiableItem.ItemStatusLine(itemScanningProcessObserver.DefaultPendingStatus),
                    Consignor = consignor,
                    AdditionalData = additionalData,
                    ExpectedQty = expQty,
                    PermitExcessQty = Evvinia.EPOD.Processes.Permission.Warn,
                    PermitShortfallQty = Evvinia.EPOD.Processes.Permission.NotAllowed,
                    PrimaryIdentifierType = first.ItemIdentifierTypes.FirstOrDefault(),
                    DefaultStatus = null,
                    DefaultSetup = false,
                    DisplayedExpQty = displayedExpQty,
                    MatchMode = first.LoadMatchMode,
                    SignatureRequired = first.SignatureRequired

                };
            // Adds one status line per summary entry, in the dictionary's enumeration order.
            // Quantities are truncated to int, and an entry netted down to zero still gets a line.
            int index = 0;
            foreach (KeyValuePair<string, double> kvp in statusSummary)
            {
                newItem.ItemStatusLines[index] = statusLineFunction(itemScanningProcessObserver, kvp.Key, (int)kvp.Value);
                index++;
            }

            // Keeps a copy of the mode the item was built with.
            newItem.OriginalMatchMode = newItem.MatchMode;

            return newItem;
        }

        /// <summary>
        /// Formats the inputs as 'task-item', keeps the low byte of each character, hashes the
        /// bytes with MD5 and returns the 16-byte digest as a hyphenated Guid string. Equal inputs
        /// always give the same ID, and an empty task ID still leaves a leading '-'.
        /// </summary>
        private string PersistentItemId(string internalTaskID, string internalItemID)
        {
            string concatenatedKeys = string.Format("{0}-{1}", internalTaskID, internalItemID);

            byte[] keyBytes = concatenatedKeys.Select(c => (byte)c).ToArray();
            byte[] hashBytes = Hasher.ComputeHash(keyBytes);

            return (new Guid(hashBytes)).ToString("D");


        }

        /// <summary>
        /// New-load lines ignore the status code and quantity and start as the default pending
        /// status.
        /// </summary>
        private IdentifiableItem.ItemStatusLine MakeNewStatusLine(IItemScanningProcessObserver itemScanningProcessObserver, string statusCode, int quantity)
        {
            return new IdentifiableItem.ItemStatusLine(itemScanningProcessObserver.DefaultPendingStatus);
        }

        /// <summary>
        /// Review lines show the recorded status, looked up through the observer's applicable
        /// status function, together with the recorded quantity.
        /// </summary>
        private IdentifiableItem.ItemStatusLine MakeReviewStatusLine(IItemScanningProcessObserver itemScanningProcessObserver, string statusCode, int quantity)
        {
            return new IdentifiableItem.ItemStatusLine( CodesLoader.Code(statusCode, itemScanningProcessObserver.ApplicableStatusFunction )) { ItemQty = quantity };
        }
    }
}
