/*
 * Keeps the device time zone in line with the operating site's configured zone. A static table
 * maps six display names to fixed bias and daylight-transition rules. SetTimeZoneIfDifferent looks
 * up the configured name and rewrites the native zone only when the name or bias differs, then
 * flags the application to stop for a reboot. OnSyncChanges reacts to reference-data syncs through
 * CheckSiteTimeZone, which reads the site's time zone attribute, saves it to config when it
 * changed, and applies it with a message.
 */
using System;
using System.Collections.Generic;
using Evvinia.Controls;
using BraneRio;
using Evvinia.Synchronization.Client;

namespace Evvinia.CEApp.AppWide
{
    public static class TimeZoneControl
    {
        /// <summary>
        /// These display names are both the dictionary keys and the stored SiteTimeZone value, so a
        /// configured name must match one exactly, including case.
        /// </summary>
        public const string europeParisMadrid = "GMT+1 Paris,Madrid";
        public const string gmtLondonDublin = "GMT London,Dublin";
        public const string easternUS = "GMT-5 Eastern US";
        public const string centralUS = "GMT-6 Central US";
        public const string mountainUS = "GMT-7 Mountain US";
        public const string pacificUS = "GMT-8 Pacific US";
        /// <summary>
        /// Filled once by the static constructor and only read afterward.
        /// </summary>
        private static readonly Dictionary<string, TimeZoneSettings> timeZones;

