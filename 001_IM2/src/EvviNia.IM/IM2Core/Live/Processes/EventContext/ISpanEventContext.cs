/*
 * Extends IEventContext so that callers can also fetch start and end information for a span event.
 */
using Evvinia.CEApp.Processes;

namespace Evvinia.CEApp
{
    public interface ISpanEventContext : IEventContext
    {
        StartAndEndOfInfo GetSpanInfo(SpanEvent spanEvent);
    }
}
