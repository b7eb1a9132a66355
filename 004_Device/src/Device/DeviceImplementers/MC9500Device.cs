/*
 * Device model that overrides only the keyboard, returning a new Type1 keyboard on each read and
 * inheriting everything else.
 */
using Evvinia.DeviceFactory.Interfaces;
using Evvinia.DeviceFactory.Cameras;
using Evvinia.Device.Device;

namespace Evvinia.Device.DeviceImplementers
{
    public class MC9500Device : MotorolaDevice
    {
        public override IKeyboard Keyboard
        {
            get
            {
                return new MotorolaKeyboardType1();
            }
        }
    }
}
