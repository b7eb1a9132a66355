/*
 * Keyboard that accepts mode requests and does nothing with them, reporting its name as
 * NullKeyboard.
 */
using System;
using Evvinia.DeviceFactory.Interfaces;

namespace Evvinia.Device.Device
{
    public class NullKeyboard: IKeyboard
    {
        public override String ToString()
        {
            return "NullKeyboard";
        }

        #region IKeyboard Members

        public void SetPreferredKeyboardMode(PreferredKeyboardMode mode)
        {
        }
        #endregion
    }
}