        /// <summary>
        /// Returns true only when the native zone was rewritten. It returns false when the name is
        /// not in the table or the zone already matches.
        /// </summary>
        public static bool SetTimeZoneIfDifferent(bool showMessage)
        {
            // A null or empty setting falls back to the London/Dublin entry. Any other name
            // missing from the table leaves the zone unchanged.
            string TimeZoneDescription = Program.BaseConfig.ActiveSettings.SiteTimeZone ?? TimeZoneControl.gmtLondonDublin;
            if (String.IsNullOrEmpty(TimeZoneDescription))
                TimeZoneDescription = TimeZoneControl.gmtLondonDublin;
            TimeZoneSettings targetSetting;
            if (!timeZones.TryGetValue(TimeZoneDescription, out targetSetting))
                return false;
            var currentZone = Evvinia.NativeMethods.Time.GetTimeZone();
            // Only the standard name and bias are compared, so a zone that differs only in its
            // daylight rules is left alone.
            if (currentZone.standardName != targetSetting.StandardName || currentZone.bias != targetSetting.Bias)
            {
                currentZone.bias = targetSetting.Bias;
                currentZone.daylightBias = targetSetting.DaylightBias;
                // With wYear 0, these fields use the Windows relative-date form: wDay is the week
                // occurrence within wMonth (5 means the last), wDayOfWeek 0 is Sunday, and wHour
                // is the switch hour. For Paris, daylight time begins on the last Sunday of March
                // at 02:00.
                currentZone.daylightDate.wDay = targetSetting.DaylightWeekday;
                currentZone.daylightDate.wDayOfWeek = 0;
                currentZone.daylightDate.wHour = targetSetting.DaylightHour;
                currentZone.daylightDate.wMilliseconds = 0;
                currentZone.daylightDate.wMinute = 0;
                currentZone.daylightDate.wMonth = targetSetting.DaylightMonth;
                currentZone.daylightDate.wSecond = 0;
                currentZone.daylightDate.wYear = 0;
                currentZone.daylightName = targetSetting.DaylightName;
                currentZone.standardBias = targetSetting.StandardBias;
                currentZone.standardDate.wDay = targetSetting.StandardWeekday;
                currentZone.standardDate.wDayOfWeek = 0;
                currentZone.standardDate.wHour = targetSetting.StandardHour;
                currentZone.standardDate.wMilliseconds = 0;
                currentZone.standardDate.wMinute = 0;
                currentZone.standardDate.wMonth = targetSetting.StandardMonth;
                currentZone.standardDate.wSecond = 0;
                currentZone.standardDate.wYear = 0;
                currentZone.standardName = targetSetting.StandardName;
                // The zone is written before any message is shown. Every branch below then flags
                // the application to stop with reason "Reboot".
                Evvinia.NativeMethods.Time.SetTimeZone(currentZone);
                if (showMessage)
                {
                    string messageText = TranslatorFactory.ForName("ExitProcess").Text("TimeZoneChanged");
                    // The caller may not be on the UI thread, so the message and stop flag are
                    // marshalled to the backing form. Invoke waits until they finish.
                    if (Program.BackingForm.InvokeRequired)
                    {
                        Program.BackingForm.Invoke((Action)delegate
                        {
                            MessagePanel.Show(MessagePanel.MessagePanelVariant.WarnAlert, System.Windows.Forms.MessageBoxIcon.None, messageText, System.Windows.Forms.DialogResult.OK, 4000);
                            AppGlobals.SetStopApplication("Reboot", "TimeZoneChanged");
                        });
                    }
                    else
                    {
                        MessagePanel.Show(MessagePanel.MessagePanelVariant.WarnAlert, System.Windows.Forms.MessageBoxIcon.None, messageText, System.Windows.Forms.DialogResult.OK, 4000);
                        AppGlobals.SetStopApplication("Reboot", "TimeZoneChanged");
                    }
                }
                else
                {
                    AppGlobals.SetStopApplication("Reboot", "TimeZoneChanged");
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Acts only when the event text names the reference sync profile and Additional1 converts
        /// to a number above zero.
        /// </summary>
        public static void OnSyncChanges(CEvents cevent)
        {
            if (cevent.EventText == SyncProfiles.Reference.Name && Convert.ToInt32(cevent.Additional1) > 0) // Reference Data
            {
                CheckSiteTimeZone(Program.BaseConfig.ActiveSettings.OperatingSite);
            }
        }

        public static void CheckSiteTimeZone(string siteID)
        {
            VSites site = new VSites();
            site.LoadByPrimaryKey(siteID);
            // A site without the attribute yields an empty string, which SetTimeZoneIfDifferent
            // treats as London/Dublin.
            string newValue = site.AttributeXml(VSites.Attribute.TimeZoneDescription) == null ? string.Empty : site.AttributeXml(VSites.Attribute.TimeZoneDescription).InnerText;
            if (Program.BaseConfig.ActiveSettings.SiteTimeZone != newValue)
            {
                // The new value is saved before it is applied, so it persists even when
                // SetTimeZoneIfDifferent finds the name unknown and changes nothing.
                Program.BaseConfig.ActiveSettings.SiteTimeZone = newValue;
                Program.BaseConfig.SaveConfigChanges();
                Evvinia.CEApp.AppWide.TimeZoneControl.SetTimeZoneIfDifferent(true);
            }
        }

        static TimeZoneControl()
        {
            Dictionary<string, TimeZoneSettings> timeZonesToCreate = new Dictionary<string, TimeZoneSettings>();
            // Arguments are bias, standard name, standard bias, standard hour, standard week
            // occurrence, standard month, daylight name, daylight bias, daylight hour, daylight
            // occurrence, daylight month. Bias -60 means UTC is local time minus 60 minutes;
            // standard time resumes on the last Sunday of October at 03:00.
            timeZonesToCreate.Add(europeParisMadrid, new TimeZoneSettings(-60, "Romance Standard Time", 0, 3, 5, 10, "Romance Daylight Time", -60, 2, 5, 3));
            timeZonesToCreate.Add(gmtLondonDublin, new TimeZoneSettings(0, "GMT", 0, 2, 5, 10, "British Summer Time", -60, 1, 5, 3));
            // US entries return to standard time on the first Sunday of November at 02:00 and move
            // to daylight time on the second Sunday of March at 02:00. Eastern bias 300 puts UTC
            // five hours ahead.
            timeZonesToCreate.Add(easternUS, new TimeZoneSettings(300, "Eastern Standard Time", 0, 2, 1, 11, "Eastern Daylight Time", -60, 2, 2, 3));
            timeZonesToCreate.Add(centralUS, new TimeZoneSettings(360, "Central Standard Time", 0, 2, 1, 11, "Central Daylight Time", -60, 2, 2, 3));
            timeZonesToCreate.Add(mountainUS, new TimeZoneSettings(420, "Mountain Standard Time", 0, 2, 1, 11, "Mountain Daylight Time", -60, 2, 2, 3));
            timeZonesToCreate.Add(pacificUS, new TimeZoneSettings(480, "Pacific Standard Time", 0, 2, 1, 11, "Pacific Daylight Time", -60, 2, 2, 3));
            timeZones = timeZonesToCreate;
        }

        private class TimeZoneSettings
        {
            public int Bias { get; set; }
            public int DaylightBias { get; set; }
            /// <summary>
            /// Despite its name, this holds the week occurrence that is written into wDay, not a
            /// day of the week.
            /// </summary>
            public ushort DaylightWeekday { get; set; }
            public ushort DaylightHour { get; set; }
            public ushort DaylightMonth { get; set; }
            public string DaylightName { get; set; }
            public int StandardBias { get; set; }
            public ushort StandardWeekday { get; set; }
            public ushort StandardHour { get; set; }
            public ushort StandardMonth { get; set; }
            public string StandardName { get; set; }

            /// <summary>
            /// Parameter order differs from the property order: each hour comes before its week
            /// occurrence, so positional calls must follow this signature.
            /// </summary>
            public TimeZoneSettings(int bias, string stdName, int stdBias, ushort stdHour,
                ushort stdWeekday, ushort stdMonth, string daylightName, int daylightBias,
                ushort daylightHour, ushort daylightWeekday, ushort daylightMonth)
            {
                Bias = bias;
                StandardName = stdName;
                StandardBias = stdBias;
                StandardHour = stdHour;
                StandardWeekday = stdWeekday;
                StandardMonth = stdMonth;
                DaylightName = daylightName;
                DaylightBias = daylightBias;
                DaylightHour = daylightHour;
                DaylightWeekday = daylightWeekday;
                DaylightMonth = daylightMonth;
            }
        }

    }
}
