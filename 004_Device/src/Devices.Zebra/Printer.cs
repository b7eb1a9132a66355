/*
 * Abstract base for the printers the factory creates. It keeps the connection mode fixed at
 * construction and an IsInitialised flag that only derived classes set, and it leaves every
 * IPrinter member but Dispose to them. Derived classes may fill the Bluetooth client and
 * configuration fields, and Dispose releases the client when one was set. PrinterException carries
 * printer failures; the factory throws it for a missing connection or an unknown printer.
 */
using System;
using System.Drawing;
using InTheHand.Net.Sockets;

namespace Evvinia.Bluetooth.Printing
{
    public enum PrinterConnectionMode
    {
        Bluetooth,
        Serial,
        Wireless
    }

    /// <summary>
    /// A label printer reached over one connection (<see cref="PrinterConnectionMode"/>).
    /// </summary>
    public abstract class Printer : IPrinter
    {
        protected BluetoothClient bluetoothClient;
        protected BluetoothConfiguration bluetoothConfiguration;

        protected Printer(PrinterConnectionMode connectionMode)
        {
            ConnectionMode = connectionMode;
        }

        public PrinterConnectionMode ConnectionMode { get; private set; }

        public bool IsInitialised { get; protected set; }

        public abstract bool Init();

        public abstract string FriendlyName { get; }

        public abstract int BatteryPercentage { get; }

        public abstract string ApplicationVersion { get; }

        public abstract bool IsConnected { get; }

        public abstract string FormatImage(Bitmap sourceImage, out int Width, out int Height);

        public abstract void PrintTestLabel();

        public abstract void Print(string label);

        /// <summary>
        /// Virtual so derived classes can release more; an override that does not call this leaves
        /// the Bluetooth client open.
        /// </summary>
        public virtual void Dispose()
        {
            if (bluetoothClient != null)
            {
                bluetoothClient.Dispose();
            }
        }
    }

    public class PrinterException : Exception
    {
        public PrinterException(string message)
            : base(message)
        {
        }

        public PrinterException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
