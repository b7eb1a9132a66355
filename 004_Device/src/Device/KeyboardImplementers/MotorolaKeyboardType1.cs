using System;
using Evvinia.DeviceFactory.Interfaces;
using Evvinia.NativeMethods;


namespace Evvinia.Device.Device
{
    public class MotorolaKeyboardType1 : IKeyboard
    {
        public override String ToString()
        {
            return "MotorolaKeyboardType1";
        }

        #region IKeyboard Members

        public void SetPreferredKeyboardMode(PreferredKeyboardMode mode)
        {
            switch (mode)
            {
                case PreferredKeyboardMode.Alpha:
                    Input.SetAlphaMode(1);
                    break;
                case PreferredKeyboardMode.Numeric:
                    // This code ostensibly changes to the correct mode but
                    // has the side effect of turning on the Green Light
                    // (NumLock) or Yellow Light (CapsLock)
                    try
                    {
                        Input.SetKeyState(1, 0, 1);
                    }
                    catch (MissingMethodException)
                    {
                        Input.SetAlphaMode(0);
                    }


                    break;
            }
        }
        #endregion
    }
}
