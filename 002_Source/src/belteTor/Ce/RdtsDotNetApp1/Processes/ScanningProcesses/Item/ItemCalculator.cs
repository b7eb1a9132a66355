/*
 * Builds the list of items to scan for the selected task. Calculate loads the task's item rows
 * joined with their UItemData rows, gathers the identifier types those rows use, and turns each
 * row into an IdentifiableItem through CreateItem. CreateItem copies the row's fields and looks up
 * the unit of measure in a shared item-type cache. When the row carries a current captured record
 * id, it calls AddExistingCaptures to restore up to two saved status lines with their comments and
 * individual items. Each item's match mode is transformed last, and the items and types are
 * returned together.
 */
using System;
using System.Linq;
using Evvinia;
using Evvinia.CEApp;
using Evvinia.CEApp.ProcessControl;
using Evvinia.CEApp.ProcessControl.ProcessControllerBases;
using Evvinia.EPOD.Processes;
using BraneRio;
using MatchMode=Evvinia.CEApp.Processes.ItemIdentification.MatchMode;

namespace Evvinia.CEApp.Processes.ItemIdentification
{
    internal class TaskItemCalculator : ItemCalculatorBase
    {
        /// <summary>
        /// Filled once in the constructor and keyed by item type. CreateItem treats a missing entry
        /// as an empty unit of measure.
        /// </summary>
        private readonly IEntityCache<SItemType> itemTypeCache;

        public TaskItemCalculator()
        {
            itemTypeCache = Program.EntityCacheManager.GetCache<SItemType>();
        }

        /// <summary>
        /// The inner join keeps only item rows that have a matching UItemData row. Ordering by
        /// InternalItemID fixes the order of the returned items. taskObserver.SelectedTask must be
        /// set before this runs.
        /// </summary>
        public override ItemCalculatorResults Calculate(ITaskProcessObserver taskObserver, IItemScanningProcessObserver
                                                                                               itemScanningProcessObserver
                                                               , Evvinia.CEApp.CategoryList categoryList,
                                                        bool readOnly)
        {
            var items = new IdentifiableItemBoundList();
            var identifierTypes = new Utils.Set<string>();
                using
                    (var itemData = new MItemDataCollection())
                {
                    var query = new MItemDataQuery("MI");
                    var uItemQ = new UItemDataQuery("UI");
                    query.SelectAll();
                    // Adds CurrentCapturedRecordID as an extra column. CreateItem reads it back by
                    // name with GetColumn, because it is not part of MItemData's own fields.
                    query.Select(uItemQ.CurrentCapturedRecordID);
                    query.InnerJoin(uItemQ).On(query.InternalItemID == uItemQ.InternalItemID);
                    query.Where(query.InternalTaskID == taskObserver.SelectedTask.InternalTaskID);
                    query.OrderBy(query.InternalItemID.Ascending);
                    itemData.Load(query);
                    foreach (var id in itemData)
                    {
                        // Null or empty primary and secondary identifier types are skipped.
                        if (!string.IsNullOrEmpty(id.PrimaryIdentifierType))
                        {
                            identifierTypes.Add(id.PrimaryIdentifierType);
                        }
                        if (!string.IsNullOrEmpty(id.SecondaryIdentifierType))
                        {
                            identifierTypes.Add(id.SecondaryIdentifierType);
                        }
                        items.Add(CreateItem(itemScanningProcessObserver, categoryList, id));
                    }
                }
            // If the task has no items, or none of them has an identifier type, the set falls back
            // to the single identifier from AdditionalItems.
            if (identifierTypes.Count==0)
            {
                identifierTypes.Add(itemScanningProcessObserver.AdditionalItems.Identifier);
            }
            return new ItemCalculatorResults(items, identifierTypes);
        }

