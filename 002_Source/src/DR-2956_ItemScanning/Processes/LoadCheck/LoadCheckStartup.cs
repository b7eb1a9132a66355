/*
 * Sets up the load-check version of the item scanning process. It supplies the ad hoc job and task
 * types, the "PRESENT" task direction and the LoadCheck status functions. It also creates the item
 * options, an on-vehicle item calculator and a LoadCheckPersister bound to the observer and task
 * controller. The calculator is given the IDs of item types that the shared item type cache flags
 * as excluded from load check. Extra setup turns on automatic prompting for a second status and
 * sets the screen, category and status titles from the translator.
 */
using System.Linq;
using System.Collections.Generic;
using Evvinia.CEApp;
using Evvinia.CEApp.Processes.ItemIdentification;
using Evvinia.CEApp.Processes.LoadBase;

namespace Evvinia.CEApp.Processes.LoadCheck
{
    public class LoadCheckStartup : ItemScanningStartupBase
    {
        private const string AdhocJobType = "ADHOCJOB";
        private const string AdhocTaskType = "ADHOCTASK";

        private readonly ConfigurationLoader config;

        public LoadCheckStartup() 
        {
            config = new ConfigurationLoader(ConfigurationLoader.GroupName.LoadCheck);
        }

        /// <summary>
        /// The list is rebuilt from the cache on every read, and ToList makes it a snapshot. Each
        /// calculator created sees the exclusion flags as they stand at that moment, not later
        /// changes.
        /// </summary>
        private static IEnumerable<string> ExcludedItemTypes
        {
            get
            {
                return ItemTypeCache
                    .Where(i => i.ExcludeFromLoadCheck)
                    .Select(ex => ex.ItemTypeID).ToList();
            }
        }

        protected override ApplicableFunctions ApplicableStatusFunction
        {
            get { return ApplicableFunctions.LoadCheck; }
        }

        protected override string AdHocTaskType
        {
            get { return AdhocTaskType; }
        }

        protected override string AdHocJobType
        {
            get { return AdhocJobType; }
        }

        protected override string TaskDirectionType
        {
            get { return "PRESENT"; }
        }

        /// <summary>
        /// This static field is set when the type is initialised, so it is already there when
        /// ExcludedItemTypes first reads it.
        /// </summary>
        private static readonly IEntityCache<BraneRio.SItemType> ItemTypeCache = Program.EntityCacheManager.GetCache<BraneRio.SItemType>();
        
        protected override AdditionalItemOptions CreateAdditionalItemOptions()
        {
            return new AdditionalItemOptions(config);
        }

        protected override void PerformAdditionalConfig()
        {
            // Set before the titles; all four values go onto the shared observer that the
            // persister also receives.
            ItemScanningProcessObserver.AutoPromptForSecondStatus = true;

            ItemScanningProcessObserver.ScreenTitle = Translator.Text("ScreenTitle");
            ItemScanningProcessObserver.CategoryTitle = Translator.Text("CategoryTitle");
            ItemScanningProcessObserver.StatusTitle = Translator.Text("StatusTitle");
        }

        protected override ItemCalculatorBase CreateItemCalculator(bool readOnly)
        {
            // Passes the exclusion snapshot and the LoadCheck configuration group so the
            // calculator ignores excluded item types when it counts items on the vehicle.
            return new OnVehicleItemCalculator(ExcludedItemTypes, ConfigurationLoader.GroupName.LoadCheck);
        }

        protected override IItemScanningPersister CreatePersister()
        {
            return new LoadCheckPersister(ItemScanningProcessObserver, TaskController);
        }

        protected override void RaiseStartedEvent()
        {
            // Records an instant LoadCheckStarted event with no data; the LoadChecked event is
            // recorded separately when the persister finishes saving.
            EventRecording.Instant(Evvinia.EPOD.Events.Instant.LoadCheckStarted, EventData.Empty, Context.Inferred);
        }
    }
}
