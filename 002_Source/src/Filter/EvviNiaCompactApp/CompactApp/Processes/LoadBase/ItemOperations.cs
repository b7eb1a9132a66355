/*
 * Declares a contract that maps an item ID to a decimal display order.
 */
using BraneRio;

using Evvinia.CEApp.Processes.Events; //RecordedEvent

namespace Evvinia.CEApp.Processes.LoadBase
{
    interface IDisplayOrderGenerator
    {
        decimal DisplayOrder(string itemid);
    }

}
