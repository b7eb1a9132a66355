/*
 * Battery whose status changes not-present or unknown into charging ('A') once the level reads 100
 * or more; for example, 'X' with level 100 gives 'A', while 'X' with level -1 stays 'X'.
 */
namespace Evvinia.Device.BatteryImplementers
{
    public class MC67Battery : GenericBattery
    {
        public override string BatteryStatus
        {
            get
            {
                var battLevel = this.BatteryLevel;
                var battStatus = base.BatteryStatus;

                if ((battStatus.Equals(BATTERY_STATUS_NOT_PRESENT) || battStatus.Equals(BATTERY_STATUS_UNKNOWN))
                    && battLevel >= 100)
                {
                    battStatus = BATTERY_STATUS_CHARGING;
                }
                return battStatus;
            }
        }
    }
}
