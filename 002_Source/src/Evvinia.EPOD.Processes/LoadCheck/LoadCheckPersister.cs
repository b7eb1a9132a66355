/*
 * Writes a finished load check to storage. StartSave saves one CInventoryData header,
 * SaveIdentifiableItem saves a CInventoryItemData per item plus a CInventoryItemStatusQuantity per
 * entered status line, and EndSave marks any linked task done and records LoadChecked. StartSave
 * must run before the other two, since both read inventoryData, which is null until then.
 */
using System.Data.SqlTypes;
using System.Linq;
using System.Xml;
using Evvinia.CEApp.Processes.ItemIdentification;
using Evvinia.CEApp.ProcessControl.ProcessControllerBases;
using Evvinia.CEApp.Processes.LoadBase;

namespace Evvinia.CEApp.Processes.LoadBase
{
    internal class LoadCheckPersister : ItemScanningPersisterBase
    {
        public LoadCheckPersister(IItemScanningProcessObserver observer, ITaskProcessObserver taskController)
            : base(observer, taskController)
        {}

        public LoadCheckPersister(IItemScanningProcessObserver observer)
            : base(observer)
        {}

        /// <summary>
        /// Created once per persister, so all item rows from this instance point to the same header
        /// Id.
        /// </summary>
        private readonly System.Guid inventoryDataId = System.Guid.NewGuid();
        private BraneRio.CInventoryData inventoryData;

        protected override void StartSave()
        {
            inventoryData = new BraneRio.CInventoryData()
            {
                Id = inventoryDataId,
                InternalJobSetID = RunActivity.JobSetStrategy.CurrentInternalJobSetID,
                PrimaryUser = UserActivity.UserAPI.PrimaryUser.UserID,
                InventoryGPS = AppGlobals.RecordGPS(),
                InventoryTime = Clock.UtcNow,
                RecordCreateTime = Observer.ProcessStart,
                QuestionnaireID = null,
                EventID = System.Guid.NewGuid()
            };

            // With no task controller the header has no task link, and EndSave then skips the task
            // status update.
            if (TaskController != null)
            {
                inventoryData.CTaskDataID = TaskController.CapturedTaskRecord.Id;
            }

            inventoryData.Save();
        }

        protected override void SaveIdentifiableItem(IdentifiableItem identifiableItem)
        {
            SaveCInventoryItemData(identifiableItem);
        }

        protected override void EndSave()
        {
            if (TaskController != null)
            {
                TaskController.CapturedTaskRecord.TaskStatusTime = Clock.UtcNow;
                TaskController.CapturedTaskRecord.TaskStatusGPS = AppGlobals.RecordLatestGPS();
                TaskController.SetDefaultDoneStatus();
            }

            // The event is recorded under the EventID stored on the header, which ties the
            // LoadChecked event to the saved inventory record.
            EventRecording.Instant(inventoryData.EventID.Value, EPOD.Events.Instant.LoadChecked, EventData.Empty, Context.Inferred);
        }

        private void SaveCInventoryItemData(IdentifiableItem identifiableItem)
        {
            var cInventoryItemDataId = System.Guid.NewGuid();

            var itemData = new BraneRio.CInventoryItemData()
            {
                Id = cInventoryItemDataId,
                CInventoryDataID = inventoryData.Id,
                InternalJobSetID = RunActivity.JobSetStrategy.CurrentInternalJobSetID,
                DataEntryMechanism = identifiableItem.MethodOfEntry,
                RecordCreateTime = Clock.UtcNow,
                ItemID = identifiableItem.ItemID,
                DisplayedItemID = identifiableItem.DisplayedItemID,
                ItemType = identifiableItem.ItemType,
                ItemIDMatchMode = identifiableItem.MatchMode,
                ExpectedQuantity = (decimal)identifiableItem.ExpectedQty,
                InternalItemID = identifiableItem.InternalItemID
            };

            // The XML is built only when there is something to put in it. Consignor and
            // AdditionalData share one AttributeData root, for example a consignor alone gives a
            // root with just a ConsignorName child. With neither present, ItemAttributesXml is
            // left unset.
            XmlElement xmlElement = null;
            if (!string.IsNullOrEmpty(identifiableItem.Consignor))
            {
                xmlElement = NewAttributeData();

                var consignorNode = xmlElement.OwnerDocument.CreateElement("ConsignorName");
                consignorNode.InnerText = identifiableItem.Consignor;
                xmlElement.AppendChild(consignorNode);
            }
            if (!string.IsNullOrEmpty(identifiableItem.AdditionalData))
            {
                xmlElement = xmlElement ?? NewAttributeData();

                var consignorNode = xmlElement.OwnerDocument.CreateElement("AdditionalItemInformation");
                consignorNode.InnerText = identifiableItem.AdditionalData;
                xmlElement.AppendChild(consignorNode);
            }

            if (xmlElement != null)
            {
                itemData.ItemAttributesXml = xmlElement.OwnerDocument;
            }

            // The item is saved before its status lines because each status row refers to
            // cInventoryItemDataId.
            itemData.Save();

            // Null slots and pending lines are skipped, but the array index is still passed on as
            // EnteredLineID. Lines [a, null, b] are saved with EnteredLineID 0 and 2, keeping the
            // gap.
            for (var i = 0; i < identifiableItem.ItemStatusLines.Length; i++)
            {
                if (identifiableItem.ItemStatusLines[i] == null) continue;
                if (identifiableItem.ItemStatusLines[i].IsPending) continue;

                SaveQuestionnaire(identifiableItem, i);
                SaveInventoryItemStatusQuantity(identifiableItem, i, cInventoryItemDataId);
            }
        }

        /// <summary>
        /// Each call makes a new document holding only the root element and returns that element;
        /// callers reach the document through OwnerDocument.
        /// </summary>
        private XmlElement NewAttributeData()
        {
            var xmlDoc = new XmlDocument();
            var doc = xmlDoc.CreateElement("AttributeData");
            xmlDoc.AppendChild(doc);
            return doc;
        }

        private void SaveInventoryItemStatusQuantity(IdentifiableItem item, int itemStatusLineIndex, System.Guid cInventoryItemDataId)
        {
            var id = System.Guid.NewGuid();
            var isl = item.ItemStatusLines[itemStatusLineIndex];

            // RecordedAt is the earliest ScannedAt among the line's scans. The line's status code,
            // quantity and image group IDs are copied, and the record is linked to the item by
            // cInventoryItemDataId.
            var data = new BraneRio.CInventoryItemStatusQuantity()
            {
                Id = id,
                CInventoryItemDataID = cInventoryItemDataId,
                InternalJobSetID = RunActivity.JobSetStrategy.CurrentInternalJobSetID,
                RecordedAt = item.ItemStatusLines[itemStatusLineIndex].ScannedItems.Min(scan => scan.ScannedAt),
                ItemStatus = isl.ItemCode.StatusCodeID,
                StatusQuantity = (int)isl.ItemQty,
                PhotoImageGroupID = isl.Status.ImageGroupID,
                SignatureImageGroupID = isl.Status.SignatureImageGroupID,
                EnteredLineID = itemStatusLineIndex,
                QuestionnaireID = null
            };

            // Attributes are added before Save so they are written with the same record.
            data.ItemStatusQuantityAttributes = GetItemStatusQuantityAttribute(item, itemStatusLineIndex);
            data.Save();
        }
    }
}
