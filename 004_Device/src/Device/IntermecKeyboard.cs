/*
 * Base keyboard that reads the active layout id from the registry at construction, using an empty
 * string when the value is absent. Its mode switch does nothing unless a subclass overrides it.
 */
using System;
using Microsoft.Win32;
using Evvinia.DeviceFactory.Interfaces;
using Evvinia.NativeMethods;


namespace Evvinia.Device.Device
{
    public class IntermecKeyboard : IKeyboard
    {
        internal string layoutId = (String)Registry.GetValue(@"HKEY_LOCAL_MACHINE\Hardware\DeviceMap\Keybd", "CurrentActiveLayoutId", "");


        public override String ToString()
        {
            return "IntermecKeyboard";
        }

        public virtual void SetPreferredKeyboardMode(PreferredKeyboardMode mode)
        {
        }
    }
}
