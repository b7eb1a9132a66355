/*
 * Holds one hot key setting: a form name, a configuration key and an enabled flag parsed from
 * text.
 */
using System;
using log4net;


namespace Evvinia.CEApp
{
    internal class HotKeyDef
    {
        #region Fields

        public string FormName { get; private set; }
        public string ConfigKey { get; private set; }
        public bool Enabled { get; private set; }

        #endregion

        public HotKeyDef(string formName, string configKey, string enabled)
        {
            FormName = formName;
            ConfigKey = configKey;
            // Only "true" in any letter case enables the key; any other text gives false, and a
            // null string throws.
            Enabled = enabled.ToLower() == "true";
        }

        public override string ToString()
        {
            return string.Format("{0}:{1} = {2}", FormName, ConfigKey, Enabled);
        }
    }
}
