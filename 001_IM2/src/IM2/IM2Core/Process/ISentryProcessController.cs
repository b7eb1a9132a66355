namespace Evvinia.CEApp.Process
{
    /// <summary>
    /// Interface to be implemented by a sentry process.
    /// </summary>
    public interface ISentryProcessController
    {
        /// <summary>
        /// Process flow method
        /// This is called to check the result and based on qualification notifies the Condition Router of a Sentry to cause the users workflow to fail
        /// </summary>
        void ProcessFlow();

        /// <summary>
        /// Name of the process that sentry is checking
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Result of the sentry check
        /// </summary>
        bool SentryResult { get; }
    }
}
