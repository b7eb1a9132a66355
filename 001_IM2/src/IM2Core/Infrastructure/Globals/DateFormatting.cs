/*
 * Turns start and end DateTimes into short display text such as Today, Tomorrow, "After 09:00",
 * "Any Time" or a day name with a day number, using phrases and formats fetched from the global
 * translator. The static constructor calls InitialiseText, and InitialiseText can be called again
 * to reload every phrase into the static fields that all the formatters read. DateFormatter picks
 * a case from which ends are present, whether the period crosses days and how those days relate to
 * the current day, after converting to local time. Periods with only one end go through
 * SingleTimeFormatter. SimpleDateFormatter and SimpleDateTimeFormatter name a single date relative
 * to today.
 */
using System;
using Evvinia.CEApp.HHT;
using System.Runtime.Serialization;

namespace Evvinia.CEApp
{
    /// <summary>
    /// Utility class to format dates based on global text configuration
    /// </summary>
    public static class DateFormatting
    {
        /// <summary>
        /// The values are 0, 1 and 2, so they combine as bit flags, and DateFormatter tests Verbose
        /// with a mask.
        /// </summary>
        [Flags]
        public enum Options {None = 0, Verbose, ShortDate};

        /// <summary>
        /// Format used for entering a date
        /// </summary>
        public static string DateEntryMask { get; private set; }
        /// <summary>
        /// Format used for entering a time
        /// </summary>
        public static string TimeEntryMask { get; private set; }
        /// <summary>
        /// Format used for general date and time display
        /// </summary>
        public static string DateTimeFormat { get; private set; }
        /// <summary>
        /// General time format for named days
        /// </summary>
        public static string NamedDayTimeFormat { get; private set; }

        /// <summary>
        /// Remaining minutes for a start - end period that we can display as the day only or "Any Time"
        /// </summary>
        /// In display format, the minutes of the end time are rounded.  This leads to an IsAnyTime covering
        /// 23:59 on the current day: rounds to midnight, which is the start of the next day.
        /// With the greater than condition we capture this as anytime, rather than per the details
        /// of each hour component.
        const int AnyTimeThreshold = 1439;

        static string afterFormat;
        static string anyTime;
        static string atFormat;
        static string beforeFormat;
        static string dayDateFormat;
        static string dayDateFormatVerbose;
        static string[] daysOfWeek;
        static string rangeFormat;
        static string tomorrowVerboseRange;
        static string tomorrowVerbose;
        static string tomorrow;
        static string yesterday;
        static string today;
        static string at;
        static string todayFormat;


        /// <summary>
        /// Static constructor: initialise text formats
        /// </summary>
        static DateFormatting()
        {
            // This runs before any member is used, so the text fields are filled before the first
            // format call.
            InitialiseText();
        }

        /// <summary>
        /// Initialise the strings for formatting
        /// </summary>
        public static void InitialiseText()
        {
            ITranslator translate = TranslatorFactory.ForGlobal();
            string daysText = translate.TranslateIndexed("DaysOfWeek", 0, "Sun,Mon,Tue,Wed,Thur,Fri,Sat");
            // The list is indexed by (int)DayOfWeek, where Sunday is 0. The translated text
            // therefore needs seven comma-separated names starting with Sunday, and a shorter list
            // makes formatting throw IndexOutOfRangeException.
            daysOfWeek = daysText.Split(',');

            // The formats use {0:00} to pad numbers to two digits, so hour 9 and minute 5 give "At
            // 09:05".
            atFormat = translate.TranslateWithParent("REQT", "AtFormat", "At {0:00}:{1:00}");
            rangeFormat = translate.TranslateWithParent("REQT", "RangeFormat", "{0:00}:{1:00} - {2:00}:{3:00}");

            tomorrow = translate.TranslateWithParent("REQT", "Tomorrow", "Tomorrow");
            tomorrowVerbose = translate.TranslateWithParent("REQT", "TomorrowVerbose", "Tomorrow {0:00}:{1:00}");
            tomorrowVerboseRange = translate.TranslateWithParent("REQT", "TomorrowVerboseRange", "Tomorrow {0:00}:{1:00} - {2:00}:{3:00}");
            yesterday = translate.TranslateWithParent("REQT", "Yesterday", "Yesterday");

            afterFormat = translate.TranslateWithParent("REQT", "AfterFormat", "After {0:00}:{1:00}");
            beforeFormat = translate.TranslateWithParent("REQT", "BeforeFormat", "Before {0:00}:{1:00}");
            anyTime = translate.TranslateWithParent("REQT", "AnyTime", "Any Time");

            dayDateFormat = translate.TranslateWithParent("REQT", "DayDateFormat", "{0} {1:00}");
            dayDateFormatVerbose = translate.TranslateWithParent("REQT", "DayDateFormatVerbose", "{0} {1:00} {2:00}:{3:00} - {4:00}:{5:00}");

            at = translate.TranslateWithParent("REQT", "At", "at");
            today = translate.TranslateWithParent("REQT", "Today", "Today");
            todayFormat = translate.TranslateWithParent("REQT", "Today", today);

            // These public properties can be read by other classes, and their fallbacks follow a
            // day/month/year layout.
            DateEntryMask = translate.TranslateWithParent("REQT", "DateEntryMask", "00/00/00");
            TimeEntryMask = translate.TranslateWithParent("REQT", "TimeEntryMask", "00:00");
            DateTimeFormat = translate.TranslateWithParent("REQT", "DateTimeFormat", "{0:dd/MM/yy HH:mm}");
            NamedDayTimeFormat = translate.TranslateWithParent("REQT", "NamedDayTimeFormat", "{0}{1:HH:mm}");
        }

