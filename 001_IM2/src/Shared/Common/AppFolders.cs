using System.IO;
using Evvinia.Utils;

namespace Evvinia.CEApp
{
    /// <summary>
    /// Helpers for getting absolute paths for common application folders.
    /// </summary>
    public static class AppFolders
    {
        /// <summary>
        /// Gets the absolute path of the configuration file folder.
        /// </summary>
        /// <value>
        /// The configuration file folder.
        /// </value>
        public static string ConfigurationFileFolder
        {
            get { return Path.Combine(Evvinia.Utils.File.AppPath, "Configuration"); }
        }

        /// <summary>
        /// Gets the absolute path of the logging folder.
        /// </summary>
        /// <value>
        /// The logging folder.
        /// </value>
        public static string LoggingFolder
        {
            get { return Path.Combine(Evvinia.Utils.File.AppPath, "Logging"); }
        }

        public static string Temp
        {
            get { return @"\Temp"; }
        }
    }
}
