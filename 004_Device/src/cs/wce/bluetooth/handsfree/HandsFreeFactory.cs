/*
 * Creates handsfree objects for Bluetooth devices and clears stored handsfree pairings. Before
 * building any device, the public getters check the stack setting in the registry once per
 * process; they throw HandsFreeException when SSStack is present and not "0". GetHandsFree reads
 * the device name through BluetoothDeviceInfo and builds a GenericHandsFree.
 * GetDiscoverableHandsFrees runs a discovery and keeps the headset-like devices.
 * CleanDeviceOfHandsFrees works only on the registry and the security API.
 */
using System.Collections.Generic;

using Microsoft.Win32;
using InTheHand.Net.Sockets;
using InTheHand.Net;
using InTheHand.Net.Bluetooth;
using Evvinia.Bluetooth.Handsfree.HandsFreeImplementations;

namespace Evvinia.Bluetooth.Handsfree
{
    public static class HandsFreeFactory
    {
        /// <summary>
        /// Set only after a check passes; if the check throws, the flag stays false and the next
        /// call checks again.
        /// </summary>
        private static bool MicrosoftStackEnsured = false;

        /// <summary>
        /// The switch has only a default branch, so every HandsfreeType value gives a
        /// GenericHandsFree named from the device info.
        /// </summary>
        public static IHandsFree GetHandsFree(BluetoothHandsFreeConfiguration config, HandsfreeType type)
        {
            if (!MicrosoftStackEnsured)
            {
                EnsureMicrosoftStackEnabled();
            }
            
            IHandsFree theHandsFree;

            
            // The device name is read from this info after Update and Refresh have been called on
            // it.
            BluetoothDeviceInfo deviceInfo = new BluetoothDeviceInfo(config.Address);
            deviceInfo.Update();
            deviceInfo.Refresh();

            switch(type)
            {
                default:
                    theHandsFree = new Evvinia.Bluetooth.Handsfree.HandsFreeImplementations.GenericHandsFree(config, deviceInfo.DeviceName);
                    break;
            }                     
            return theHandsFree;
        }

        /// <summary>
        /// theResult is never changed, so the method returns true whenever it returns; failures
        /// come out as exceptions.
        /// </summary>
        public static bool CleanDeviceOfHandsFrees()
        {
            bool theResult = true;

            RegistryKey theKey = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Bluetooth\Device", true);

            BluetoothDeviceInfo deviceInfo;
            // Each subkey name under the Device key is parsed as a Bluetooth address; if the key
            // is missing, the loop runs over an empty array.
            foreach (string deviceAddress in (theKey == null ? new string[0] : theKey.GetSubKeyNames()))
            {
                deviceInfo = new BluetoothDeviceInfo(BluetoothAddress.Parse(deviceAddress));
                deviceInfo.Update();
                deviceInfo.Refresh();

                
                var services = deviceInfo.InstalledServices;
                // A device is skipped unless its installed services include Handsfree or Headset.
                if (System.Array.IndexOf(services, BluetoothService.Handsfree) < 0
                    && System.Array.IndexOf(services, BluetoothService.Headset) < 0)
                {
                    continue;
                }

                // Revoke pairings from handsfree devices, also Remove devices from paired devices list
                BluetoothSecurity.RevokePin(BluetoothAddress.Parse(deviceAddress));
                BluetoothSecurity.RemoveDevice(BluetoothAddress.Parse(deviceAddress));
            }
            if (theKey != null)
            {
                theKey.Close();
            }


            RegistryKey theRegistryKey;
            List<string> theStringKeysToCheck = new List<string>();

            theStringKeysToCheck.Add(@"Software\Microsoft\Bluetooth\Services\" + BluetoothService.Handsfree);
            theStringKeysToCheck.Add(@"Software\Microsoft\Bluetooth\Services\" + BluetoothService.HandsfreeAudioGateway);
            theStringKeysToCheck.Add(@"Software\Microsoft\Bluetooth\Services\" + BluetoothService.Headset);
            theStringKeysToCheck.Add(@"Software\Microsoft\Bluetooth\Services\" + BluetoothService.HeadsetAudioGateway);

            foreach (string aKeyString in theStringKeysToCheck)
            {
                // CreateSubKey opens the key or creates it when absent, so GetSubKeyNames always
                // has a key to read, but absent service keys get created as a side effect.
                theRegistryKey = Registry.LocalMachine.CreateSubKey(aKeyString);

                foreach (string maybeConnected in theRegistryKey.GetSubKeyNames())
                {
                    // The string comparison is exact, so only a subkey named precisely "Connected"
                    // is deleted.
                    if (maybeConnected == "Connected")
                    {
                        theRegistryKey.DeleteSubKey("Connected");
                    }
                }
                theRegistryKey.Close();
            }

            return theResult;
        }

        /// <summary>
        /// Convenience overload that builds the configuration from the raw address and PIN and then
        /// follows the main GetHandsFree path.
        /// </summary>
        public static IHandsFree GetHandsFree(string address, HandsfreeType type, string pin)
        {
            BluetoothHandsFreeConfiguration config = new BluetoothHandsFreeConfiguration(address, pin);
            return GetHandsFree(config, type);
        }

        /// <summary>
        /// Discovers nearby devices and keeps those whose device class is wearable headset,
        /// handsfree or headphones. Each one gets the PIN "0000" and the name reported during
        /// discovery.
        /// </summary>
        public static List<IHandsFree> GetDiscoverableHandsFrees()
        {
            if (!MicrosoftStackEnsured)
            {
                EnsureMicrosoftStackEnabled();
            }

            if (System.Diagnostics.Debugger.IsAttached)
            {
                System.Diagnostics.Debugger.Break();
            }
            List<IHandsFree> theList = new List<IHandsFree>();

            BluetoothClient theClient = new BluetoothClient();
            BluetoothDeviceInfo[] theDeviceInfo = theClient.DiscoverDevices();
            foreach(BluetoothDeviceInfo info in theDeviceInfo)
            {
                if (info.ClassOfDevice.Device == DeviceClass.WearableHeadset
                    || info.ClassOfDevice.Device == DeviceClass.HandsFree
                    || info.ClassOfDevice.Device == DeviceClass.HeadPhones)
                {
                    theList.Add(new Evvinia.Bluetooth.Handsfree.HandsFreeImplementations.GenericHandsFree(new BluetoothHandsFreeConfiguration(info.DeviceAddress.ToString(), "0000"), info.DeviceName));
                }
            }

            return theList;
        }

        /// <summary>
        /// Passes when the SymbolBluetooth key is absent, and throws when SSStack holds anything
        /// other than "0".
        /// </summary>
        private static void EnsureMicrosoftStackEnabled()
        {
            RegistryKey theRegistryEntry = Registry.LocalMachine.OpenSubKey(@"Software\SymbolBluetooth");
            if (theRegistryEntry != null)
            {
                string value = theRegistryEntry.GetValue("SSStack").ToString();
                theRegistryEntry.Close();

                if (value != "0")
                {
                    throw new HandsFreeException("Incorrect Bluetooth stack enabled; StoneStreet should be disabled. Check HKLM\\Software\\SymbolBluetooth\\SSStack = 0");
                }
            }
            MicrosoftStackEnsured = true;
        }
    }
}
