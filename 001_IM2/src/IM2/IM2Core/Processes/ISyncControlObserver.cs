namespace Evvinia.CEApp.Processes
{
    /// <summary>
    /// SyncControl observer.  This interface allows a ui to support sync control.
    /// or a process to be observed for sync control.
    /// </summary>
    public interface ISyncControlObserver
    {
        void SetSyncControlUI(ISyncControlUI handler);
    }
}
