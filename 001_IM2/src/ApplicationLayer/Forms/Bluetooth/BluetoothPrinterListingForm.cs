/*
 * Adapts the shared Bluetooth listing screen for printers by setting its form name and the header
 * text used when no translation exists.
 */
using Evvinia.CEApp.Processes.Bluetooth;
using Evvinia.CEApp.ProcessControl;
using Renvaren.Controls.AdvancedList;
using Evvinia.Controls;

namespace Evvinia.CEApp.Forms
{
    public class BluetoothPrinterListingForm : BluetoothListingForm
    {

        public BluetoothPrinterListingForm()
        {
            Name = "BluetoothPrinterListingForm";
            DefaultHeaderText = "Bluetooth - Printers";
        }

    }
}
