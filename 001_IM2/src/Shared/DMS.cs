/*
 * Splits a decimal degree value into whole degrees, minutes and seconds and renders them as text,
 * with a leading minus only when the caller asks for a sign and the value is negative.
 */
using System;
using BraneRio;
using Evvinia;

namespace Evvinia.CEApp
{
    internal class DMS
    {
        public int Degrees { get; private set; }
        public int Minutes { get; private set; }
        public int Seconds { get; private set; }
        private string SignChar;

        public DMS(decimal degreesDecimal, bool Sign)
        {
            decimal baseDeg = Math.Abs(degreesDecimal);

            Degrees = (int)baseDeg;

            // Each stage multiplies the fractional remainder by 60 and truncates, so 12.5125 gives
            // 12 degrees, then 30.75 and 30 minutes, then 45 seconds.
            decimal time = 60 * (baseDeg - Degrees);

            Minutes = (int)time;
            time = 60 * (time - Minutes);
            Seconds = (int)time;

            if (Seconds == 60)
            {
                Minutes += 1;
                Seconds = 0;
            }
            if (Minutes == 60)
            {
                Degrees += 1;
                Minutes = 0;
            }

            SignChar = "";
            if (Sign && degreesDecimal < 0)
                SignChar = "-";
        }

        public override string ToString()
        {
            return string.Format("{3}{0}°{1}'{2}\"", Degrees, Minutes, Seconds, SignChar);
        }
    }
}
