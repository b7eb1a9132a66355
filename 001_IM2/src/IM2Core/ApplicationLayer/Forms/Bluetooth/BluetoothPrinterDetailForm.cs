/*
 * Configures the shared Bluetooth detail screen for printers with a printer icon and title, no PIN
 * entry, and a printer-specific scan identifier. It also supplies translated progress and
 * completion messages for the printer test.
 */
using System.Windows.Forms;
using Evvinia.CEApp.HHT;
using Evvinia.CEApp.Processes.Bluetooth;
using Evvinia.CEApp.ProcessControl;
using Evvinia.Controls;
using Resources = global::Evvinia.Resources;

namespace Evvinia.CEApp.Forms
{
    public class BluetoothPrinterDetailForm : BluetoothDetailForm
    {

        public BluetoothPrinterDetailForm()
        {
            Name = "BluetoothPrinterDetailForm";
            ImageId = global::Evvinia.Resources.MenuIcons.Printer;
            Title = "Bluetooth Printer";
            // Printers are set up without a PIN, unlike the handsfree detail form, which shows
            // one.
            ShowPin = false;
            ScanningIdentifiers = new string[] { "BluetoothPrinterID" };
        }

        protected override void LoadDeviceSpecificLanguage()
        {
            Output_Testing = Translator.Translate("Output_Testing", "Testing printer...");
            Output_Completed = Translator.Translate("Output_Completed", "Test label printed.");
        }

    }
}
