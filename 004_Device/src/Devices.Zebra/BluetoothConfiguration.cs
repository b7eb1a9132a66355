using System;
using InTheHand.Net;
using InTheHand.Net.Bluetooth;

namespace Evvinia.Bluetooth.Printing
{
    /// <summary>
    /// Where a Bluetooth printer is: its address, and the serial port service it prints through.
    /// </summary>
    public class BluetoothConfiguration
    {
        public BluetoothConfiguration(string address)
        {
            Address = BluetoothAddress.Parse(address);
            Service = BluetoothService.SerialPort;
        }

        public BluetoothAddress Address { get; private set; }

        public Guid Service { get; private set; }
    }
}
