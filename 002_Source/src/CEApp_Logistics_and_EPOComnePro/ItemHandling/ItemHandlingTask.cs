/*
 * Sets up the item-handling task process and the startup that supplies its persister,
 * additional-item options and item calculator. A caller may run CustomiseItemHandlingProcess to
 * put titles and help text on the scanning observer. If nobody has done so when
 * InitialiseItemScanningForms runs, translated defaults are applied instead, and the initialised
 * flag keeps those defaults from overwriting a caller's own setup.
 */
using System;
using Evvinia.CEApp.Processes.ItemIdentification;
using Evvinia.EPOD.Processes;
using Evvinia.CEApp.Forms;
using BraneRio;
namespace Evvinia.CEApp.Processes.ItemHandling
{
    public class ItemHandlingProcess : ItemScanningTaskProcessBase<ItemHandlingStartup>
    {
        public ItemHandlingProcess()
        {
            initialised = false;
        }

        public override bool ReadOnlyModeSupported
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Short form: one title and one help text serve both the category and status screens, with
        /// no extra fields.
        /// </summary>
        public void CustomiseItemHandlingProcess(string taskClassName, string itemHandlingTitle, string categoryStatusTitle, string categoryHelpText, bool autoPromptForSecondStatus)
        {
            CustomiseItemHandlingProcess(taskClassName, itemHandlingTitle, categoryStatusTitle, categoryStatusTitle, categoryHelpText, categoryHelpText, autoPromptForSecondStatus, null);
        }
        public void CustomiseItemHandlingProcess(string taskClassName, string itemHandlingTitle, string categoryTitle, string statusTitle, string categoryHelpText, string statusHelpText, bool autoPromptForSecondStatus, Action<IItemScanningProcessObserver> extraFields)
        {
            ItemScanningProcessObserver.TaskClassName = taskClassName;
            // The read-only flag is copied as it stands at the time of this call.
            ItemScanningProcessObserver.IsReadOnly = IsReadOnly;
            ItemScanningProcessObserver.ScreenTitle = itemHandlingTitle;
            ItemScanningProcessObserver.CategoryTitle = categoryTitle;
            ItemScanningProcessObserver.StatusTitle = statusTitle;
            ItemScanningProcessObserver.CategoryHelpText = categoryHelpText;
            ItemScanningProcessObserver.StatusHelpText = statusHelpText;
            ItemScanningProcessObserver.AutoPromptForSecondStatus = autoPromptForSecondStatus;

            // extraFields runs after the standard fields are set, so it can still override any of
            // them.
            if (extraFields != null)
            {
                extraFields(ItemScanningProcessObserver);
            }
            initialised = true;
        }

        bool initialised = false;
        protected override void InitialiseItemScanningForms()
        {
            if (!initialised)
            {
                var translator = TranslatorFactory.ForName(Name);
                // Defaults: an empty task class name, the translated status title for both
                // category and status, empty help text and no automatic second-status prompt.
                CustomiseItemHandlingProcess("", translator.Text("ItemHandlingTitle"), translator.Text("StatusTitle"), "", false);
            }
        }
    }

    public class ItemHandlingStartup : ItemScanningStartupBase
    {
        protected override ApplicableFunctions ApplicableStatusFunction
        {
            get { return ApplicableFunctions.ItemStatus; }
        }

        protected override string TaskDirectionType
        {
            get { return TaskController.SelectedTask.TaskDirection; }
        }

        /// <summary>
        /// Each call builds a new persister bound to this startup's observer and task controller.
        /// </summary>
        protected override IItemScanningPersister CreatePersister()
        {
            return new ItemHandlingPersister(ItemScanningProcessObserver, TaskController);
        }

        protected override AdditionalItemOptions CreateAdditionalItemOptions()
        {
            return new AdditionalItemOptions(TaskController.SelectedTask);
        }

        protected override ItemCalculatorBase CreateItemCalculator(bool readOnly)
        {
            return new TaskItemCalculator();
        }
    }
}
