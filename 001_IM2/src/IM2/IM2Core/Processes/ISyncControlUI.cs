namespace Evvinia.CEApp.Processes
{
    /// <summary>
    /// Allows a screen to host the sync control and observe sync status on it. This share interface can be
    /// implemented by putting SyncControl, SynchronisationControl and ForceSynchronisation members respectively.
    /// These forwards to the SynchronisationUI implementation.
    /// </summary>
    public interface ISyncControlUI
    {
        void SetupSyncControl(ISynchronisationUI ui);
    }
}