        /// <summary>
        /// Check if the time period is IsAnyTime
        /// </summary>
        /// <param name="startTime"></param>
        /// <param name="endTime"></param>
        /// <returns></returns>
        public static bool IsAnyTime(DateTime? startTime, DateTime? endTime)
        {
            // The result is true only when both ends are present and the span is at least
            // AnyTimeThreshold minutes, and a same-day span must also fall on the current date.
            // Example: 00:00 to 23:59 today is 1439 minutes and gives true, while 08:00 to 17:00
            // is 540 minutes and gives false.
            bool result = false;
            // The today check uses Clock.UtcNow and compares it with the start date as passed,
            // with no local conversion.
            DateTime now = Clock.UtcNow;
            if (startTime.HasValue && endTime.HasValue)
            {
                TimeSpan? range = endTime - startTime;
                if (startTime.Value.Date == endTime.Value.Date)
                {
                    if (startTime.Value.Date == now.Date && (startTime != endTime))
                    {
                        if (range.Value.TotalMinutes >= AnyTimeThreshold)
                        {
                            result = true;
                        }
                    }
                }
                else // Between two days
                {
                    // A span that crosses a date boundary skips the today check, so a period of a
                    // day or more across any two dates counts.
                    if (range.Value.TotalMinutes >= AnyTimeThreshold)
                    {
                        result = true;
                    }
                    
                }
            }
            return result;
        }
        /// <summary>
        /// Main date formatter
        /// </summary>
        /// <param name="startTime">Time period start, or null if open at start</param>
        /// <param name="endTime">Time period end, or null of open ended.</param>
        /// <param name="options">Verbose: show dates/times in full for tomorrow and yesterday</param>
        /// <returns></returns>
        public static string DateFormatter(DateTime? startTime, DateTime? endTime)
        {
            // This form passes Options.None, so tomorrow and other days show without their times.
            return DateFormatter(startTime, endTime, Options.None);
        }

