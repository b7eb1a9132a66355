/*
 * Rounds a DateTime down to the start of a day, hour, sub-hour slice or minute, and gives each
 * unit's length in minutes; Floor uses ToMinutes through FloorMinuteUnits for the slices that
 * divide an hour.
 */
using System;

namespace Evvinia.Utils
{
    public static class DateAndTime
    {
        public enum Units
        {
            Day, Hour, HalfHour, ThirdHour, QuarterHour, SixthHour, TwelthHour, Minute
        }
        /// <summary>
        /// Builds a new value from the fields it keeps, so seconds and milliseconds are always
        /// dropped and Kind is carried over; for example 10:47:33 floored to QuarterHour gives
        /// 10:45:00.
        /// </summary>
        public static DateTime Floor(this DateTime origin, Units unit)
        {
            switch (unit)
            {
                case Units.Day:
                    return new DateTime(origin.Year, origin.Month, origin.Day, 0, 0, 0, origin.Kind);
                case Units.Hour:
                    return new DateTime(origin.Year, origin.Month, origin.Day, origin.Hour, 0, 0, origin.Kind);
                case Units.HalfHour:
                case Units.ThirdHour:
                case Units.QuarterHour:
                case Units.SixthHour:
                case Units.TwelthHour:
                    int minutes = FloorMinuteUnits(unit, origin.Minute);
                    return new DateTime(origin.Year, origin.Month, origin.Day, origin.Hour, minutes, 0, origin.Kind);
                // Minute and any undefined enum value land here and keep the minute unchanged.
                default:
                    return new DateTime(origin.Year, origin.Month, origin.Day, origin.Hour, origin.Minute, 0, origin.Kind);
            }
        }

        public static int ToMinutes(Units unit)
        {
            switch (unit)
            {
                case Units.Day:
                    return 1440;
                case Units.Hour:
                    return 60;
                case Units.HalfHour:
                    return 30;
                case Units.ThirdHour:
                    return 20;
                case Units.QuarterHour:
                    return 15;
                case Units.SixthHour:
                    return 10;
                case Units.TwelthHour:
                    return 5;
                default:
                    return 1;
            }
        }

        private static int FloorMinuteUnits(Units unit, int minute)
        {
            int divisor = ToMinutes(unit);
            // Subtracts the remainder to reach the start of the slice, e.g. minute 47 with
            // ThirdHour (20) gives 47 - 7 = 40.
            int floorTo = minute - (minute % divisor);
            if (floorTo < 0 || floorTo > 59)
                return 0;
            return floorTo;
        }
    }
}
