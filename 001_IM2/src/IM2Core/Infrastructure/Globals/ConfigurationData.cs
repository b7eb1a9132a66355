using System;
using log4net;

namespace Evvinia.CEApp
{
    /// <summary>
    /// Configuration values for a single device application configuration row
    /// </summary>
    /// <seealso cref="ConfigurationLoader"/>
    public class ConfigurationData
    {
        public ConfigurationData(BraneRio.SDeviceAppConfig source)
        {
            Key = source.ConfigKey.ToUpper();
            SubKey = (source.ConfigSubKey ?? "").ToUpper();
            Element = source.ConfigElement;
            MinAppVer = source.MinAppVer;
            DeviceType = source.DeviceType;
            OperatingSiteID = source.UserSiteID;
            Value = source.Value;
        }
        #region Fields

        public string Key { get; private set; }

        /// <summary>
        /// If specified then this is the uppercased sub category of the config
        /// </summary>
        public string SubKey { get; private set; }
        public int? Element { get; private set; }
        public string MinAppVer { get; private set; }
        public string DeviceType { get; private set; }

        public string OperatingSiteID { get; private set; }
        public string Value { get; private set; }
        
        #endregion
    }
}