        private IdentifiableItem CreateItem(IItemScanningProcessObserver itemScanningProcessObserver,
                                                                           Evvinia.CEApp.CategoryList categoryList,
                                                                           MItemData itemData)
        {
            // When the item type is not in the cache, itemTypeInfo is null and the unit of measure
            // below becomes an empty string.
            var itemTypeInfo = itemTypeCache[itemData.ItemType];
            var intId = itemData.InternalItemID;
            var id = itemData.ItemID;
            var displayedId = itemData.DisplayedItemID;
            var type = itemData.ItemType;
            // The stored match mode number is cast straight to the MatchMode enum.
            // OriginalMatchMode keeps this value after the transformation at the end.
            var mode = (MatchMode)itemData.ItemIDMatchMode;
            var qty = Convert.ToDouble(itemData.DecimalExpectedQuantity);
            var consignor = itemData.ConsignorName;
            var addInfo = Translator.AdjustSpecialCharacters(itemData.AdditionalItemInformation);
            var excQty = itemData.PermitExcessQuantity;
            var shortQty = itemData.PermitShortfallQuantity;
            var questionnaire = itemData.ItemQuestionnaire;
            var defaultStatusName = itemData.DefaultStatus;
            // Only "Y" or "y" mean that a signature is required. A null or any other value gives
            // false.
            var signatureRequired = (itemData.SignatureRequired != null) &&
                                    (itemData.SignatureRequired.ToUpper() == "Y");

            var displayed = GetDisplayedItemType(itemData.ItemType);
            var uom = itemTypeInfo == null ? string.Empty : itemTypeInfo.Uom;
            var uomLongDescType = GetUomDescription(uom);

            Code defStatus = null;
            // A default status is looked up only for a non-read-only observer with a non-empty
            // status name. The name is matched without regard to case by upper-casing both sides.
            // DefaultSetup below is true exactly when a code was found.
            if (!string.IsNullOrEmpty(defaultStatusName) && (!itemScanningProcessObserver.IsReadOnly))
            {
                defStatus = categoryList.Code(code => code.StatusCodeName.ToUpper() == defaultStatusName.ToUpper());
            }
            // Both status lines start at DefaultPendingStatus, and AddExistingCaptures may replace
            // them. DisplayedExpQty is null for a quantity of 0 or less; for example, a quantity
            // of 3 with short text BOX gives "3 BOX".
            var item = new IdentifiableItem
                           {
                               InternalItemID = intId,
                               ItemID = id,
                               DisplayedItemID = displayedId,
                               ItemType = type,
                               DisplayedItemType = displayed,
                               DisplayedLongItemType = uomLongDescType.LongText,
                               ItemStatusLine1 = new IdentifiableItem.ItemStatusLine(itemScanningProcessObserver.DefaultPendingStatus),
                               ItemStatusLine2 = new IdentifiableItem.ItemStatusLine(itemScanningProcessObserver.DefaultPendingStatus),
                               MatchMode = mode,
                               OriginalMatchMode=mode,
                               Consignor = consignor,
                               AdditionalData = addInfo,
                               Questionnaire = questionnaire,
                               SignatureRequired = signatureRequired,
                               ExpectedQty = qty,
                               PermitExcessQty = Permissions.ToPermission(excQty),
                               PermitShortfallQty = Permissions.ToPermission(shortQty),
                               DefaultStatus = defStatus,
                               DefaultSetup = defStatus != null,
                               DisplayedExpQty = qty > 0 ? string.Format("{0} {1}", qty, uomLongDescType.ShortText) : null,
                               ItemGroup = itemScanningProcessObserver.TaskGroup
                           };
            // The "as" cast gives null when the column holds no Guid, and in that case no saved
            // captures are restored.
            var captureId = itemData.GetColumn("CurrentCapturedRecordID") as Guid?;
            if (captureId.HasValue)
            {
                AddExistingCaptures(itemScanningProcessObserver, item, captureId.Value);
            }
            // The transformation runs after the captures are restored, so it sees the item's
            // restored status lines.
            item.MatchMode = item.MatchMode.PerformTransformation(item);
            return item;
        }

