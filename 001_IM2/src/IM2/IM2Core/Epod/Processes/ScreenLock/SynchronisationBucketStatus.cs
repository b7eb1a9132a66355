namespace Evvinia.EPOD.Processes.ScreenLock
{
    public enum SynchronisationBucketStatus
    {
        NA,
        SynchronisationWaitingForDownload,
        SynchronisationNotNeeded,
        SynchronisationNeeded,
        SynchronisationLate,
        Unspecified
    }
}
