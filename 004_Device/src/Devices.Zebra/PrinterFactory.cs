/*
 * Builds a printer by name through reflection: the first configuration that is not null picks the
 * connection mode, the name is looked up as a type in the Printers namespace, and that type is
 * constructed with the mode and the configuration.
 */
using System;

namespace Evvinia.Bluetooth.Printing
{
    public static class PrinterFactory
    {
        /// <summary>
        /// The printer of make <paramref name="printerName"/> (a class of Evvinia.Bluetooth.Printing.Printers) on the
        /// connection whose configuration is given: serial, wireless or Bluetooth.
        /// </summary>
        public static IPrinter GetPrinter(string printerName, object serialConfiguration, object wirelessConfiguration,
            BluetoothConfiguration bluetoothConfiguration)
        {
            PrinterConnectionMode mode;
            object configuration;
            // When several are given, Bluetooth wins over serial and serial over wireless; if all
            // are null it throws before the name is looked at.
            if (bluetoothConfiguration != null)
            {
                mode = PrinterConnectionMode.Bluetooth;
                configuration = bluetoothConfiguration;
            }
            else if (serialConfiguration != null)
            {
                mode = PrinterConnectionMode.Serial;
                configuration = serialConfiguration;
            }
            else if (wirelessConfiguration != null)
            {
                mode = PrinterConnectionMode.Wireless;
                configuration = wirelessConfiguration;
            }
            else
            {
                throw new PrinterException("No printer connection configured");
            }

            // Only the namespace is added, with no assembly, so Type.GetType searches just the
            // calling assembly and the core library; e.g. "Abc" becomes
            // "Evvinia.Bluetooth.Printing.Printers.Abc", and a type that is not an IPrinter counts
            // as unknown.
            Type printerType = Type.GetType(String.Format("Evvinia.Bluetooth.Printing.Printers.{0}", printerName));
            if (printerType == null || !typeof(IPrinter).IsAssignableFrom(printerType))
            {
                throw new PrinterException(String.Format("Unknown printer {0}", printerName));
            }

            // The type needs a public constructor taking the mode and the configuration; the
            // configuration is matched by its run-time type, so a constructor taking
            // BluetoothConfiguration fits the Bluetooth case.
            return (IPrinter)Activator.CreateInstance(printerType, mode, configuration);
        }
    }
}
