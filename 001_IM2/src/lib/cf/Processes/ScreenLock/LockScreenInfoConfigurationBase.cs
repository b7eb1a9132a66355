/*
 * Holds lock-screen colours, banner formats and status formats keyed by bucket status and status
 * code. LoadConfig clears the three tables, lets the subclass seed defaults, then overlays
 * ScreenLock config rows named Colour, StatusFormat and BannerFormat, whose subkey is
 * "BucketStatus" or "BucketStatus;StatusCode". The getters search from most to least specific key
 * and finally fall back to the Default properties the subclass sets. LoadConfig must run before
 * lookups return configured values.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using log4net;
using Evvinia.EPOD.Processes.ScreenLock;
using Evvinia.Utils;

namespace Evvinia.CEApp.Processes.ScreenLock
{
    public abstract class LockScreenInfoConfigurationBase
    {
        /// <summary>
        /// Wildcard status code for keys without one; a config status code spelled "Unspecified"
        /// lands on the same wildcard keys.
        /// </summary>
        private const string UnspecifiedStatusCode = "Unspecified";
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private static readonly char[] ConfigSplitChars = new char[] {';'};

        /// <summary>
        /// Lookup key of status code and bucket status; codes are trimmed so spaces around a code
        /// in the subkey do not yield a different key.
        /// </summary>
        protected class ConfigLookup : Pair<string, SynchronisationBucketStatus>
        {
            public ConfigLookup(string statusCode, SynchronisationBucketStatus bucketStatus) : base(statusCode.Trim(), bucketStatus)
            {}
            public ConfigLookup(string statusCode) : base (statusCode.Trim(), SynchronisationBucketStatus.Unspecified)
            { }
            public ConfigLookup(SynchronisationBucketStatus bucketStatus) : base(UnspecifiedStatusCode, bucketStatus)
            { }
            public ConfigLookup() : base(UnspecifiedStatusCode, SynchronisationBucketStatus.Unspecified)
            {}
        }

        private readonly Dictionary<ConfigLookup, String> statusFormatConfig = new Dictionary<ConfigLookup, string>();
        private readonly Dictionary<ConfigLookup, String> bannerFormatConfig = new Dictionary<ConfigLookup, string>();
        private readonly Dictionary<ConfigLookup, InfoColours> colourConfig = new Dictionary<ConfigLookup, InfoColours>();

        protected abstract void LoadDefaultConfig(Dictionary<ConfigLookup, InfoColours> infoColourses, Dictionary<ConfigLookup, string> dictionary, System.Collections.Generic.Dictionary<ConfigLookup, string> bannerFormatConfig1);
        protected string DefaultBannerFormat { get; set; }
        protected string DefaultStatusFormat { get; set; }
        protected InfoColours DefaultColours { get; set; }

        public void LoadConfig()
        {
            colourConfig.Clear();
            statusFormatConfig.Clear();
            bannerFormatConfig.Clear();

            // Defaults are added first so config rows with the same key overwrite them.
            LoadDefaultConfig(colourConfig, statusFormatConfig, bannerFormatConfig);

            var configLoader = new ConfigurationLoader(ConfigurationLoader.GroupName.ScreenLock);
            var colourConfigRows = configLoader.GetKeyMulti("Colour");
            // Colour rows go through ParseColourConfig, which yields null for a bad value; format
            // rows are kept as written.
            LoadConfig(colourConfig, colourConfigRows, ParseColourConfig);
            var statusConfigRows = configLoader.GetKeyMulti("StatusFormat");
            LoadConfig(statusFormatConfig, statusConfigRows, v => v);
            var bannerConfigRows = configLoader.GetKeyMulti("BannerFormat");
            LoadConfig(bannerFormatConfig, bannerConfigRows, v => v);
        }

        private void LoadConfig<TConfigType>(Dictionary<ConfigLookup, TConfigType> config, 
            IEnumerable<ConfigurationData> configRows, Func<String, TConfigType> makeValue)
            where TConfigType : class
        {
            // Rows without a subkey are skipped; among the rest, a later row with the same key
            // replaces an earlier one.
            foreach (var configRow in configRows.Where(cc => cc.SubKey != null))
            {
                var keySplit = (configRow.SubKey ?? string.Empty).Split(ConfigSplitChars);
                ConfigLookup key = null;
                switch (keySplit.Length)
                {
                    case 0:
                        key = new ConfigLookup();
                        break;
                    case 1:
                            // A blank subkey makes the catch-all key; otherwise the part is a
                            // bucket status, e.g. "SynchronisationLate" gives (Unspecified,
                            // SynchronisationLate).
                            if (keySplit[0].Trim() == string.Empty)
                                key = new ConfigLookup();
                            else
                            {
                                SynchronisationBucketStatus bucketStatus;
                                if (ParseBucketStatus(keySplit[0], configRow, out bucketStatus))
                                    key = new ConfigLookup(bucketStatus);
                            }
                        break;
                    case 2:
                        SynchronisationBucketStatus bucketStatus2;
                        if(ParseBucketStatus(keySplit[0], configRow, out bucketStatus2))
                            key = new ConfigLookup(keySplit[1], bucketStatus2);
                        break;
                    // Three or more parts are logged and the row is skipped.
                    default:
                        Log.WarnFormat("Invalid LockScreen Format subkey \"{0}\" - should be \"BucketStatus;StatusCode\"",configRow.SubKey);
                        continue;
                }
                // A key stays null when the bucket status failed to parse, so that row is dropped.
                if (key != null)
                {
                    var value = makeValue(configRow.Value);
                    if (value != null)
                        config[key] = value;
                }
            }
        }

        private static bool ParseBucketStatus(string value, ConfigurationData configRow, out SynchronisationBucketStatus bucketStatus)
        {
            // Surrounding spaces are removed before parsing; on failure the whole subkey is
            // logged.
            if (!Enum<SynchronisationBucketStatus>.TryParse(value.Trim(), out bucketStatus))
            {
                Log.WarnFormat("Invalid LockScreen Format subkey \"{0}\" - has an unknown BucketStatus\"", configRow.SubKey);
                return false;
            }
            return true;
        }

        private InfoColours ParseColourConfig(string configValue)
        {
            // Expects "background;foreground" in hex, e.g. "FFFFFF;000000" gives white background
            // and black text; AllowHexSpecifier does not accept a "0x" prefix.
            string[] colourRow = configValue.Split(ConfigSplitChars);
            if (colourRow.Length != 2)
                Log.WarnFormat("Invalid LockScreen Format value \"{0}\" - value should be \"HexBackgroundColour;HexForegroundColour\"", configValue);
            else
                try
                {
                    var background = uint.Parse(colourRow[0], System.Globalization.NumberStyles.AllowHexSpecifier);
                    var foreground = uint.Parse(colourRow[1], System.Globalization.NumberStyles.AllowHexSpecifier);
                    return new InfoColours(background, foreground);
                }
                catch (FormatException)
                {
                    Log.WarnFormat("Invalid LockScreen Format value \"{0}\" - value should be \"HexBackgroundColour;HexForegroundColour\"", configValue);
                }
            // Reached for a wrong part count or a FormatException; the null makes LoadConfig skip
            // the row.
            return null;
        }

        public InfoColours GetColours(string statusCode, SynchronisationBucketStatus bucketStatus)
        {
            return GetFromConfig(colourConfig, statusCode, bucketStatus, DefaultColours);
        }


        public string GetBannerFormat(string statusCode, SynchronisationBucketStatus bucketStatus)
        {
            return GetFromConfig(bannerFormatConfig, statusCode, bucketStatus, DefaultBannerFormat);
        }


        public string GetStatusFormat(string statusCode, SynchronisationBucketStatus bucketStatus)
        {
            return GetFromConfig(statusFormatConfig, statusCode, bucketStatus, DefaultStatusFormat);
        }

        /// <summary>
        /// Search order: (code, bucket), then (Unspecified, bucket), then (code, Unspecified), then
        /// (Unspecified, Unspecified), then defaultResult. E.g. code "DLV" with bucket Late, where
        /// both (Unspecified, Late) and (DLV, Unspecified) exist, returns the (Unspecified, Late)
        /// entry. A null code is turned into an empty string, since the key constructor trims it.
        /// </summary>
        protected static TResult GetFromConfig<TResult>(Dictionary<ConfigLookup, TResult> config, string statusCode,
            SynchronisationBucketStatus bucketStatus, TResult defaultResult)
        {
            TResult result;
            var lookup = new ConfigLookup(statusCode ?? string.Empty, bucketStatus);
            if (!config.TryGetValue(lookup, out result))
            {
                lookup = new ConfigLookup(UnspecifiedStatusCode, bucketStatus);
                if (!config.TryGetValue(lookup, out result))
                {
                    lookup = new ConfigLookup(statusCode ?? string.Empty, SynchronisationBucketStatus.Unspecified);
                    if (!config.TryGetValue(lookup, out result))
                    {
                        lookup = new ConfigLookup(UnspecifiedStatusCode, SynchronisationBucketStatus.Unspecified);
                        if (!config.TryGetValue(lookup, out result))
                        {
                            result = defaultResult;
                        }
                    }
                }
            }
            return result;
        }
    }
}
