using System;
using System.Collections.Generic;

using EntitySpaces.DynamicQuery;

using BraneRio;
using System.Diagnostics.CodeAnalysis;

namespace Evvinia.CEApp
{
    public static class HotKeys
    {
        public const string BackHotKeyEnabled = "BackHotKeyEnabled";
        public const string PhoneHotKeyEnabled = "PhoneHotKeyEnabled";
        public const string SatNavHotKeyEnabled = "SatNavHotKeyEnabled";

        private static readonly List<HotKeyDef> hotKeys = new List<HotKeyDef>();

        /// <summary>
        /// Populate cache if available.
        /// </summary>
        /// <param name="referenceDataAvailable"></param>
        static void CacheHotkeys(bool referenceDataAvailable)
        {
            if (referenceDataAvailable)
            {
                var qh = new SDeviceAppConfigQuery();
                qh.Select(qh.ConfigGroup, qh.ConfigSubKey, qh.Value);
                qh.Where(qh.ConfigKey == "HotKey", qh.MinAppVer <= AppGlobals.VersionNumber, qh.DeviceType.In(AppGlobals.HHTType,""));

                using (var collh = new SDeviceAppConfigCollection())
                {
                    collh.Load(qh);

                    foreach (var hdev in collh)
                    {
                        HotKeyDef def = new HotKeyDef(hdev.ConfigGroup, hdev.ConfigSubKey, hdev.Value);
                        hotKeys.Add(def);
                    }
                }
            }
        }

        /// <summary>
        /// Initialise the hotkeys in this class.
        /// </summary>
        /// <param name="referenceDataAvailable"></param>
        public static void Initialise(bool referenceDataAvailable)
        {
            CacheHotkeys(referenceDataAvailable);
        }

        /// <summary>
        /// Check that a key is valid in configuration.
        /// </summary>
        /// <param name="configGroup"></param>
        /// <param name="configKey"></param>
        /// <returns></returns>
        public static bool Key(string configGroup, string configKey)
        {
            HotKeyDef match = hotKeys.Find(h => string.Equals(h.FormName, configGroup) && string.Equals(h.ConfigKey, configKey));
            bool redirectPhone = false; // PLEASE NOTE: redirectPhone MUS TAlso be set for new compatible Key checks.

            // Back and phone keys default to enabled when no configuration is present.
            if (string.Equals(configKey, HotKeys.BackHotKeyEnabled))
            {
                redirectPhone = true;
            }
            else if (string.Equals(configKey, HotKeys.PhoneHotKeyEnabled))
            {
                redirectPhone = true;
            }

            if (match != null)
                return match.Enabled;
            else
                return redirectPhone;
        }

        public static bool PhoneKeyEnabled(string formName)
        {
            return HotKeys.Key("Phone", HotKeys.PhoneHotKeyEnabled) && HotKeys.Key(formName, HotKeys.PhoneHotKeyEnabled);
        }
    }
}
