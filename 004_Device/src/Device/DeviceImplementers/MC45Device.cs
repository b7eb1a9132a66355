/*
 * Device model with a portrait camera and a keyboard whose state values depend on the base class's
 * KeyboardType.
 */
using System;
using Evvinia.DeviceFactory.Interfaces;
using Evvinia.DeviceFactory.Cameras;

namespace Evvinia.Device.DeviceImplementers
{
    public class MC45Device: MotorolaDevice
    {
        public override String ToString()
        {
            return String.Format("MC45Device");
        }

        public override IKeyboard Keyboard
        {
            get
            {
                // When KeyboardType is 0x920, Alpha mode sends 0x8011 and Numeric sends 0x0001;
                // any other value gets the reverse mapping.
                if (KeyboardType == 0x920)
                {
                    return new Device.MotorolaKeyboardType2(0x8011, 0x0001);
                }
                else
                {
                    return new Device.MotorolaKeyboardType2(0x0001, 0x8011);
                }
            }
        }

        public override IEvviniaCamera Camera
        {
            get
            {
                return new WindowsCamera(CameraOrientation.Portrait);
            }
        }
    }
}
