/*
 * Abstract battery contract for the battery classes below: it fixes the one-letter status codes
 * and the -1 unknown level that the subclasses return through BatteryLevel and BatteryStatus.
 */
using Evvinia.DeviceFactory.Interfaces;

namespace Evvinia.Device.BatteryImplementers
{
    public abstract class BaseBattery : IBattery
    {
        public const string BATTERY_STATUS_CHARGING = "A";
        public const string BATTERY_STATUS_NORMAL = "N";
        public const string BATTERY_STATUS_LOW = "L";
        public const string BATTERY_STATUS_CRITICAL = "C";
        public const string BATTERY_STATUS_NOT_PRESENT = "X";
        public const string BATTERY_STATUS_UNKNOWN = "?";
        /// <summary>
        /// -1 lies outside any percentage, so callers can tell a failed reading from a real level.
        /// </summary>
        public const int BATTERY_LEVEL_UNKNOWN = -1;

        public abstract int BatteryLevel { get; }

        public abstract string BatteryStatus { get; }
    }
}
