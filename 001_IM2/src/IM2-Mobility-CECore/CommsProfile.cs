/*
 * Turns radios on or off according to named profiles in IM2-RadioProfiles.xml. Setting
 * CurrentProfile stores the name and applies it by reading the profile's WLAN, WWAN, Phone and
 * Bluetooth attributes into RadioProfile flags for RadioManager.SetCurrentProfile. It then saves
 * the name as LatestCommsProfile when that differs from the stored value. The Default name
 * resolves to the root element's Default attribute.
 */
using System;
using Evvinia.WindowsCE.RadioManager;
using System.Xml;
using System.IO;

namespace Evvinia.CEApp
{
    public static class CommsProfile
    {
        public const string LocalMode = "Internal";
        public const string MobileMode = "External";
        public const string Flight = "Flight";
        public const string Default = "**Default**";

        private static string currentProfile_;
        public static string CurrentProfile
        {
            get { return currentProfile_; }
            set
            {
                // The field is set before ApplyProfile because ApplyProfile replaces it with the
                // resolved name when Default is chosen. The comparison below still uses the
                // unresolved value, so "**Default**" itself is what gets saved.
                currentProfile_ = value;
                ApplyProfile(value);
                if (value != Program.BaseConfig.LatestCommsProfile)
                {
                    Program.BaseConfig.LatestCommsProfile = value;
                    Program.BaseConfig.SaveConfigChanges();
                }
            }
        }

        private static void ApplyProfile(string profileName)
        {
            XmlDocument radioProfileDocument = new XmlDocument();
            // The file is reloaded on every profile change.
            radioProfileDocument.Load(Path.Combine(AppFolders.ConfigurationFileFolder, "IM2-RadioProfiles.xml"));

            if (profileName == Default)
            {
                XmlNode node1 = radioProfileDocument.SelectSingleNode("//IM2-RadioProfiles");
                string defaultName = node1.Attributes["Default"].Value.ToString();
                profileName = defaultName;
                currentProfile_ = defaultName;
            }

            string xpath = string.Format("//IM2-RadioProfiles/Profile[@Name='{0}']", profileName);
            XmlNode profileNode = radioProfileDocument.SelectSingleNode(xpath);
            // An unknown profile name leaves the radios unchanged, but the name is still stored
            // and saved.
            if (profileNode != null)
            {
                XmlAttribute attr = profileNode.Attributes["WLAN"];
                bool wifiFlag = TryParseEnabled(attr.Value);

                attr = profileNode.Attributes["WWAN"];
                bool gprsFlag = TryParseEnabled(attr.Value);

                attr = profileNode.Attributes["Phone"];
                bool gsmFlag = TryParseEnabled(attr.Value);

                attr = profileNode.Attributes["Bluetooth"];
                bool bluetoothFlag = TryParseEnabled(attr.Value);

                // Example: WLAN "on", Bluetooth "ON" and the other two "off" give WLAN |
                // Bluetooth.
                RadioManager.RadioProfile profileFlags = 0;
                if (wifiFlag)
                {
                    profileFlags |= RadioManager.RadioProfile.WLAN;
                }
                if (gprsFlag)
                {
                    profileFlags |= RadioManager.RadioProfile.WWAN;
                }
                if (gsmFlag)
                {
                    profileFlags |= RadioManager.RadioProfile.Phone;
                }
                if (bluetoothFlag)
                {
                    profileFlags |= RadioManager.RadioProfile.Bluetooth;
                }

                RadioManager.SetCurrentProfile(profileFlags);
            }
        }

        /// <summary>
        /// Case-insensitive; only "on" gives true, so "off" and any other text both give false.
        /// </summary>
        private static bool TryParseEnabled(string s)
        {
            if (s.ToLower() == "off")
            {
                return false;
            }
            else if (s.ToLower() == "on")
            {
                return true;
            }
            return false;
        }
    }
}
