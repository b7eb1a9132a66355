/*
 * Manages paired Bluetooth printers under the device category passed to the base class, with a
 * device limit taken from Program.BaseConfig. Both test methods get a printer for the address from
 * PrinterFactory, call Init, and dispose of the printer when done.
 */
using Microsoft.Win32;
using Evvinia.Bluetooth.Printing;
using Evvinia.CEApp.HHT;

namespace Evvinia.HHT.Bluetooth
{
    /// <summary>
    /// Handles all of the Bluetooth Printer side of things
    /// </summary>
    public class BluetoothPrinterManager : BaseBluetoothDeviceManager
    {
        public BluetoothPrinterManager()
            : base("Printers")
        {
        }

        public override int MaxDeviceCount
        {
            get { return Evvinia.CEApp.Program.BaseConfig.Bluetooth_Printers_MaxDevCount; }
        }

        public override bool TestConnection(string address, string pin, out string name)
        {
            BluetoothConfiguration Config = new BluetoothConfiguration(address);

            using (IPrinter printer = PrinterFactory.GetPrinter("Zebra", null, null, Config))
            {
                bool result = printer.Init();
                // On failure, name is set to an empty string, since an out parameter must be
                // assigned on every path.
                name = result ? printer.FriendlyName : "";
                return result;
            }
        }

        public override bool TestPairedDevice(IBluetoothDevice device)
        {
            var Config = new BluetoothConfiguration(device.Address);

            using (var Printer = PrinterFactory.GetPrinter("Zebra", null, null, Config))
            {
                bool result = Printer.Init();
                if (result)
                {
                    // A test label is printed only after Init succeeds.
                    Printer.PrintTestLabel();
                }
                return result;
            }
        }
    }
}
