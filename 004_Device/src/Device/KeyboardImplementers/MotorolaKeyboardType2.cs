/*
 * Keyboard that switches mode by passing one of two state values, fixed at construction by each
 * device class, to a native key-state call.
 */
using System;
using Evvinia.DeviceFactory.Interfaces;
using Evvinia.NativeMethods;


namespace Evvinia.Device.Device
{
    public class MotorolaKeyboardType2 : IKeyboard
    {
        bool keybddrAvailable;
        uint alphaState;
        uint numericState;
        public MotorolaKeyboardType2(uint alphaState, uint numericState)
        {
            this.alphaState = alphaState;
            this.numericState = numericState;
            // Starts true. The first MissingMethodException from the native call clears it for
            // good, after which every mode request on this instance returns at once.
            keybddrAvailable = true;
        }

        public override String ToString()
        {
            return "MotorolaKeyboardType2";
        }

        #region IKeyboard Members

        public void SetPreferredKeyboardMode(PreferredKeyboardMode mode)
        {
            if (keybddrAvailable)
            {
                try
                {
                    // Only Alpha and Numeric send anything; any other mode leaves the key state
                    // untouched.
                    switch (mode)
                    {
                        case PreferredKeyboardMode.Alpha:
                            Input.SetKeyState(alphaState, 0, 1);
                            break;
                        case PreferredKeyboardMode.Numeric:
                            Input.SetKeyState(numericState, 0, 1);
                            break;
                    }
                }
                catch (MissingMethodException)
                {
                    keybddrAvailable = false;
                }
            }
        }
        #endregion
    }
}
