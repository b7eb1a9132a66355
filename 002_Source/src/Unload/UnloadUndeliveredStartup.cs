/*
 * Variant of the unload startup that, on a first editable attempt, builds the items with the
 * undelivered-items calculator instead of the on-vehicle one. It keeps the same excluded types and
 * group, and otherwise uses the task's items.
 */
using Evvinia.CEApp.Processes.ItemIdentification;
using Evvinia.EPOD.Events;

namespace Evvinia.CEApp.Processes.Unload
{
    public class UnloadUndeliveredStartup : UnloadStartup
    {
        protected override ItemCalculatorBase CreateItemCalculator(bool readOnly)
        {
            bool isRepeatAttempt = !TaskController.SelectedTask.IsFirstAttempt;

            if (!readOnly && !isRepeatAttempt)
            {
                return new UndeliveredItemCalculator(ExcludedItemTypes, ConfigurationLoader.GroupName.Unload);
            }

            return new TaskItemCalculator();
        }
    }
}
