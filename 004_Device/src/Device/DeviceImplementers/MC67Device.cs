/*
 * Device model that overrides keyboard, camera and battery, returning a new Type1 keyboard, a
 * portrait camera and its own battery class on every property read; all other members come from
 * the base device class.
 */
using Evvinia.DeviceFactory.Interfaces;
using Evvinia.Device.Device;
using Evvinia.DeviceFactory.Cameras;
using Evvinia.Device.BatteryImplementers;

namespace Evvinia.Device.DeviceImplementers
{
    class MC67Device : MotorolaDevice
    {
        public override IKeyboard Keyboard
        {
            get
            {
                return new MotorolaKeyboardType1();
            }
        }

        public override IEvviniaCamera Camera
        {
            get
            {
                return new WindowsCamera(CameraOrientation.Portrait);
            }
        }

        public override IBattery Battery
        {
            get
            {
                return new MC67Battery();
            }
        }
    }
}
