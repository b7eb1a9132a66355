/*
 * For a span event, supplies its context string and a DeleteOnEndEvent flag.
 */
namespace Evvinia.CEApp
{
    public interface IEventContext
    {
        string GetEventContext(SpanEvent spanEvent);
        bool DeleteOnEndEvent(SpanEvent spanEvent);
     }
}
