/*
 * Device model with a landscape camera and the Type2 keyboard, where Alpha mode sends state 0x0001
 * and Numeric sends 0x8011; both objects are created anew on every property read.
 */
using Evvinia.DeviceFactory.Interfaces;
using Evvinia.DeviceFactory.Cameras;
using Evvinia.Device.Device;

namespace Evvinia.Device.DeviceImplementers
{
    public class ES400Device : MotorolaDevice
    {
        public override IKeyboard Keyboard
        {
            get
            {
                return new MotorolaKeyboardType2(0x0001, 0x8011);
            }
        }

        public override IEvviniaCamera Camera
        {
            get
            {
                return new WindowsCamera(CameraOrientation.Landscape);
            }
        }
    }
}
