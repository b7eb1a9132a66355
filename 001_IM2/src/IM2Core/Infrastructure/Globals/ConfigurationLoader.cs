using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Linq;
using log4net;

namespace Evvinia.CEApp
{
    /// <summary>
    /// Reads configuration values of a configuration group from the <see cref="ConfigurationCache"/>.<br/>
    /// Provides high level methods for reading named <c>int</c> and <c>bool</c> values.
    /// </summary>
    /// <seealso cref="ConfigurationCache"/>
    /// <seealso cref="ConfigurationData"/>
    public class ConfigurationLoader
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(ConfigurationLoader));
        #region Table and init

        public enum GroupName
        {
            About, Config, Constraints, Debrief, Emergency, EndOfJourney, ImageCapture, ItemScanning, JobList, JobListFilter,
            JobModification, JobSetSelection, JobSummary, LoadCheck, Logon, MainMenu, Maintenance, MessageBox, Metrics, RunActivity,
            RunActivities, ScreenLock, SoftwareUpgrade, Tasks, ItemIdentification, TrailerChecks, TransferRequest, VehicleChecks, FuelTaken,
            Unload, UserActivities, UIConfig,
            Refuel, Jobs, SelectedQuestionnaires, Client, ItemScanningProcess, HhtDeviceValues, Instructions, Add_Comment
        }
        readonly IDictionary<string, List<ConfigurationData>> deviceAppConfig;
        /// <summary>
        /// Initialise a new instance for the given configuration group.
        /// </summary>
        /// <param name="configGroup">the configuration group to read.</param>
        public ConfigurationLoader(GroupName configGroup) : this(configGroup.ToString()) { }

        public ConfigurationLoader(string configGroup)
        {
            deviceAppConfig = ConfigurationCache.GetConfigurationData(configGroup);
        }

        private static readonly List<ConfigurationData> NoConfigs = new List<ConfigurationData>();
        #endregion

        public List<ConfigurationData> GetKeyMulti(string configKey)
        {
            List<ConfigurationData> keyData;
            deviceAppConfig.TryGetValue(configKey.ToUpper(), out keyData);
            return keyData ?? NoConfigs;
        }
        #region Indexer and string content methods

        /// <summary>
        /// Get the first value for a specified key.<br/>
        /// Lookup is <b>case insensitive</b>.
        /// </summary>
        /// <param name="configKey">must not be <c>null</c>, will be converted to upper-case always.</param>
        /// <returns>the value of the configuration value for the specified key.</returns>
        public string this[string configKey]
        {
            get
            {
                var key = GetKeyMulti(configKey.ToUpper());
                return key.Count > 0 ? key[0].Value : null;
            }
        }

        /// <summary>
        /// Get the configuration value for a specified key and sub-key.<br/>
        /// Lookup is <b>case insensitive</b>.
        /// </summary>
        /// <param name="configKey">must not be <c>null</c>, will be converted to upper-case always.</param>
        /// <param name="subKey">must not be <c>null</c>, will be converted to upper-case always.</param>
        /// <returns>the value of the configuration value for the specified key and sub-key.</returns>
        public string Get(string configKey, string subKey)
        {
            return GetKeyMulti(configKey)
                .Where(dac => dac.SubKey == subKey.ToUpper())
                .Select(dac => dac.Value)
                .FirstOrDefault(); //Assume cache is ordered by Highest priority, so first match will be best match
        }
        #endregion

        #region Configuration value methods

        /// <summary>
        /// Reads an int value from the configuration.
        /// Value searched for case insensitively.
        /// </summary>
        /// <param name="configKey">the <c>ConfigKey</c> to lookup.</param>
        /// <returns>the value, can be parsed as an <c>int</c>, or <c>-1</c> if it wasn't specified in the reference data.</returns>
        public int IntConfigValue(string configKey)
        {
            return IntConfigValue(configKey, -1);
        }

        /// <summary>
        /// Reads an int value from the configuration with default.
        /// Value searched for case insensitively.
        /// </summary>
        /// <param name="configKey">the <c>ConfigKey</c> to lookup.</param>
        /// <param name="defaultValue">value to return if not in config.</param>
        /// <returns>the value, can be parsed as an <c>int</c>, or the default value if it wasn't specified in the reference data.</returns>
        public int IntConfigValue(string configKey, int defaultValue)
        {
            string value = this[configKey];

            try
            {
                return string.IsNullOrEmpty(value) ? defaultValue : Convert.ToInt32(value);
            }
            catch (FormatException)
            {
                Log.ErrorFormat("Could not parse numeric config [{0}] = \"{1}\"", configKey, value);
                return defaultValue;
            }
        }

        /// <summary>
        /// Get the configuration value for a specified key and sub-key
        /// See other IntConfigValue for full definition
        /// </summary>
        /// <param name="configKey"></param>
        /// <param name="subKey"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        public int IntConfigValue(string configKey, string subKey, int defaultValue)
        {
            string value = Get(configKey, subKey);

            try
            {
                return string.IsNullOrEmpty(value) ? defaultValue : Convert.ToInt32(value);
            }
            catch (FormatException)
            {
                Log.ErrorFormat("Could not parse numeric config [{0}.{1}] = \"{2}\"", configKey, subKey, value);
                return defaultValue;
            }
        }

        public TimeSpan? TimeSpanConfigValue(string configKey)
        {
            string value = this[configKey];
            if (!string.IsNullOrEmpty(value))
            {
                int minutes = Convert.ToInt32(value);
                return TimeSpan.FromMinutes(minutes);
            }
            return null;
        }

        /// <summary>
        /// Reads a bool value from the configuration.
        /// Value searched for case insensitively.
        /// </summary>
        /// <param name="configKey">the <c>ConfigKey</c> to lookup.</param>
        /// <returns>the value, can be parsed as an <c>bool</c>, or <c>false</c> if it wasn't specified in the reference data.</returns>
        public bool BoolConfigValue(string configKey)
        {
            return BoolConfigValue(configKey, false);
        }

        /// <summary>
        /// Reads a bool value from the configuration.
        /// Value searched for case insensitively.
        /// </summary>
        /// <param name="configKey">the <c>ConfigKey</c> to lookup.</param>
        /// <param name="defaultValue">value to return if not in config.</param>
        /// <returns>the value, can be parsed as a <c>bool</c>, or the default value if it wasn't specified in the reference data.</returns>
        public bool BoolConfigValue(string configKey, bool defaultValue)
        {
            configKey = configKey.Replace("$$$", ""); //Remove any formatting part
            
            string value = this[configKey];
            return ParseBooleanlConfigValue(defaultValue, value);
        }

        /// <summary>
        /// Get the configuration value for a specified key and sub-key
        /// See other BoolConfigValue for full definition
        /// </summary>
        /// <param name="configKey"></param>
        /// <param name="subKey"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        public bool BoolConfigValue(string configKey, string subKey, bool defaultValue)
        {
            configKey = configKey.Replace("$$$", ""); //Remove any formatting part
           
            string value = Get(configKey, subKey);
            return ParseBooleanlConfigValue(defaultValue, value);
        }

        private static bool ParseBooleanlConfigValue(bool defaultValue, string value)
        {
            switch (value)
            {
                case null: //Value not present in config 
                    return defaultValue;
                case "":
                    return defaultValue;
                case "0":
                case "N":
                case "No":
                    return false;
                case "1":
                case "-1":
                case "Y":
                case "Yes":
                    return true;
                default:
                    return bool.Parse(value);
            }
        }

        /// <summary>
        /// Get the image format saved against this configuration key
        /// </summary>
        /// <param name="configKey"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        public ImageFormat ImageFormatValue(string configKey, ImageFormat defaultValue)
        {
            string value = this[configKey];
            switch (value)
            {
                case "JPG":
                    return ImageFormat.Jpeg;
                case "PNG":
                    return ImageFormat.Png;
                case "GIF":
                    return ImageFormat.Gif;
                case null:
                    return defaultValue;
                default:
                    return ImageFormat.Bmp;
            }
        }
        #endregion
    }
}
