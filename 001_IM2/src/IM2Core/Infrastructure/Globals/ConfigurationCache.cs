/*
 * Holds device configuration rows, loaded from reference data and grouped by upper-cased group and
 * key, behind a lock so lookups can run while a reload is under way. ReInitialise checks whether
 * the reference schema exists and passes the answer to Initialise, which calls LoadCache.
 * LoadCache keeps the rows that apply to this device, user, site and device type, drops rows that
 * need a newer app version, sorts the rest and builds a fresh two-level dictionary. The finished
 * dictionary replaces the old one in a single assignment under the lock. GetConfigurationData
 * reads a group's map under that same lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evvinia.Synchronization.Client;
using System.Data.SqlServerCe;
using Evvinia.CEApp.HHT;
using Evvinia.Utils;

namespace Evvinia.CEApp
{
    /// <summary>
    /// Global Configuration Cache
    /// </summary>
    public static class ConfigurationCache
    {
        #region Fields

        /// <summary>
        /// The outer key is the upper-cased config group and the inner key the upper-cased config
        /// key, and each list keeps the order LoadCache sorted it into. The field is replaced as a
        /// whole rather than edited in place, so a map already handed out by GetConfigurationData
        /// does not change under the caller.
        /// </summary>
        static IDictionary<string, IDictionary<string, List<ConfigurationData>>> Cache = new DefaultingDictionary<string, IDictionary<string, List<ConfigurationData>>>(() => new Dictionary<string, List<ConfigurationData>>());

        static readonly object CacheLock = new object();
        /// <summary>
        /// One shared empty map is returned for every unknown group, so callers get an empty result
        /// rather than null.
        /// </summary>
        static readonly IDictionary<string, List<ConfigurationData>> NoConfig = new Dictionary<string, List<ConfigurationData>>();
        #endregion

        /// <summary>
        /// Reinitialise with the current state of the device: useful for running during synchronisation
        /// </summary>
        public static void ReInitialise()
        {
            bool refDataAvailable = SyncSchema.SchemaExists(SyncProfiles.Reference);
            Initialise(refDataAvailable);
        }
        /// <summary>
        /// Initialise the configuration Cache
        /// </summary>
        public static void Initialise(bool referenceDataAvailable)
        {
            LoadCache(referenceDataAvailable);
        }
        private static void LoadCache(bool referenceDataAvailable)
        {
            // The new cache is built apart from the live one, so readers keep seeing the old data
            // until the swap below. If reference data is missing it stays empty, and every group
            // lookup then yields NoConfig.
            var newCache = new DefaultingDictionary<string, IDictionary<string, List<ConfigurationData>>>(() => new Dictionary<string, List<ConfigurationData>>());
            if (referenceDataAvailable)
            {
                var data = new BraneRio.SDeviceAppConfigQuery();
                data.Select(data.ConfigGroup, data.ConfigKey, data.ConfigSubKey, data.ConfigElement, data.MinAppVer, data.DeviceESN, data.CustomerDeviceID, data.UserID, data.UserSiteID, data.DeviceType, data.Value);
                var userAPI = Evvinia.CEApp.Processes.UserActivity.UserAPI;
                // With no primary user the id is empty, so the user filter below accepts only rows
                // with an empty user id.
                string userId = (userAPI == null || userAPI.PrimaryUser == null) ? "" : userAPI.PrimaryUser.UserID;
                // Each dimension matches either an empty value, which applies to all, or this
                // device's own value. User-specific rows must also match the operating site, and
                // rows with no site must also have no user.
                data.Where(
                    data.DeviceESN.In("", Hardware.Instance.Device.ESN),
                    data.CustomerDeviceID.In("", Program.BaseConfig.DeviceID),
                    data.Or(data.And(data.UserSiteID == Program.BaseConfig.ActiveSettings.OperatingSite, data.UserID.In("", userId)),
                            data.And(data.UserSiteID == String.Empty, data.UserID == String.Empty)),
                    data.DeviceType.In(AppGlobals.HHTType, ""));
                using (var configs = new BraneRio.SDeviceAppConfigCollection())
                {
                    configs.Load(data);
                    //Sort the group/key/subkey/element in order of configuration Version
                    //So we can pick the Configuration with the 'latest' rating that doesn't exceed the device 
                    foreach (var config in configs
                        .Where(c => c.MinVersion <= AppGlobals.IM2Version)
                        .OrderBy(c => c.ConfigGroup)
                        .ThenBy(c => c.ConfigKey)
                        .ThenBy(c => c.ConfigSubKey)
                        .ThenBy(c => c.ConfigElement)
                        .ThenByDescending(c => c.MinVersion)
                        .ThenByDescending(c => c.DeviceESN)
                        .ThenByDescending(c => c.CustomerDeviceID)
                        .ThenByDescending(c => c.UserID)
                        .ThenByDescending(c => c.UserSiteID)
                        .ThenByDescending(c => c.DeviceType)
                       )
                    {
                        var group = config.ConfigGroup.ToUpper();
                        var key = config.ConfigKey.ToUpper();
                        List<ConfigurationData> groupConfig;
                        // newCache[group] relies on the factory given to the DefaultingDictionary
                        // to supply an inner map for a group seen for the first time. The list for
                        // a key is created once and shared by the later rows with that key.
                        if (!newCache[group].TryGetValue(key, out groupConfig))
                        {
                            groupConfig = new List<ConfigurationData>();
                            newCache[group][key] = groupConfig;
                        }
                        // Rows arrive sorted, so within a key the list runs by subkey and element.
                        // For each pair the highest qualifying MinVersion comes first, and then
                        // rows with a non-empty ESN, device id, user, site or type come ahead of
                        // empty ones, because descending string order puts empty strings last.
                        // Example: with app version 3, rows at MinVersion 1 and 3 appear as 3 then
                        // 1, and a row at 4 was dropped by the filter.
                        groupConfig.Add(new ConfigurationData(config));
                    }
                }
            }

            lock (CacheLock)
            {
                // This swap pairs with the lock in GetConfigurationData, so a reader sees either
                // the whole old cache or the whole new one.
                Cache = newCache;
            }
        }

        /// <summary>
        /// Retrieve all Configuration for the device
        /// </summary>
        /// <returns></returns>
        public static IDictionary<string, List<ConfigurationData>> GetConfigurationData(string configGroup)
        {
            IDictionary<string , List<ConfigurationData>> configGroupData;
            lock (CacheLock)
            {
                // The group is looked up by its upper-cased name, matching LoadCache. The inner
                // keys are upper-cased too and the plain Dictionary compares them
                // case-sensitively, so callers must upper-case the config key themselves. A null
                // group throws.
                if (!Cache.TryGetValue(configGroup.ToUpper(), out configGroupData))
                {
                    configGroupData = NoConfig;
                }
            }
            return configGroupData;
        }
    }
}
