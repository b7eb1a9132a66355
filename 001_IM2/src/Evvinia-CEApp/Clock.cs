using System;
using Evvinia.NativeMethods;
using BraneRio;
using Environment = System.Environment;

namespace Evvinia.CEApp
{
   public static class Clock
   {
      private static readonly int appStart = Environment.TickCount;

      public static DateTime Now
      {
         get 
			{
				Time.SYSTEMTIME systemTime;
            Time.GetLocalTime(out systemTime);
				DateTime result= systemTime.ToDateTime(DateTimeKind.Utc);
				return result;
         }
         set 
			{
            Time.SYSTEMTIME systemTime = Time.SYSTEMTIME.FromDateTime(value);
            Time.SetLocalTime(ref systemTime);

            if (Program.DatabaseStrategy != null)
            {
               EventRecording.Instant(IM2.MAIN.Events.Instant.ClockSet, new EventData("ClockSet"), new Context());
            }
         }
      }

      public static DateTime UtcNow
      {
			get
			{
				Time.SYSTEMTIME systemTime;
				Time.GetLocalTime(out systemTime);
				DateTime result= systemTime.ToDateTime(DateTimeKind.Local).ToUniversalTime();
				return result;
			}
		}

        /*
         * The normal device clock will tickover only after 16ms, this means that often that although the time component
         * will be correct, the milliseconds components will always remain constant, however this possibility
         * is odd for a system wide clock, and this is mirrored by the number of protocols that have
         * different accuracy requirements most notably that of NTP, that can require 
         * accurate resolutions of upto 25 ns, to overcome this limitation the milliseconds component
         * is faked based upon the tickounts. 
         */ 
        public static DateTime UtcNowAnachronicMilliseconds
        {
            get
            {
                Time.SYSTEMTIME systemTime;
                Time.GetLocalTime(out systemTime);
                systemTime.wMilliseconds = (UInt16)(Math.Abs(Environment.TickCount) % 1000);
                DateTime result = systemTime.ToDateTime(DateTimeKind.Local).ToUniversalTime();
                return result;
            }
        }

      public static int GetTickCountDiff(int start, int end)
      {
         uint min = (uint)(start - int.MinValue), max = (uint)(end - int.MinValue);
         uint result = min <= max ? max - min : uint.MaxValue - (min - max);
         return (int)result;
      }

      public static TimeSpan DeviceUpTime
      {
         get
         {
            int tickDiff = GetTickCountDiff(appStart, Environment.TickCount);
            return new TimeSpan(0, 0, 0, 0, tickDiff);
         }
      }




   }
}
