/*
 * Writes wakeup flags into per-device keys under the current user's registry hive. Every public
 * entry point ends in the int overload of EnableWakeupDevice, which sets TIMEOUTWAKEUPFLAG and
 * APIWAKEUPFLAG to the same value on one key. Initialise and SetUserActivityWakeupState just call
 * it for fixed lists of device keys. WakeupState wraps the int so callers can pass Disabled (0) or
 * Enabled (1) by name.
 */
using System;

using Microsoft.Win32;

namespace Evvinia.CEApp
{
    public static class DevicePowerControl
    {
        public class WakeupState
        {
            public readonly int State;

            public static readonly WakeupState Disabled = new WakeupState(0);
            public static readonly WakeupState Enabled = new WakeupState(1);

            public WakeupState(int state)
            {
                State = state;
            }
        }

        public static void EnableWakeupDevice(string hkcukey, WakeupState state)
        {
            EnableWakeupDevice(hkcukey, state.State);
        }

        public static void EnableWakeupDevice(string hkcukey, int setting)
        {
            // ControlPanel\\Devices\\bth1:\\

            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(hkcukey))
            {
                // CreateSubKey opens the key or creates it when absent; a null key is skipped,
                // leaving both flags unwritten.
                if (key != null)
                {
                    key.SetValue("TIMEOUTWAKEUPFLAG", setting);
                    key.SetValue("APIWAKEUPFLAG", setting);
                }
            }
        }

        /// <summary>
        /// Sets the potential wakeup devices for the handheld
        /// 
        /// Warning: Only change these for build to build update settings
        /// </summary>
        public static void Initialise(int AwakeOnMainsPower, int AwakeOnDock, int AwakeOnUsb)
        {
            // Each argument goes unchanged to every key listed for it: AwakeOnDock goes to both
            // cdl keys and AwakeOnUsb to both usb keys, so passing 1 for AwakeOnUsb writes 1 into
            // four values.
            EnableWakeupDevice(@"ControlPanel\Devices\acp1:\", AwakeOnMainsPower);

            EnableWakeupDevice(@"ControlPanel\Devices\cdl1:\", AwakeOnDock);
            EnableWakeupDevice(@"ControlPanel\Devices\cdl2:\", AwakeOnDock);

            EnableWakeupDevice(@"ControlPanel\Devices\usb1:\", AwakeOnUsb);
            EnableWakeupDevice(@"ControlPanel\Devices\usb2:\", AwakeOnUsb);
        }

        public static void SetUserActivityWakeupState(WakeupState state)
        {
            // An exception from any key stops the sequence at that key; keys already written keep
            // their new flags, and the caller sees no error.
            try
            {
                // Keyboard
                EnableWakeupDevice(@"ControlPanel\Devices\kbd1:\", state);

                // Scanner
                EnableWakeupDevice(@"ControlPanel\Devices\rtc1:\", state);

                // RFID
                EnableWakeupDevice(@"ControlPanel\Devices\rcm1:\", state);

                // Bluetooth
                EnableWakeupDevice(@"ControlPanel\Devices\bth1:\", state);
                EnableWakeupDevice(@"ControlPanel\Devices\tch1:\", state);
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
            }
        }
    }
}
