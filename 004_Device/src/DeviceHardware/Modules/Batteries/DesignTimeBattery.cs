/*
 * Battery stub whose level is always -1 and status always '?', without querying any hardware.
 */
namespace Evvinia.Device.BatteryImplementers
{
    public class DesignTimeBattery : BaseBattery
    {
        public override int BatteryLevel
        {
            get { return BATTERY_LEVEL_UNKNOWN; }
        }

        public override string BatteryStatus
        {
            get { return BATTERY_STATUS_UNKNOWN; }
        }
    }
}
