/*
 * Lists the synchronisation states a screen lock can report; the last three members are aliases
 * with the same values as earlier members.
 */
namespace Evvinia.EPOD.Processes.ScreenLock
{
    public enum SynchronisationBucketStatus
    {
        NA,
        SynchronisationWaitingForDownload,
        SynchronisationNotNeeded,
        SynchronisationNeeded,
        SynchronisationLate,
        Unspecified,

        // names the EPOD screen lock configuration uses
        NoUnSyncData = SynchronisationNotNeeded,
        UnsyncData = SynchronisationNeeded,
        Retry = SynchronisationLate
    }
}