        public static string DateFormatter(DateTime? startTime, DateTime? endTime, Options options)
        {
            string value = string.Empty;
            DateTime now = Clock.Now;

            // With neither bound set, the result is an empty string.
            if (!startTime.HasValue && (!endTime.HasValue))
            {
                return value;
            }

            // Verbose is read by mask, so other flags set alongside it do not change the result.
            bool verbose = (options & Options.Verbose) == Options.Verbose;
            // Take region and inspect the time values
            if (startTime.HasValue && endTime.HasValue)
            {
                // A period of exactly 00:00:00 to 23:59:59 on one date is tested on the values as
                // passed, before local conversion. It becomes Today, Yesterday, Tomorrow, or a day
                // name with a day number.
                DateTime startTimeVal = startTime.Value;
                DateTime endTimeVal = endTime.Value;

                //Local time for calculations
                DateTime localStart = startTime.Value.ToLocalTime();
                // All later day checks use local time. ToLocalTime treats a value of Unspecified
                // kind as UTC and leaves a Local value unchanged.
                DateTime localEnd = endTime.Value.ToLocalTime();
                // range is the local span used in the Any Time checks, and it is negative when the
                // end comes before the start.
                TimeSpan? range = localEnd - localStart;

                //If require is 00:00-23:59 on a single day
                if ((startTimeVal.Date == endTimeVal.Date) &&
                    (startTimeVal.Hour == 0 && startTimeVal.Minute == 0 && startTimeVal.Second == 0) &&
                    (endTimeVal.Hour == 23 && endTimeVal.Minute == 59 && endTimeVal.Second == 59))
                {
                    //use DayXX 
                    if (startTimeVal.Date == now.Date)
                    {
                        return todayFormat;
                    }

                    if (startTimeVal.Date == now.Date.AddDays(-1))
                    {
                        return yesterday;
                    }
                    
                    if (startTimeVal.Date == now.Date.AddDays(1))
                    {
                        return tomorrow;
                    }
                    
                    if (startTimeVal.Date < now.Date || startTimeVal.Date > now.Date)
                    {
                        // Any other date shows the local day name and day number, for example "Mon
                        // 07" with the default format.
                        return string.Format(dayDateFormat, daysOfWeek[(int)localStart.DayOfWeek], localStart.Day);
                    }
                }

                //Start time < end (see below for test for end time >= start time)
                if (localStart.Date < localEnd.Date)
                {
                    //Run period overlaps 'Now', which counts as anytime
                    if ((localStart.Date < now.Date) && (now.Date < localEnd.Date))
                    {
                        // For periods spanning several local dates, one that starts before today
                        // and ends after it is Any Time. One that starts today gives "After
                        // hh:mm", and one that ends today gives "Before hh:mm". Example: today
                        // 22:00 to tomorrow 06:00 gives "After 22:00".
                        return anyTime;
                    }

                    if (localStart.Date == now.Date)
                    {
                        return string.Format(afterFormat, localStart.Hour, localStart.Minute);
                    }
                    if (localEnd.Date == now.Date)
                    {
                        return string.Format(beforeFormat, localEnd.Hour, localEnd.Minute);
                    }


                    // A period wholly in the future shows Tomorrow if it starts tomorrow,
                    // otherwise the start's day name and number. A period wholly in the past shows
                    // Yesterday or the end's day name and number. These cases cover every position
                    // of today relative to the period, so a multi-day period never reaches the
                    // code below.
                    if (localStart.Date > now.Date)
                    {
                        if (localStart.Date == now.Date.AddDays(1))
                        {
                            return tomorrow;
                        }
                        
                        return string.Format(dayDateFormat, daysOfWeek[(int)localStart.DayOfWeek], localStart.Day);
                    }
                    if (localEnd.Date < now.Date)
                    {
                        if ( localEnd.Date == now.Date.Subtract(TimeSpan.FromDays(1)))
                        {
                            return yesterday;
                        }

                        return string.Format(dayDateFormat, daysOfWeek[(int)localEnd.DayOfWeek], localEnd.Day);
                    }
                }

                //If the end is the same day as the start
                if ((localStart.Date == localEnd.Date))
                {
                    //If a date is the same as 'Now'
                    if (localStart.Date == now.Date)
                    {
                        // On today's date, a full 00:00 to 23:59:59 local period is Today and a
                        // zero-length one is "At hh:mm". Otherwise the length decides between Any
                        // Time and a range; for example, 09:00 to 17:00 is 480 minutes and shows
                        // "09:00 - 17:00".
                        if( (localStart.Hour == 0 && localStart.Minute == 0) && 
                            (localEnd.Hour == 23 && localEnd.Minute == 59 && localEnd.Second == 59))
                        {
                            value = todayFormat;
                        }
                        else if (localStart == localEnd)
                        {
                            //Single time
                            value = string.Format(atFormat, localStart.Hour, localStart.Minute);
                        }
                        else
                        {
                            if (range.Value.TotalMinutes >= AnyTimeThreshold)
                            {
                                value = anyTime;
                            }
                            else
                            {
                                value = string.Format(rangeFormat, localStart.Hour, localStart.Minute, localEnd.Hour, localEnd.Minute);
                            }
                        }
                    }
                    else
                    {
                        // For another single date, Yesterday ignores Verbose. Tomorrow shows its
                        // times only when Verbose is set, and other dates add the times to the day
                        // name and number in verbose form, for example "Mon 07 09:00 - 17:00".
                        if (localStart.Date == now.Date.Subtract(TimeSpan.FromDays(1)))
                        {
                            return yesterday;
                        }
                        else if (localStart.Date == now.Date.AddDays(1))
                        {
                            //Need tomorrow!
                            if (verbose)
                            {
                                return string.Format(tomorrowVerboseRange, localStart.Hour, localStart.Minute, localEnd.Hour, localEnd.Minute);
                            }
                            else
                            {
                                return tomorrow;
                            }
                        }
                        else
                        {
                            if (verbose)
                            {
                                value = string.Format(dayDateFormatVerbose, daysOfWeek[(int)localStart.DayOfWeek], localStart.Day, localStart.Hour, localStart.Minute, localEnd.Hour, localEnd.Minute);
                                
                            }
                            else
                            {
                                value = string.Format(dayDateFormat, daysOfWeek[(int)localStart.DayOfWeek], localStart.Day);
                            }
                        }
                    }
                }
                else
                {
                    // This is reached when the local end date is earlier than the start date.
                    // range is then negative and below the threshold, so the times are shown as a
                    // range.
                    if (range.Value.TotalMinutes >= AnyTimeThreshold)
                    {
                        value = anyTime;
                    }
                    else
                    {
                        value = string.Format(rangeFormat, localStart.Hour, localStart.Minute, localEnd.Hour, localEnd.Minute);
                    }
                }
                return value;
            }
            else
            {
                // Only one end is present, so a start alone reads as "After" and an end alone as
                // "Before" when it falls today.
                if (startTime.HasValue)
                {
                    DateTime local = startTime.Value.ToLocalTime();
                    return SingleTimeFormatter(local, now, afterFormat, verbose);
                }
                else
                {
                    DateTime local = endTime.Value.ToLocalTime();
                    return SingleTimeFormatter(local, now, beforeFormat, verbose);
                }
            }
        }

