/*
 * Manages hands-free Bluetooth headsets on behalf of the shared base device manager. Discovery
 * settings, the scan flag and the device limit come from the Bluetooth_Headsets entries in the
 * base configuration. Each operation builds a short-lived generic IHandsFree from an address and a
 * pin and disposes it afterwards. Pairing changes, and changes to the discovered device list,
 * raise the base class's reboot notice.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Evvinia.Bluetooth.Handsfree;
using Evvinia.Bluetooth.Handsfree.HandsFreeImplementations;
using Evvinia.CEApp;
using Evvinia.CEApp.HHT;

namespace Evvinia.HHT.Bluetooth
{
    public class BluetoothHandsfreeManager : BaseBluetoothDeviceManager
    {
        public bool DeviceIsInUse
        {
            get { return true; }
        }

        public BluetoothHandsfreeManager()
            : base("Handsfree")
        {
            SetDiscovery(Program.BaseConfig.Bluetooth_Headsets_DiscoverCommand,
                         Program.BaseConfig.Bluetooth_Headsets_DiscoverArguments);
            CanScanDevices = Program.BaseConfig.Bluetooth_Headsets_CanScan;
        }

        public override int MaxDeviceCount
        {
            get { return Program.BaseConfig.Bluetooth_Headsets_MaxDevCount; }
        }

        protected override bool ActivateSpecific(IBluetoothDevice device)
        {
            using (var handsfree = MakeHandsFree(device))
            {
                // Any existing pairing is removed first, so pairing starts fresh. Connect is tried
                // only after a successful pair. The reboot notice is raised whenever the pair
                // succeeds, even if the connect then fails, and the method returns the connect
                // result.
                handsfree.UnPair();
                var pairResult = handsfree.Pair();
                var success = pairResult == HandsFreePairResult.Success;
                if (success)
                {
                    success = handsfree.Connect() == HandsFreePairResult.Success;
                    RaiseNeedsReboot(true);
                }
                return success;
            }
        }

        protected override bool DeleteSpecific(IBluetoothDevice device)
        {
            UnpairDevice(device);
            return true;
        }

        protected override void DeactivateSpecific(IBluetoothDevice device)
        {
            UnpairDevice(device);
        }

        private void UnpairDevice(IBluetoothDevice device)
        {
            using (var handsfree = MakeHandsFree(device))
            {
                handsfree.UnPair();
            }
            // The reboot notice is raised only when the device being unpaired was active.
            if (device.IsActive)
            {
                RaiseNeedsReboot(true);
            }
        }

        public override bool TestConnection(string address, string pin, out string name)
        {
            using (var handsfree = MakeHandsFree(address, pin))
            {
                name = handsfree.Name;
                // The test fails when the reported name is empty or consists only of six
                // colon-separated hex pairs, such as "00:11:22:33:44:AA".
                return  !string.IsNullOrEmpty(name) && !Regex.IsMatch(name, "^([\\da-f][\\da-f](:|$)){6}$", RegexOptions.IgnoreCase);
            }
        }
        public override bool TestPairedDevice(IBluetoothDevice device)
        {
            return true;
        }

        private IHandsFree MakeHandsFree(IBluetoothDevice device)
        {
            return MakeHandsFree(device.Address, device.Pin);
        }

        private IHandsFree MakeHandsFree(string address, string pin)
        {
            var config = new BluetoothHandsFreeConfiguration(address, pin);
            return HandsFreeFactory.GetHandsFree(config, HandsfreeType.Generic);
        }

        protected override IList<IBluetoothDevice> GetDiscoveredDevices()
        {
            string address, name;

            // At most one device is reported: the currently connected one. It is given an empty
            // pin, is marked active, and takes the current time as its pairing time.
            if (!GenericHandsFree.FindConnectedDevice(out address, out name)) return new IBluetoothDevice[0];

            return new[] {new BluetoothDevice(name, address, "", true, System.DateTime.Now)};
        }

        protected override void HandleNewDevicesSpecific(int deletedDevices, int newDevices)
        {
            // A change in either direction raises the reboot notice with false, as opposed to the
            // true used after a pair or an unpair.
            if (newDevices > 0 || deletedDevices > 0)
            {
                RaiseNeedsReboot(false);
            }
        }
    }
}
