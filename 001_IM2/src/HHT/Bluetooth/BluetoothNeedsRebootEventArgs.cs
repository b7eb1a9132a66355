using System;

namespace Evvinia.CEApp.HHT
{
    /// <summary>
    /// Event arguments telling subscribers that the reboot status of the device may have changed
    /// </summary>
    public class BluetoothNeedsRebootEventArgs : EventArgs
    {
        /// <summary>
        /// Whether the device needs rebooting
        /// </summary>
        public bool NeedsReboot { get; private set; }

        /// <summary>
        /// Initialises a new instance of the <see cref="Evvinia.CEApp.HHT.BluetoothNeedsRebootEventArgs"/> class with the specified value.
        /// </summary>
        /// <param name="needsReboot">Whether the device needs rebooting</param>
        public BluetoothNeedsRebootEventArgs(bool needsReboot)
        {
            NeedsReboot = needsReboot;
        }
    }
}
