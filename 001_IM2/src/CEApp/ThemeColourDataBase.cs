/*
 * Holds theme gradient colours in two key-to-gradient dictionaries, one for list controls and one
 * for combo boxes. Both are empty after construction, and derived classes fill them through the
 * protected getters. Each lookup method returns a new gradient built from the stored entry's four
 * colours and fill direction rather than the stored object. A missing key makes the lookup throw
 * ArgumentException naming that key.
 */
using System;
using System.Collections.Generic;
using Renvaren.Controls.AdvancedList;

namespace Evvinia.CEApp
{
    public abstract class ThemeColourDataBase 
    {
        protected enum ColorType { RGBColor, ListGradient , ComboBoxGradient};
        protected Dictionary<string, GradientColor> ThemeListGradientSettings { get; private set; }

        /// <summary>
        /// Gradient colours for combo boxes, for use by ComboBoxGradientLookup
        /// </summary>
        protected Dictionary<string, Renvaren.Controls.AdvancedComboBox.GradientColor> ThemeComboBoxGradientSettings { get; private set; }

        public ThemeColourDataBase()
        {
            ThemeListGradientSettings = new Dictionary<string, GradientColor>();
            ThemeComboBoxGradientSettings = new Dictionary<string,Renvaren.Controls.AdvancedComboBox.GradientColor>();
        }

        protected GradientColor ListGradientLookup(string Key)
        {
            // A null Key makes ContainsKey throw ArgumentNullException before this method's own
            // message can be raised.
            if (ThemeListGradientSettings.ContainsKey(Key))
            {
                return new GradientColor(
                   ThemeListGradientSettings[Key].StartColor,
                   ThemeListGradientSettings[Key].MiddleColor1,
                   ThemeListGradientSettings[Key].MiddleColor2,
                   ThemeListGradientSettings[Key].EndColor,
                   ThemeListGradientSettings[Key].FillDirection);
            }
            else throw new ArgumentException(string.Format("Could not find key {0} in theme configuration file", Key));
        }

        protected Renvaren.Controls.AdvancedComboBox.GradientColor ComboBoxGradientLookup(string Key)
        {
            // Combo boxes use the separate AdvancedComboBox GradientColor type, so the same key
            // can hold different list and combo settings.
            if (ThemeComboBoxGradientSettings.ContainsKey(Key))
            {
                return new Renvaren.Controls.AdvancedComboBox.GradientColor(
                    ThemeComboBoxGradientSettings[Key].StartColor,
                    ThemeComboBoxGradientSettings[Key].MiddleColor1,
                    ThemeComboBoxGradientSettings[Key].MiddleColor2,
                    ThemeComboBoxGradientSettings[Key].EndColor,
                    ThemeComboBoxGradientSettings[Key].FillDirection);
            }
            else throw new ArgumentException(string.Format("Could not find key {0} in theme configuration file", Key));
        }
    }
}
