/*
 * MC2100 profile built on MotorolaDevice, with the type-1 Motorola keyboard and no camera.
 */
namespace Evvinia.Device.DeviceImplementers
{
    using DeviceFactory.Interfaces;
    using Evvinia.Device.Device;

    public class MC2100Device : MotorolaDevice
    {
        #region Overrides of Device

        public override IKeyboard Keyboard
        {
            get { return new MotorolaKeyboardType1(); }
        }

        public override IEvviniaCamera Camera
        {
            // Callers must handle a null camera on this model.
            get { return null; }
        }
        #endregion
    }
}
