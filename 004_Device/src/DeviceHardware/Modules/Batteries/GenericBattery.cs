/*
 * Reads the real battery from two platform sources. The level comes from a native system power
 * status call. The status comes from the SystemState battery state and is turned into the
 * one-letter codes defined in BaseBattery. Both properties query the platform again on every read,
 * and nothing is cached between reads.
 */
using Microsoft.WindowsMobile.Status;
using Evvinia.NativeMethods;
using System.Runtime.InteropServices;

namespace Evvinia.Device.BatteryImplementers
{
    public class GenericBattery : BaseBattery
    {
        public override int BatteryLevel
        {
            get
            {
                // Starts at -1, the same value as BATTERY_LEVEL_UNKNOWN, and keeps it unless the
                // native call returns a value above zero, which is taken as success.
                int life = -1;
                Power.SYSTEM_POWER_STATUS_EX2 powerStatus;

                powerStatus = new Power.SYSTEM_POWER_STATUS_EX2();

                if (Power.GetSystemPowerStatusSafe(ref powerStatus, Marshal.SizeOf(powerStatus), true) > 0)
                {
                    // The percentage is passed through exactly as the struct holds it, with no
                    // clamping to 0–100.
                    life = powerStatus.BatteryLifePercent;
                }

                return life;
            }
        }

        public override string BatteryStatus
        {
            get
            {
                string status;
                // The platform state is read at the moment of the call, so two reads in a row may
                // disagree while charging starts or stops.
                switch (SystemState.PowerBatteryState)
                {
                    case BatteryState.Charging:
                        status = BATTERY_STATUS_CHARGING;
                        break;

                    case BatteryState.Normal:
                        status = BATTERY_STATUS_NORMAL;
                        break;

                    case BatteryState.Low:
                        status = BATTERY_STATUS_LOW;
                        break;

                    case BatteryState.Critical:
                        status = BATTERY_STATUS_CRITICAL;
                        break;

                    case BatteryState.NotPresent:
                        status = BATTERY_STATUS_NOT_PRESENT;
                        break;

                    // Any state that is not equal to one of the five cases above maps to '?'.
                    default:
                        status = BATTERY_STATUS_UNKNOWN;
                        break;

                }
                return status;
            }
        }
    }
}
