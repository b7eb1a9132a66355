/*
 * Device model with the Type1 keyboard and the camera control class set to the barcode imager,
 * each created anew on every read.
 */
using Evvinia.DeviceFactory.Interfaces;
using Evvinia.Device.Device;
using Evvinia.Device.CameraImplementers;

namespace Evvinia.Device.DeviceImplementers
{
    class MC75ADevice: MotorolaDevice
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
                return new MotoCameraControl() { CameraType = DeviceImager.BarcodeImager };
            }
        }
    }
}
