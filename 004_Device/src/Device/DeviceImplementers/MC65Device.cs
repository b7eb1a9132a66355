/*
 * Device model with a landscape camera and a keyboard whose state values depend on KeyboardType.
 */
using Evvinia.DeviceFactory.Interfaces;
using Evvinia.DeviceFactory.Cameras;
using Evvinia.Device.Device;

namespace Evvinia.Device.DeviceImplementers
{
    public class MC65Device : MotorolaDevice
    {
        public override IKeyboard Keyboard
        {
            get
            {
                // At 0x5A3, Alpha sends 0x8011 and Numeric sends 0x0001; any other value swaps
                // them.
                if (KeyboardType == 0x5A3)
                {
                    return new MotorolaKeyboardType2(0x8011, 0x0001);
                }
                else
                {
                    return new MotorolaKeyboardType2(0x0001, 0x8011);
                }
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
