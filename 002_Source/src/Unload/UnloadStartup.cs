/*
 * Item scanning startup for the unload task. It scans with the ItemStatus function and the
 * direction "OFF", sets the unload screen titles, saves through UnloadPersister and records an
 * unload-started event once the base Run succeeds. On a first, editable attempt the items come
 * from the on-vehicle calculator, minus item types the task type does not include. Read-only runs
 * and repeat attempts use the task's own items.
 */
using System.Collections.Generic;
using System.Linq;
using Evvinia.CEApp;
using Evvinia.CEApp.Language;
using Evvinia.CEApp.Processes.ItemIdentification;
using Evvinia.EPOD.Events;
using BraneRio;

namespace Evvinia.CEApp.Processes.Unload
{
    public class UnloadStartup : ItemScanningStartupBase
    {
        /// <summary>
        /// Cache of every item type; it is the universe from which ExcludedItemTypes subtracts the
        /// included ones.
        /// </summary>
        private static readonly IEntityCache<SItemType> ItemTypeCache = Program.EntityCacheManager.GetCache<SItemType>();

        /// <summary>
        /// When the task type lists included item types, every other cached item type ID is
        /// excluded. For example, a cache of {A, B, C} with {A} included gives {B, C}. A null task
        /// type or an empty list excludes nothing. The result is evaluated lazily when enumerated.
        /// </summary>
        protected IEnumerable<string> ExcludedItemTypes
        {
            get
            {
                STaskType taskType = TaskController.SelectedTask.TaskTypeEntity;

                if (taskType != null && taskType.IncludedItemTypes.Count() > 0)
                {
                    return ItemTypeCache.Select(it => it.ItemTypeID).Except(taskType.IncludedItemTypes);
                }

                return Enumerable.Empty<string>();
            }
        }

        protected override ApplicableFunctions ApplicableStatusFunction
        {
            get { return ApplicableFunctions.ItemStatus; }
        }

        protected override string TaskDirectionType
        {
            get { return "OFF"; }
        }

        protected override AdditionalItemOptions CreateAdditionalItemOptions()
        {
            return new AdditionalItemOptions(TaskController.SelectedTask);
        }
        
        protected override void PerformAdditionalConfig()
        {
            // Called from the base Run before the task-level values are set. The second-status
            // prompt is forced on for unload.
            ItemScanningProcessObserver.AutoPromptForSecondStatus = true;
            ItemScanningProcessObserver.ScreenTitle = Translator.Text("ScreenTitle");
            ItemScanningProcessObserver.CategoryTitle = Translator.Text("CategoryTitle");
            ItemScanningProcessObserver.StatusTitle = Translator.Text("StatusTitle");
        }
        
        protected override ItemCalculatorBase CreateItemCalculator(bool readOnly)
        {
            // The on-vehicle calculator is used only on an editable first attempt; every other
            // case rebuilds the items from the task.
            bool isRepeatAttempt = !TaskController.SelectedTask.IsFirstAttempt;

            if (!readOnly && !isRepeatAttempt)
            {
                return new OnVehicleItemCalculator(ExcludedItemTypes, ConfigurationLoader.GroupName.Unload);
            }

            return new TaskItemCalculator();
        }

        protected override IItemScanningPersister CreatePersister()
        {
            return new UnloadPersister(ItemScanningProcessObserver, TaskController);
        }

        protected override void RaiseStartedEvent()
        {
            // Reached only after the base Run finds both the Pending and Done default codes valid.
            EventRecording.Instant(Instant.UnloadStarted, EventData.Empty, Context.Inferred);
        }
    }
}
