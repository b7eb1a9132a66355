/*
 * Names the two sync anchor directions; SentAnchor has the same value as Sent.
 */
namespace Evvinia.CEApp.Synchronisation.CeSyncProvider
{
    public enum SyncAnchorType
    {
        Sent, 
        Received,
        SentAnchor = Sent
    }
}