        /// <summary>
        /// Display a single time point, or no time
        /// </summary>
        /// <param name="timeVal"></param>
        /// <param name="today"></param>
        /// <param name="formatter"></param>
        /// <param name="verbose"></param>
        /// <returns></returns>
        private static string SingleTimeFormatter(DateTime timeVal, DateTime today, string formatter, bool verbose)
        {
            // The parameter named today is the reference time and hides the static text field of
            // the same name. The checks run tomorrow, yesterday, today, then any other date.
            // Example: an end at 16:30 today gives "Before 16:30", and one tomorrow gives
            // Tomorrow, or "Tomorrow 16:30" when verbose.
            if (timeVal.Date == today.Date.AddDays(1))
            {
                if (verbose)
                {
                    return string.Format(tomorrowVerbose, timeVal.Hour, timeVal.Minute);
                }

                return tomorrow;
            }

            if (timeVal.Date == today.Date.AddDays(-1))
            {
                return yesterday;
            }

            if (timeVal.Date == today.Date)
            {
                return string.Format(formatter, timeVal.Hour, timeVal.Minute);
            }

            return string.Format(dayDateFormat, daysOfWeek[(int)timeVal.DayOfWeek], timeVal.Day);
        }

        /// <summary>
        /// Only the dates count, not the times. The difference is today minus the value, so -1
        /// means tomorrow, 0 today and +1 yesterday; with today the 10th, a value on the 11th gives
        /// Tomorrow. Other dates use DateTime.ToString with the given format, and null gives an
        /// empty string.
        /// </summary>
        public static string SimpleDateFormatter(DateTime? dateVal, string dateFormat)
        {
            DateTime now = Clock.Now;
            if (dateVal.HasValue)
            {
                TimeSpan? dayDiff = now.Date - dateVal.Value.Date;
                switch (dayDiff.Value.Days)
                {
                    case -1 :
                        return tomorrow;
                    case 0 :
                        return todayFormat;
                    case +1 :
                        return yesterday;
                    default:
                        return dateVal.Value.ToString(dateFormat);
                }
            }

            return string.Empty;
        }

        public enum TodayFormat {LeaveBlank, UseAt, UseToday, Ago };

        /// <summary>
        /// This follows the same day-difference rule, but named days keep their time through
        /// NamedDayTimeFormat with the name and a space as prefix, for example "Tomorrow 14:30".
        /// Other days use DateTimeFormat, which by default gives "dd/MM/yy HH:mm".
        /// </summary>
        public static string SimpleDateTimeFormatter(DateTime? dateTime, TodayFormat formatForToday)
        {
            if (dateTime.HasValue)
            {
                DateTime now = Clock.Now;
                TimeSpan? dayDiff = now.Date - dateTime.Value.Date;
                switch (dayDiff.Value.Days)
                {
                    case -1 :
                        return string.Format(NamedDayTimeFormat, tomorrow + " ", dateTime.Value);
                    case 0 :
                        // For today only UseToday and UseAt add a word, and LeaveBlank and Ago
                        // both show the bare time, for example "14:30".
                        switch (formatForToday)
                        {
                            case TodayFormat.UseToday:
                                return string.Format(NamedDayTimeFormat, today + " ", dateTime.Value);
                            case TodayFormat.UseAt:
                                return string.Format(NamedDayTimeFormat, at + " ", dateTime.Value);
                            default:
                                return string.Format(NamedDayTimeFormat, string.Empty, dateTime.Value);
                        }
                    case +1 :
                        return string.Format(NamedDayTimeFormat, yesterday + " ", dateTime.Value);
                    default:
                        return string.Format(DateTimeFormat, dateTime.Value);
                }
            }

            return string.Empty;
        }
    }
}
