/*
 * Logs at debug level, through log4net, how long operations take, measured in
 * Environment.TickCount milliseconds. Callers either keep the tick returned by the static Start
 * and pass it to the static Stop, or construct an ElapsedTimer, which starts at once, and call its
 * Stop later.
 */
using System;
using log4net;
using log4net.Appender;
using log4net.Core;
using log4net.Repository.Hierarchy;
using Evvinia.CEApp.Logging;

namespace Evvinia.CEApp.Logging
{
    public class ElapsedTimer
    {
        static readonly ILog Log = LogManager.GetLogger(typeof(ElapsedTimer));

        private readonly string description;
        private readonly int tickStart;

        public static int Start(string description)
        {
            Log.DebugFormat("{0} Started", description);
            return Environment.TickCount;
        }

        public static void Stop(string description, int tickStart)
        {
            long tickStop = Environment.TickCount;
            // Whole seconds and the remaining milliseconds are logged separately: a duration of
            // 12345 ms logs as "description 12.345s".
            long tickDuration = tickStop - tickStart;

            Log.DebugFormat("{0} {1:00}.{2:000}s", description,
                                tickDuration / 1000,
                                tickDuration % 1000);
        }

        public void Stop()
        {
            Stop(description, tickStart);
        }

        public ElapsedTimer(string description)
        {
            this.description = description;
            tickStart = Start(description);
        }



        /// <summary>
        /// Runs the delegate directly and returns its result.
        /// </summary>
        public static T TimeIfDebug<T>(string description, Func<T> action)
        {
            return action.Invoke();
        }

        public static void TimeIfDebug(string description, Action action)
        {
            // Wraps the Action in a Func that returns a throwaway 1, so both overloads share the
            // generic version.
            TimeIfDebug(description, () =>
                                         {
                                             action.Invoke();
                                             return 1;
                                         });
        }
    }
}
