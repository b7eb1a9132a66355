/*
 * Contract for a viewer that takes an event list together with a configuration loader.
 */
using BraneRio;

namespace Evvinia.CEApp.Processes.UserActivities
{
    public interface IEventLogViewer
    {
        void SetCollection(EventBoundList collection, ConfigurationLoader config);
    }
}
