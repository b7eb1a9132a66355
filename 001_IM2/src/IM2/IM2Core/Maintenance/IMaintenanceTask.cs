namespace Evvinia.CEApp.Maintenance
{
    /// <summary>
    /// Interface for all maintenance tasks - runs on startup and is executed in order
    /// </summary>
    public interface IMaintenanceTask
    {
        /// <summary>
        /// Display name for task
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Runnning order of tasks - in ascending order.
        /// </summary>
        int Order { get; }

        /// <summary>
        /// Main entry point for Maintenance task
        /// </summary>
        /// <param name="config">ConfigurationLoader instance to give access to configuration settings.</param>
        void Run(ConfigurationLoader config);
    }
}
