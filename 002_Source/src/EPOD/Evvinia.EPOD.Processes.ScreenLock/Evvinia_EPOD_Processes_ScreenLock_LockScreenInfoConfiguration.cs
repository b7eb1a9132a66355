/*
 * Provides EPOD's default lock-screen settings: the banner and status format strings, plus colours
 * and status formats keyed by job-set state, synchronisation bucket state, or both together. The
 * format strings use numbered placeholders that are filled in elsewhere. The two constants name
 * the job-set states that the keys are built from.
 */
using System.Collections.Generic;
using Evvinia.CEApp;
using Evvinia.CEApp.Processes.ScreenLock;

namespace Evvinia.EPOD.Processes.ScreenLock
{
    public class LockScreenInfoConfiguration : LockScreenInfoConfigurationBase
    {
        public const string NoJobSetStatus = "NoJobSet";
        public const string WaitingForJobSetStatus = "WaitingForJobSet";

        protected override void LoadDefaultConfig(
            Dictionary<ConfigLookup, InfoColours> colourConfig,
            Dictionary<ConfigLookup, string> statusFormatConfig,
            Dictionary<ConfigLookup, string> bannerFormatConfig)
        {
            DefaultBannerFormat = "{3} {0:HH:mm}\n{5} {6:dd/MM}\n{2}";
            DefaultStatusFormat = "{7} - {8}";
            DefaultColours = InfoColours.Default;
            var white = new InfoColours(Program.ThemeColours.StandardWhite, Program.ThemeColours.StandardBlack);
            var green = new InfoColours(Program.ThemeColours.StandardGreen, Program.ThemeColours.StandardWhite);
            var orange = new InfoColours(Program.ThemeColours.StandardOrange, Program.ThemeColours.StandardWhite);
            var red = new InfoColours(Program.ThemeColours.StandardRed, Program.ThemeColours.StandardWhite);

            // A lookup built from an empty status gets white, using StandardWhite with
            // StandardBlack.
            colourConfig[new ConfigLookup(string.Empty)] = white;
            statusFormatConfig[new ConfigLookup(NoJobSetStatus)] = "{8}";
            // This entry is overwritten further down with an empty string, so the value that stays
            // for WaitingForJobSet is empty.
            statusFormatConfig[new ConfigLookup(WaitingForJobSetStatus)] = "{8}";
            statusFormatConfig[new ConfigLookup(SynchronisationBucketStatus.NoUnSyncData)] = "{7}";
            // The combined keys make waiting-for-job-set orange unless the bucket status is Retry,
            // which makes it red.
            colourConfig[new ConfigLookup(WaitingForJobSetStatus, SynchronisationBucketStatus.NoUnSyncData)] = orange;
            colourConfig[new ConfigLookup(WaitingForJobSetStatus, SynchronisationBucketStatus.UnsyncData)] = orange;
            colourConfig[new ConfigLookup(WaitingForJobSetStatus, SynchronisationBucketStatus.Retry)] = red;

            statusFormatConfig[new ConfigLookup(WaitingForJobSetStatus)] = string.Empty;
            // The sync-only keys follow the same pattern: green when nothing is unsynced, orange
            // when unsynced data exists, and red on Retry.
            colourConfig[new ConfigLookup(SynchronisationBucketStatus.NoUnSyncData)] = green;
            colourConfig[new ConfigLookup(SynchronisationBucketStatus.UnsyncData)] = orange;
            colourConfig[new ConfigLookup(SynchronisationBucketStatus.Retry)] = red;
        }
    }
}
