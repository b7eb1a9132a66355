/*
 * Saves the items scanned in a captured task, then writes the task's result summary and overall
 * status. For each item, SaveIdentifiableItem first creates master records if the user added the
 * item. If the item was modified, it then writes a captured-data record, one status-quantity
 * record per settled status line and one record per scanned serial under that line. Last, it
 * tallies the item's settled lines into summaryDict and parentStatusCodes. EndSave reads that
 * shared tally to build an XML summary and pick a common status for the captured task record. An
 * item therefore counts toward the summary only if it passes through SaveIdentifiableItem before
 * EndSave runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using BraneRio;
using Evvinia.CEApp.Processes.ItemIdentification;
using Evvinia.CEApp.ProcessControl.ProcessControllerBases;
using Evvinia.Utils;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace Evvinia.CEApp.Processes.ItemHandling
{
    class ItemHandlingPersister : ItemScanningPersisterBase
    {
        public ItemHandlingPersister(IItemScanningProcessObserver observer, ITaskProcessObserver taskController)
            : base(observer, taskController)
        {
        }

        /// <summary>
        /// SaveAdditionalItem must run first: it assigns the new InternalItemID that SaveCItemData
        /// writes into the captured record and uses to find the UItemData row.
        /// </summary>
        protected override void SaveIdentifiableItem(IdentifiableItem identifiableItem)
        {
            if (identifiableItem.IsAdditional)
                SaveAdditionalItem(identifiableItem);

            // An unmodified item gets no captured records, but its settled lines are still counted
            // in the summary below.
            if (identifiableItem.ModifiedByUser || identifiableItem.ModifiedWithoutUser)
                SaveCItemData(identifiableItem);

            AddItemToSummary(identifiableItem);
        }

        /// <summary>
        /// Stamps the captured task with the summary XML, a status derived from the tally, the
        /// current UTC time and the latest GPS reading.
        /// </summary>
        protected override void EndSave()
        {
            TaskController.CapturedTaskRecord.ResultSummary = CalculateResultSummary();
            // Uses the TaskStatus category for its Done/Part fallback codes, while the summary
            // text uses the observer's status function category.
            TaskController.CapturedTaskRecord.TaskStatus = CalculateCommonTaskStatus(ApplicableFunctions.TaskStatus);

            TaskController.CapturedTaskRecord.TaskStatusTime = Clock.UtcNow;
            TaskController.CapturedTaskRecord.TaskStatusGPS = AppGlobals.RecordLatestGPS();
        }

        /// <summary>
        /// The new itemGuid identifies the captured record, links every status-quantity row to it
        /// and finally becomes the item's current captured record in UItemData.
        /// </summary>
        private void SaveCItemData(IdentifiableItem identifiableItem)
        {
            var itemGuid = Guid.NewGuid();
            var newDataRecord = new CItemData
            {
                DataEntryMechanism = identifiableItem.MethodOfEntry,
                Id = itemGuid,
                InternalItemID = identifiableItem.InternalItemID,
                InternalJobSetID = TaskController.SelectedTask.InternalJobSetID,
                ItemAttributes = null,
                RecordCreateTime = Clock.UtcNow,
                TaskCapturedID = TaskController.CapturedTaskRecord.Id
            };
            newDataRecord.Save();
            // The loop index is stored as EnteredLineID, and null or pending lines are skipped, so
            // the IDs can have gaps: lines [A, null, B] are saved as 0 and 2.
            for (int i = 0; i < identifiableItem.ItemStatusLines.Length; i++)
            {
                if (identifiableItem.ItemStatusLines[i] != null && (!identifiableItem.ItemStatusLines[i].IsPending))
                {
                    SaveQuestionnaire(identifiableItem, i);
                    SaveItemStatusQuantity(identifiableItem, i, itemGuid);
                }
            }

            // Update UItemData
            UpdateUItemData(identifiableItem, itemGuid);
        }

        /// <summary>
        /// Writes one row for status line x of item i. StatusQuantity is fixed at 1, and the real
        /// decimal quantities go into the XML attributes.
        /// </summary>
        private void SaveItemStatusQuantity(IdentifiableItem i, int x, Guid itemGuid)
        {
            // RecordedAt is the earliest scan time on the line, or now if nothing was scanned;
            // scans at 10:05 and 10:02 give 10:02.
            var itemStatusQuantity = new CItemStatusQuantity
            {
                Id = Guid.NewGuid(),
                InternalJobSetID = TaskController.SelectedTask.InternalJobSetID,
                CapturedItemID = itemGuid,
                RecordedAt = i.ItemStatusLines[x].ScannedItems.Select(scan => scan.ScannedAt).DefaultIfEmpty(Clock.UtcNow).Min(),
                ItemStatus = i.ItemStatusLines[x].ItemCode.StatusCodeID,
                StatusQuantity = 1,
                ItemStatusQuantityAttributes = ""
                ,PhotoImageGroupID = i.ItemStatusLines[x].Status.ImageGroupID,
				SignatureImageGroupID = i.ItemStatusLines[x].Status.SignatureImageGroupID,
				QuestionnaireID = i.ItemStatusLines[x].Status.CapturedQuestionnaireID,
				EnteredLineID = x
            };
            // Replaces the empty initial value. A line quantity of 2.5 with 3 expected yields
            // <DecimalQuantities><DecimalItemQuantity>2.5</DecimalItemQuantity><DecimalExpectedQuantity>3</DecimalExpectedQuantity></DecimalQuantities>.
            itemStatusQuantity.ItemStatusQuantityAttributes = "<DecimalQuantities>";
            itemStatusQuantity.ItemStatusQuantityAttributes += "<DecimalItemQuantity>" + i.ItemStatusLines[x].ItemQty.ToString() + "</DecimalItemQuantity>";
            itemStatusQuantity.ItemStatusQuantityAttributes += "<DecimalExpectedQuantity>" + i.ExpectedQty.ToString() + "</DecimalExpectedQuantity>";
            itemStatusQuantity.ItemStatusQuantityAttributes += "</DecimalQuantities>";
            // The parent row is saved before its individual-item rows, which carry its Id as
            // ItemStatusQuantityID.
            itemStatusQuantity.Save();
            foreach (var item in i.ItemStatusLines[x].ScannedItems)
                SaveIndividualItem(item, itemStatusQuantity.Id.Value);
        }

        /// <summary>
        /// One row per scanned serial, keeping the resolved ItemID as ActualItemID and the raw
        /// barcode text as SecondaryItemID.
        /// </summary>
        private void SaveIndividualItem(IdentifiableItem.SerialisedItem item, Guid itemStatusGuid)
        {
            var newIndividualItemRecord = new CIndividualItem
            {
                Id = Guid.NewGuid(),
                InternalJobSetID = TaskController.SelectedTask.InternalJobSetID,
                RecordedAt = item.ScannedAt,
                ActualItemID = item.ItemID,
                SecondaryItemID = item.BarcodeScanned,
                ItemStatusQuantityID = itemStatusGuid,
                PhotoImageGroupID = null
            };
            newIndividualItemRecord.Save();
        }

        /// <summary>
        /// Changes the passed item by giving it a new hyphenated GUID string as InternalItemID. It
        /// then creates a user-created master record with an expected quantity of 0, plus a
        /// UItemData row with no current captured record for UpdateUItemData to fill later.
        /// </summary>
        private void SaveAdditionalItem(IdentifiableItem i)
        {
            i.InternalItemID = Guid.NewGuid().ToString("D");
            var newItemDataRecord = new MItemData
            {
                InternalItemID = i.InternalItemID,
                Deleted = "N",
                DisplayedItemID = i.DisplayedItemID,
                ExpectedQuantity = 0,
                InternalJobSetID = TaskController.SelectedTask.InternalJobSetID,
                InternalTaskID = TaskController.SelectedTask.InternalTaskID,
                ItemAttributes = null,
                ItemCreationTime = Clock.UtcNow,
                ItemID = i.ItemID,
                ItemIDMatchMode = (string)i.MatchMode,
                ItemLevelDataCapture = null,
                ItemType = i.ItemType,
                PhotoRequired = "N",
                PrimaryIdentifierType = Observer.AdditionalItems.Identifier,
                SecondaryIdentifierType = null,
                SignatureRequired = "N",
                UserCreated = "Y"
            };
            newItemDataRecord.Save();

            var newUItemDataRecord = new UItemData
            {
                CurrentCapturedRecordID = null,
                InternalItemID = newItemDataRecord.InternalItemID,
                InternalJobSetID = newItemDataRecord.InternalJobSetID
            };
            newUItemDataRecord.Save();
        }

        /// <summary>
        /// If no UItemData row exists for the item, nothing is saved; for an additional item, the
        /// row was created moments earlier in SaveAdditionalItem.
        /// </summary>
        private void UpdateUItemData(IdentifiableItem i, Guid itemGuid)
        {
            var uItemData = new UItemData();
            if (uItemData.LoadByPrimaryKey(i.InternalItemID))
            {
                uItemData.CurrentCapturedRecordID = itemGuid;
                uItemData.Save();
            }
        }

        /// <summary>
        /// Keys have the form "type|status|group", so lines that share item type, status code and
        /// group merge into one summary line.
        /// </summary>
        private readonly Dictionary<string, ItemSummaryLine> summaryDict = new Dictionary<string, ItemSummaryLine>();
        /// <summary>
        /// Holds distinct parent status codes, never more than two, because the status calculation
        /// only needs to tell none, one, or several apart.
        /// </summary>
        private readonly List<string> parentStatusCodes = new List<string>();

        /// <summary>
        /// Each settled line counts as 1 regardless of its ItemQty. The first line seen for a key
        /// fixes that entry's displayed type, parent status and done flag.
        /// </summary>
        private void AddItemToSummary(IdentifiableItem i)
        {
            foreach (var statusLine in i.ItemStatusLines)
            {
                if (statusLine == null || statusLine.IsPending)
                    continue;

                var key = string.Format("{0}|{1}|{2}", i.ItemType, statusLine.ItemCode.StatusCodeID, i.ItemGroup);
                if (!summaryDict.ContainsKey(key))
                {
                    summaryDict[key] = new ItemSummaryLine
                    {
                        ItemStatus = statusLine.ItemCode.StatusCodeID,
                        ItemType = i.DisplayedItemType,
                        ParentStatus = statusLine.ItemCode.ParentStatusCodeID,
                        BehaviourIsDone = statusLine.IsDone,
                        Group = i.ItemGroup
                    };

                    // Stops adding once two distinct parents are known, which is already enough to
                    // mark the statuses as mixed.
                    if (parentStatusCodes.Count < 2 && !parentStatusCodes.Contains(statusLine.ItemCode.ParentStatusCodeID))
                        parentStatusCodes.Add(statusLine.ItemCode.ParentStatusCodeID);
                }

                summaryDict[key].Qty += 1;
            }
        }

        /// <summary>
        /// Example: parents {X} gives X. Parents {X, Y} gives the Part code. No lines and an empty
        /// TaskSize gives the Done code, while no lines with a TaskSize set gives Part.
        /// </summary>
        protected string CalculateCommonTaskStatus(ApplicableFunctions statusFunction)
        {
            if (parentStatusCodes.Count == 1)
                return parentStatusCodes.First();

            //- If task has no size and there are no lines, it's done, otherwise it's part
            if (parentStatusCodes.Count == 0 && string.IsNullOrEmpty(Observer.TaskSize))
                return CodesLoader.Categories(statusFunction, Observer.ApplicableJobType, Observer.ApplicableTaskType).Code(DefaultCodes.Done).StatusCodeID;
            else
                return CodesLoader.Categories(statusFunction, Observer.ApplicableJobType, Observer.ApplicableTaskType).Code(DefaultCodes.Part).StatusCodeID;
        }

        /// <summary>
        /// One aggregated row of the summary; AddXmlResults adds it as a &lt;summary&gt; element
        /// with its count and codes as attributes.
        /// </summary>
        class ItemSummaryLine
        {
            public string ItemType { get; set; }
            public string ItemStatus { get; set; }
            public int Qty { get; set; }
            public string ParentStatus { get; set; }
            public bool BehaviourIsDone { get; set; }
            public string Group { get; set; }

            public void AddXmlResults(XmlDocument doc, XmlNode results, string codeText, string taskDirection)
            {
                var node = doc.CreateElement("summary");
                node.SetAttribute("qty", string.Format("{0}", Qty));
                node.SetAttribute("type", ItemType);
                node.SetAttribute("status", ItemStatus);
                node.SetAttribute("parentstatus", ParentStatus);
                node.SetAttribute("codetext", codeText);
                node.SetAttribute("direction", taskDirection);
                node.SetAttribute("done", BehaviourIsDone ? "true" : "false");
                node.SetAttribute("group", Group);
                results.AppendChild(node);
            }
        }

        /// <summary>
        /// Returns &lt;result readable="..."&gt; with one summary child per tally entry. A repeated
        /// StatusCodeID in the category makes Add throw, and a tallied status missing from the
        /// category makes the lookup throw.
        /// </summary>
        private string CalculateResultSummary()
        {
            // Build dictionary to lookup stats by name
            var stats = CodesLoader.Categories(Observer.ApplicableStatusFunction, Observer.ApplicableJobType, Observer.ApplicableTaskType).Codes();
            var codesDict = new Dictionary<string, Code>();
            foreach (var c in stats)
                codesDict.Add(c.StatusCodeID, c);

            var xmlResult = new XmlDocument();
            var resultsNode = xmlResult.CreateElement("result");
            xmlResult.AppendChild(resultsNode);

            // Merges quantities whose display text matches, so the same type and status in two
            // groups add up: 3 and 2 become one "5 BOX Delivered".
            var readable = new DefaultingDictionary<string, int>();
            string codeText;
            foreach (var summaryLine in summaryDict.Values)
            {
                codeText = codesDict[summaryLine.ItemStatus].LongText;
                summaryLine.AddXmlResults(xmlResult, resultsNode, codeText, Observer.TaskDirection);

                var display = string.Format("{0} {1}", summaryLine.ItemType, codeText);
                readable[display] += summaryLine.Qty;
            }

            // Entries are written as "count type text" and joined with ";\r\n", for example "5 BOX
            // Delivered;\r\n1 PALLET Damaged".
            var readableResult = string.Join(";\r\n", readable.Select(temp => string.Format("{0} {1}", temp.Value, temp.Key)).ToArray());
            resultsNode.SetAttribute("readable", readableResult);
            return xmlResult.OuterXml;
        }
    }
}