        private void AddExistingCaptures(IItemScanningProcessObserver itemScanningProcessObserver, IdentifiableItem item,
                                         Guid currentCaptured)
        {
            if (!itemScanningProcessObserver.IsReadOnly)
            {
                item.ModifiedWithoutUser = true;
            }
            var itemQ = new CItemDataQuery("CI");
            var statusQ = new CItemStatusQuantityQuery("CIS");
            // DataEntryMechanism comes from the joined CItemData table. That is why it is read by
            // name with GetValue rather than through a typed property.
            statusQ.Select(itemQ.DataEntryMechanism, statusQ.Id, statusQ.ItemStatus,
                           statusQ.SignatureImageGroupID
                           , statusQ.PhotoImageGroupID, statusQ.QuestionnaireID
                           , statusQ.StatusQuantity, statusQ.ItemStatusQuantityAttributes);
            statusQ.InnerJoin(itemQ).On(itemQ.Id == statusQ.CapturedItemID);
            statusQ.Where(itemQ.Id == currentCaptured);
            statusQ.OrderBy(statusQ.EnteredLineID.Ascending);

            using (var statusList = new CItemStatusQuantityCollection())
            {
                statusList.Load(statusQ);
                for (int i = Math.Min(2, statusList.Count), j = 0; j < i; j++)
                {
                    var s = statusList[j];
                    // MethodOfEntry, AdditionalItemComment and QtyExceededComment are shared by
                    // the whole item. When both rows carry a value, the second row's value wins.
                    item.MethodOfEntry = s.GetValue<string>("DataEntryMechanism");
                    var statusName = s.ItemStatus;
                    var statusCode = CodesLoader.Code(statusName, itemScanningProcessObserver.ApplicableStatusFunction);
                    // A missing StatusQuantity is recorded as 0. The saved questionnaire, photo
                    // and signature image ids are carried over into the line's Status.
                    item.ItemStatusLines[j] = new IdentifiableItem.ItemStatusLine(statusCode)
                    {ItemQty= s.StatusQuantity.HasValue?s.StatusQuantity.Value:0, Status=new Status()
                                                                     {
                                                                         CapturedQuestionnaireID =s.QuestionnaireID, ImageGroupID = s.PhotoImageGroupID,
                                                                         SignatureImageGroupID = s.SignatureImageGroupID } };
                    // A comment is set only when the attribute yields non-null text, so an absent
                    // attribute leaves any earlier comment unchanged.
                    var addComment = Utils.Xml.Text(s.AttributeXml(CItemStatusQuantity.Attribute.AdditionalItemComment));
                    if (addComment != null)
                    {
                        item.AdditionalItemComment = new Comment() {Text = addComment};
                    }
                    var qtyExceededComment = Utils.Xml.Text(s.AttributeXml(CItemStatusQuantity.Attribute.QtyExceededComment));
                    if (qtyExceededComment != null)
                    {
                        item.QtyExceededComment = new Comment() { Text = qtyExceededComment };
                    }
                    var statusComment = Utils.Xml.Text(s.AttributeXml(CItemStatusQuantity.Attribute.StatusComment));
                    if (statusComment != null)
                    {
                        item.ItemStatusLines[j].Status.StatusComment = new Comment() { Text = statusComment };
                    }
                    var quantityLineId = s.Id;
                    {
                        // Runs one query per status line, so at most two, to load the individual
                        // items recorded against that line's quantity row.
                        var individualQuery = new CIndividualItemQuery();
                        individualQuery.SelectAll();
                        individualQuery.Where(individualQuery.ItemStatusQuantityID == quantityLineId);
                        using (var individualItems = new CIndividualItemCollection())
                        {
                            individualItems.Load(individualQuery);
                            foreach (var ii in individualItems)
                            {
                                // Each individual item is recorded under the same line index j as
                                // its status line.
                                item.RecordItem(j, ii.SecondaryItemID, ii.ActualItemID, ii.RecordedAt);
                            }
                        }
                    }
                }
            }
        }
    }
}
