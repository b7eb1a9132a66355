/*
 * Emulates the device clock and its time zone. Local time is machine UTC plus clockOffset, shifted
 * by the zone's bias. IsDaylightTime decides which bias applies, using TransitionTime to place the
 * zone's yearly rules. The zone is loaded from the registry by GetTimeZone the first time it is
 * needed and cached in timeZone; SetTimeZone replaces the cache and writes it back. SYSTEMTIME and
 * FILETIME convert to and from DateTime for the conversion calls.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace Evvinia.NativeMethods
{
    /// <summary>
    /// The device clock and its time zone. The clock is this machine's UTC clock plus the offset the program set
    /// (the machine's own clock is never changed); the zone is the one last set (kept in HKLM\Time), GMT with
    /// British Summer Time as on a new device.
    /// </summary>
    public static class Time
    {
        private const string TimeKey = @"HKEY_LOCAL_MACHINE\Time";
        /// <summary>
        /// SetLocalTime sets this and GetLocalTime adds it. It is not stored anywhere, so a new
        /// process starts at zero.
        /// </summary>
        private static TimeSpan clockOffset = TimeSpan.Zero;
        /// <summary>
        /// It stays null until the first GetTimeZone or SetTimeZone; after that the registry is not
        /// read again.
        /// </summary>
        private static TIME_ZONE_INFORMATION? timeZone;

        [StructLayout(LayoutKind.Sequential)]
        public struct SYSTEMTIME
        {
            public ushort wYear;
            public ushort wMonth;
            public ushort wDayOfWeek;
            public ushort wDay;
            public ushort wHour;
            public ushort wMinute;
            public ushort wSecond;
            public ushort wMilliseconds;

            /// <summary>
            /// Invalid fields throw ArgumentOutOfRangeException; for example, wMonth 0 in a
            /// daylight rule.
            /// </summary>
            public DateTime ToDateTime(DateTimeKind kind)
            {
                return new DateTime(wYear, wMonth, wDay, wHour, wMinute, wSecond, wMilliseconds, kind);
            }

            /// <summary>
            /// DayOfWeek counts Sunday as 0, the same numbering that wDayOfWeek uses in the
            /// transition rules.
            /// </summary>
            public static SYSTEMTIME FromDateTime(DateTime value)
            {
                return new SYSTEMTIME
                {
                    wYear = (ushort)value.Year,
                    wMonth = (ushort)value.Month,
                    wDayOfWeek = (ushort)value.DayOfWeek,
                    wDay = (ushort)value.Day,
                    wHour = (ushort)value.Hour,
                    wMinute = (ushort)value.Minute,
                    wSecond = (ushort)value.Second,
                    wMilliseconds = (ushort)value.Millisecond
                };
            }

            /// <summary>
            /// Six comma-separated numbers, with seconds and milliseconds left out; the default
            /// standard date becomes "0,10,0,5,2,0".
            /// </summary>
            internal string Rule
            {
                get { return string.Join(",", new[] { wYear, wMonth, wDayOfWeek, wDay, wHour, wMinute }); }
            }

            /// <summary>
            /// This is the inverse of Rule. Fewer than six parts or a non-number throws, and
            /// GetTimeZone catches it.
            /// </summary>
            internal static SYSTEMTIME FromRule(string rule)
            {
                string[] parts = rule.Split(',');
                return new SYSTEMTIME
                {
                    wYear = ushort.Parse(parts[0]),
                    wMonth = ushort.Parse(parts[1]),
                    wDayOfWeek = ushort.Parse(parts[2]),
                    wDay = ushort.Parse(parts[3]),
                    wHour = ushort.Parse(parts[4]),
                    wMinute = ushort.Parse(parts[5])
                };
            }
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct FILETIME
        {
            public uint dwLowDateTime;
            public uint dwHighDateTime;

            /// <summary>
            /// The high half is shifted above the low half to form one 64-bit count of
            /// 100-nanosecond ticks.
            /// </summary>
            public static explicit operator long(FILETIME fileTime)
            {
                return ((long)fileTime.dwHighDateTime << 32) | fileTime.dwLowDateTime;
            }
        }

        /// <summary>
        /// Unicode, with 32-character inline names, matches the native layout of this structure.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct TIME_ZONE_INFORMATION
        {
            public int bias;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string standardName;
            public SYSTEMTIME standardDate;
            public int standardBias;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string daylightName;
            public SYSTEMTIME daylightDate;
            public int daylightBias;
        }

        /// <summary>
        /// Standard time begins on the last Sunday of October at 02:00 and daylight time on the
        /// last Sunday of March at 01:00. A daylight bias of -60 puts local time one hour ahead of
        /// UTC in summer.
        /// </summary>
        private static TIME_ZONE_INFORMATION DefaultTimeZone
        {
            get
            {
                return new TIME_ZONE_INFORMATION
                {
                    bias = 0,
                    standardName = "GMT",
                    standardDate = new SYSTEMTIME { wMonth = 10, wDayOfWeek = 0, wDay = 5, wHour = 2 },
                    standardBias = 0,
                    daylightName = "British Summer Time",
                    daylightDate = new SYSTEMTIME { wMonth = 3, wDayOfWeek = 0, wDay = 5, wHour = 1 },
                    daylightBias = -60
                };
            }
        }

        public static TIME_ZONE_INFORMATION GetTimeZone()
        {
            if (timeZone == null)
            {
                TIME_ZONE_INFORMATION zone = DefaultTimeZone;
                try
                {
                    string standardName = Registry.GetValue(TimeKey, "StandardName", null) as string;
                    // The stored zone is used only when StandardName exists. A value of another
                    // type makes a cast throw, leaving the zone with only the fields set before
                    // that point.
                    if (standardName != null)
                    {
                        zone.standardName = standardName;
                        zone.bias = (int)Registry.GetValue(TimeKey, "Bias", 0);
                        zone.standardBias = (int)Registry.GetValue(TimeKey, "StandardBias", 0);
                        zone.standardDate = SYSTEMTIME.FromRule((string)Registry.GetValue(TimeKey, "StandardDate", "0,0,0,0,0,0"));
                        zone.daylightName = (string)Registry.GetValue(TimeKey, "DaylightName", "");
                        zone.daylightBias = (int)Registry.GetValue(TimeKey, "DaylightBias", 0);
                        zone.daylightDate = SYSTEMTIME.FromRule((string)Registry.GetValue(TimeKey, "DaylightDate", "0,0,0,0,0,0"));
                    }
                }
                catch (Exception)
                {
                }
                // The zone is cached even after a failure, so the registry is not read again.
                timeZone = zone;
            }
            return timeZone.Value;
        }

        public static bool SetTimeZone(TIME_ZONE_INFORMATION zone)
        {
            // The cache is set before the writes, so the zone takes effect even when the registry
            // fails and false is returned.
            timeZone = zone;
            try
            {
                Registry.SetValue(TimeKey, "Bias", zone.bias);
                Registry.SetValue(TimeKey, "StandardName", zone.standardName ?? "");
                Registry.SetValue(TimeKey, "StandardBias", zone.standardBias);
                Registry.SetValue(TimeKey, "StandardDate", zone.standardDate.Rule);
                Registry.SetValue(TimeKey, "DaylightName", zone.daylightName ?? "");
                Registry.SetValue(TimeKey, "DaylightBias", zone.daylightBias);
                Registry.SetValue(TimeKey, "DaylightDate", zone.daylightDate.Rule);
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// The moment (local time of the zone) at which a transition rule takes effect in <paramref name="year"/>:
        /// the wDay-th (5 = last) wDayOfWeek of wMonth at wHour:wMinute.
        /// </summary>
        private static DateTime TransitionTime(SYSTEMTIME rule, int year)
        {
            // A nonzero wYear marks a fixed date; its month and day are used, but in the year
            // asked for.
            if (rule.wYear != 0)
            {
                return new DateTime(year, rule.wMonth, rule.wDay, rule.wHour, rule.wMinute, 0);
            }

            DateTime first = new DateTime(year, rule.wMonth, 1, rule.wHour, rule.wMinute, 0);
            // If the 1st is a Friday (5), the shift for a Sunday is (0 - 5 + 7) % 7 = 2, so the
            // 3rd is the first Sunday.
            int shift = ((int)rule.wDayOfWeek - (int)first.DayOfWeek + 7) % 7;
            // wDay 0 counts as 1. wDay 5 adds four weeks; in March that gives the 31st.
            DateTime day = first.AddDays(shift + 7 * (Math.Max((int)rule.wDay, 1) - 1));
            // When the fifth occurrence falls past the month, this steps back to the last one.
            while (day.Month != rule.wMonth)
            {
                day = day.AddDays(-7);
            }
            return day;
        }

        private static bool IsDaylightTime(TIME_ZONE_INFORMATION zone, DateTime utc)
        {
            // Month 0 in either rule means the zone has no daylight saving.
            if (zone.daylightDate.wMonth == 0 || zone.standardDate.wMonth == 0)
            {
                return false;
            }

            // The start is given in standard time and the end in daylight time, so each gets its
            // own bias. With the default zone, both happen at 01:00 UTC.
            DateTime daylightStarts = TransitionTime(zone.daylightDate, utc.Year).AddMinutes(zone.bias + zone.standardBias);
            DateTime daylightEnds = TransitionTime(zone.standardDate, utc.Year).AddMinutes(zone.bias + zone.daylightBias);
            // When daylight starts later in the year than it ends, as in the southern hemisphere,
            // daylight time is everything outside [end, start).
            return daylightStarts < daylightEnds
                ? utc >= daylightStarts && utc < daylightEnds
                : !(utc >= daylightEnds && utc < daylightStarts);
        }

        private static DateTime ToLocal(DateTime utc)
        {
            TIME_ZONE_INFORMATION zone = GetTimeZone();
            // With the default zone in summer the bias is 0 + -60 = -60, so local time is UTC + 60
            // minutes.
            int bias = zone.bias + (IsDaylightTime(zone, utc) ? zone.daylightBias : zone.standardBias);
            return utc.AddMinutes(-bias);
        }

        public static void GetLocalTime(out SYSTEMTIME localTime)
        {
            localTime = SYSTEMTIME.FromDateTime(ToLocal(DateTime.UtcNow + clockOffset));
        }

        public static bool SetLocalTime(ref SYSTEMTIME localTime)
        {
            DateTime local = localTime.ToDateTime(DateTimeKind.Unspecified);
            TIME_ZONE_INFORMATION zone = GetTimeZone();
            // Standard time is assumed first. If that UTC falls within daylight time, the
            // conversion is redone with the daylight bias.
            DateTime utc = local.AddMinutes(zone.bias + zone.standardBias);
            if (IsDaylightTime(zone, utc))
            {
                utc = local.AddMinutes(zone.bias + zone.daylightBias);
            }
            // Only the offset changes, so the clock keeps running from the time that was set, at
            // the machine's rate. An invalid SYSTEMTIME throws from ToDateTime before this line.
            clockOffset = utc - DateTime.UtcNow;
            return true;
        }

        public static bool FileTimeToSystemTime(ref FILETIME fileTime, ref SYSTEMTIME systemTime)
        {
            try
            {
                // The FILETIME is read as UTC. A value out of DateTime's range throws, and false
                // is returned.
                systemTime = SYSTEMTIME.FromDateTime(DateTime.FromFileTimeUtc((long)fileTime));
                return true;
            }
            catch (ArgumentOutOfRangeException)
            {
                return false;
            }
        }

        public static bool SystemTimeToFileTime(ref SYSTEMTIME systemTime, ref FILETIME fileTime)
        {
            try
            {
                // The SYSTEMTIME is read as UTC. ArgumentOutOfRangeException derives from
                // ArgumentException, so invalid fields and dates before 1601 both return false.
                long value = systemTime.ToDateTime(DateTimeKind.Utc).ToFileTimeUtc();
                fileTime.dwLowDateTime = (uint)(value & 0xFFFFFFFF);
                fileTime.dwHighDateTime = (uint)(value >> 32);
                return true;
            }
            catch (ArgumentException)
            {
                return false;
            }
        }
    }
}
