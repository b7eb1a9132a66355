/*
 * Extends the process observer for Bluetooth with the device manager, a settable selected device
 * and a flag for whether a reboot is needed.
 */
using System.Windows.Forms;

using Evvinia.Controls;
using Evvinia.CEApp.ProcessControl;
using Evvinia.CEApp.HHT;

namespace Evvinia.CEApp.Processes.Bluetooth
{
    public interface IBluetoothProcessObserver : IProcessObserver
    {
        IBluetoothDeviceManager Devices { get; }
        IBluetoothDevice SelectedDevice { get; set; }
        bool NeedsReboot { get; }
    }
}
