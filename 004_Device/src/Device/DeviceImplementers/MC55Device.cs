/*
 * Device model that replaces only the keyboard, with a new Type1 keyboard on each read.
 */
using Evvinia.DeviceFactory.Interfaces;
using Evvinia.Device.Device;

namespace Evvinia.Device.DeviceImplementers
{
    public class MC55Device : MotorolaDevice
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
