/*
 * Device model that picks its keyboard class from KeyboardType and uses the camera control class
 * set to the barcode imager.
 */
using System;
using Evvinia.DeviceFactory.Interfaces;
using Evvinia.Device.Device;
using Evvinia.Device.CameraImplementers;

namespace Evvinia.Device.DeviceImplementers
{
    class MC55ADevice : MotorolaDevice
    {
        public override String ToString()
        {
            return String.Format("MC55ADevice");
        }

        public override IKeyboard Keyboard
        {
            get
            {
                // Only 0x553 selects the Type1 keyboard; every other value gets a Type2 keyboard
                // that sends 0x0001 for Alpha and 0x8010 for Numeric.
                if (KeyboardType == 0x553)
                {
                    return new MotorolaKeyboardType1();
                }
                else
                {
                    return new MotorolaKeyboardType2(0x0001, 0x8010);
                }
            }
        }

        public override IEvviniaCamera Camera
        {
            get
            {
                return new MotoCameraControl() { CameraType = DeviceImager.BarcodeImager };
            }
        }
    }
}
