/*
 * Keyboard stub for design-time devices; mode requests are ignored and nothing else happens.
 */
using System;
using Evvinia.DeviceFactory.Interfaces;

namespace Evvinia.Device.KeyboardImplementers
{
    public class DesignTimeKeyboard : IKeyboard
    {
        public override String ToString()
        {
            return String.Format("Dummy (Design Time) Keyboard");
        }

        public void SetPreferredKeyboardMode(PreferredKeyboardMode mode)
        {

        }
    }

}
