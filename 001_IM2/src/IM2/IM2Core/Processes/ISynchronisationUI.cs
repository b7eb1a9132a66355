namespace Evvinia.CEApp.Processes
{
    /// <summary>
    /// Interface implemented by screens hosting a SynchronisationControl.
    /// </summary>
    public interface ISynchronisationUI
    {
        /// <summary>
        /// The synchronisation control hosted by the screen.
        /// </summary>
        void SetControl(SynchronisationControl control);

        /// <summary>
        /// Called when synchronisation has completed.
        /// </summary>
        void SynchronisationComplete();
    }
}
