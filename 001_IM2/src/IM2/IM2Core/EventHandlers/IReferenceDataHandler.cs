namespace Evvinia.CEApp.EventHandlers
{
    /// <summary>
    /// Interface for ReferenceData handlers.  These are used to populate the screens with additional data at key events.
    /// </summary>
    public interface IReferenceDataHandler
    {
        /// <summary>
        /// Initialise the handler at first access, after one copy of the comms database has been configured
        /// </summary>
        /// <param name="referenceDataAvailable">True if the comms database has been fully configured</param>
        void Initialise(bool referenceDataAvailable);

        /// <summary>
        /// Reload the handler on a later access, after the comms database has been fully configured
        /// </summary>
        /// <param name="referenceDataAvailable">True if the comms database has been fully configured</param>
        void Reload(bool referenceDataAvailable);
    }
}
