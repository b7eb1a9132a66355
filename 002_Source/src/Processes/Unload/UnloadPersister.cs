/*
 * Item persister for unload scanning. It adds item records for scanned items that the selected
 * task does not already hold, and then does the normal save. The constructor takes a single
 * snapshot of the task's internal item IDs. SaveIdentifiableItem checks each non-additional item
 * against that snapshot. For an unknown item it creates a master item record and a running item
 * record before handing off to the base save.
 */
using System;
using System.Linq;
using BraneRio;
using Evvinia.CEApp.Processes.ItemHandling;
using Evvinia.CEApp.Processes.ItemIdentification;
using Evvinia.CEApp.ProcessControl.ProcessControllerBases;
using Evvinia.Utils;

namespace Evvinia.CEApp.Processes.Unload
{
    internal class UnloadPersister : ItemHandlingPersister
    {
        /// <summary>
        /// Filled once in the constructor. CreateNewCopyItem does not add to it.
        /// </summary>
        private readonly Set<string> existingItemRecordIds;

        public UnloadPersister(IItemScanningProcessObserver observer, ITaskProcessObserver taskController)
            : base(observer, taskController)
        {
            // Needs TaskController.SelectedTask to be set already, because the query reads its
            // InternalTaskID.
            existingItemRecordIds = GetExistingItemsIds();
        }

        private Set<string> GetExistingItemsIds()
        {
            using (var itemData = new MItemDataCollection())
            {
                var q = new MItemDataQuery("MI");
                // Only InternalItemID is selected, since the set needs nothing else.
                q.Select(q.InternalItemID).Where(q.InternalTaskID == TaskController.SelectedTask.InternalTaskID);
                itemData.Load(q);
                return new Set<string>(itemData.Select(mi => mi.InternalItemID));
            }
        }

        protected override void SaveIdentifiableItem(IdentifiableItem identifiableItem)
        {
            // Items flagged additional never get a copy record here, even when their ID is
            // unknown.
            if (!identifiableItem.IsAdditional && !existingItemRecordIds.Contains(identifiableItem.InternalItemID))
            {
                CreateNewCopyItem(identifiableItem);
            }

            // The base save runs in both cases, after any copy record has been written.
            base.SaveIdentifiableItem(identifiableItem);
        }

        /// <summary>
        /// Writes a master item record for the scanned item under the current job set and task,
        /// then writes a running record that points to it.
        /// </summary>
        private void CreateNewCopyItem(IdentifiableItem identifiableItem)
        {
            // ExpectedQuantity is 0 and UserCreated is "Y", so the record carries no expected
            // amount and is marked as user-created.
            var data = new MItemData
            {
                InternalItemID = identifiableItem.InternalItemID,
                Deleted = "N",
                DisplayedItemID = identifiableItem.DisplayedItemID, 
                ExpectedQuantity = 0,
                InternalJobSetID = TaskController.JobController.JobInfo.InternalJobSetID,
                InternalTaskID = TaskController.SelectedTask.InternalTaskID,
                ItemAttributes = null,
                ItemCreationTime = Clock.UtcNow,
                ItemID = identifiableItem.ItemID,
                ItemIDMatchMode = identifiableItem.MatchMode,
                ItemLevelDataCapture = null,
                ItemType = identifiableItem.ItemType,
                PhotoRequired = "N",
                PrimaryIdentifierType = identifiableItem.PrimaryIdentifierType,
                SecondaryIdentifierType = null,
                SignatureRequired = "N",
                UserCreated = "Y"
            };
            data.Save();
            // Built after data.Save() so that it copies the IDs from the saved master record.
            var runningData = new UItemData
            {
                CurrentCapturedRecordID = null,
                InternalItemID = data.InternalItemID,
                InternalJobSetID = data.InternalJobSetID
            };
            runningData.Save();
        }
    }
}
