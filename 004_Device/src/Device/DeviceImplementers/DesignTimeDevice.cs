/*
 * Device used for design time and emulator runs. It inherits everything from its base device class
 * except the keyboard and battery, which are replaced by stubs created afresh on each property
 * read.
 */
using Evvinia.Device.KeyboardImplementers;
using Evvinia.DeviceFactory.Interfaces;
using Evvinia.Device.BatteryImplementers;

namespace Evvinia.Device.DeviceImplementers
{
    public class DesignTimeDevice : MotorolaDevice
    {
        public override IKeyboard Keyboard
        {
            get
            {
                return new DesignTimeKeyboard();
            }
        }

        public override IBattery Battery
        {
            get
            {
                return new DesignTimeBattery();
            }
        }
    }

}
