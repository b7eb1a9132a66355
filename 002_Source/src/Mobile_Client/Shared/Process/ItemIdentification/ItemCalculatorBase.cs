/*
 * Abstract base for calculators that build the expected item list for a task. Its static
 * constructor registers two shared caches of type descriptions keyed by CodeID, both limited to
 * the default language: one for units of measure (parent table "UOM") and one for item types
 * ("TYP"). Subclasses implement Calculate and use the two helpers to turn codes into display text.
 */
using Evvinia.CEApp.ProcessControl.ProcessControllerBases;
using Evvinia.Synchronization.Client;
using BraneRio;

namespace Evvinia.CEApp.Processes.ItemIdentification
{
    public abstract class ItemCalculatorBase
    {
        private static readonly IEntityCache<STypeDescription> UomDescriptions;
        private static readonly IEntityCache<STypeDescription> ItemTypeDescriptions;
        private static readonly STypeDescription NoDescription;

        public abstract ItemCalculatorResults Calculate(ITaskProcessObserver taskObserver,
                                                        IItemScanningProcessObserver itemScanningProcessObserver,
                                                        CategoryList categoryList,
                                                        bool readOnly);

        protected string GetDisplayedItemType(string itemType)
        {
            // An item type with no cached description yields an empty string rather than null.
            STypeDescription itemTypeEntry = ItemTypeDescriptions[itemType];
            if (itemTypeEntry == null)
                return string.Empty;
            else
                return itemTypeEntry.LongText;
        }

        protected STypeDescription GetUomDescription(string uom)
        {
            // Falls back to the shared NoDescription instance, so callers can read ShortText and
            // LongText without a null check.
            return UomDescriptions[uom] ?? NoDescription;
        }

        static ItemCalculatorBase()
        {
            // Each registration passes a check that the Reference sync schema exists, then the key
            // selector and the query filter.
            UomDescriptions = Program.EntityCacheManager.Register<STypeDescription, STypeDescriptionCollection, STypeDescriptionQuery>(
                () => SyncSchema.SchemaExists(SyncProfiles.Reference),
                std => std.CodeID,
                stdq => stdq.LanguageID == Program.BaseConfig.ActiveSettings.DefaultLanguageCode &
                        stdq.ParentTable == "UOM");

            ItemTypeDescriptions = Program.EntityCacheManager.Register<STypeDescription, STypeDescriptionCollection, STypeDescriptionQuery>(
                () => SyncSchema.SchemaExists(SyncProfiles.Reference),
                std => std.CodeID,
                stdq => stdq.LanguageID == Program.BaseConfig.ActiveSettings.DefaultLanguageCode &
                        stdq.ParentTable == "TYP");

            NoDescription = new STypeDescription();
            NoDescription.ShortText = string.Empty;
            NoDescription.LongText = string.Empty;
        }
    }
}
