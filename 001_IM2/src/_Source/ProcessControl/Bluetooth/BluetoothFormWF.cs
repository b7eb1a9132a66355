/*
 * Bluetooth form branches; BranchShowDetail equals the inherited AlternateFlow, 1.
 */
namespace Evvinia.CEApp.Process
{
    public class BluetoothFormWF : WF {
        public const int BranchShowDetail = 1;
        public const int BranchNeedsRebootResult = 2;
    }
}
