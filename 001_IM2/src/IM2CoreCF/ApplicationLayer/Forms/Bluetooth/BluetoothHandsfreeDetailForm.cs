/*
 * Configures the shared Bluetooth detail screen for handsfree headsets with a handsfree icon and
 * title, a PIN field shown, the test action hidden, and its own scan identifier. Its language hook
 * replaces the testing and completion messages and adds a failed-pairing warning that suggests
 * resetting the headset.
 */
using Evvinia.CEApp.HHT;
using Evvinia.CEApp.Processes.Bluetooth;
using Evvinia.CEApp.ProcessControl;
using Evvinia.Controls;
using Resources = Evvinia.Resources;

namespace Evvinia.CEApp.Forms
{
    public class BluetoothHandsfreeDetailForm : BluetoothDetailForm
    {

        public BluetoothHandsfreeDetailForm()
        {
            Name = "BluetoothHandsfreeDetailForm";
            ImageId = global::Evvinia.Resources.MenuIcons.Handsfree;
            Title = "Bluetooth Handsfree";
            ShowPin = true;
            HideTest = true;
            ScanningIdentifiers = new string[] { "BluetoothHandsfreeID" };
        }

        protected override void LoadDeviceSpecificLanguage()
        {
            Output_Testing = Translator.Translate("Output_Testing", "Testing handsfree...");
            Output_Completed = Translator.Translate("Output_Completed", "Handsfree enabled.");
            // Unlike the printer form, this one also replaces the failed-pairing warning, phrased
            // as a Retry? question.
            Warning_FailedToPair = Translator.Translate("Warning_FailedToPair", "Failed to pair/activate headset.  You may need to reset the headset before this will succeed.  Retry?");
        }

    }
}
