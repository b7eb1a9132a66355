using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using log4net;
using InTheHand.Net;
using Microsoft.Win32;
using Evvinia.CEApp.HHT;

namespace Evvinia.HHT.Bluetooth
{
    public abstract class BaseBluetoothDeviceManager : IBluetoothDeviceManager, IBluetoothDeviceCounter
    {
        /// <summary>
        /// Base registy key for all IM2 BT settings
        /// </summary>
        public const string RegistryKey_Base = @"Evvinia\Bluetooth";

        /// <summary>
        /// Name of the Name registry value
        /// </summary>
        public const string ValueName_Name = "Name";

        /// <summary>
        /// Name of the Address registry value
        /// </summary>
        public const string ValueName_Address = "Address";

        /// <summary>
        /// Name of the Pin registry value
        /// </summary>
        public const string ValueName_Pin = "Pin";

        /// <summary>
        /// Name of the IsActive registry value
        /// </summary>
        public const string ValueName_IsActive = "IsActive";

        /// <summary>
        /// Name of the PairedAt registry value
        /// </summary>
        public const string ValueName_PairedAt = "PairedAt";

        private static readonly ILog Log = LogManager.GetLogger(typeof(BaseBluetoothDeviceManager));

        public abstract int MaxDeviceCount { get; }

        public abstract bool TestConnection(string address, string pin, out string name);

        public abstract bool TestPairedDevice(IBluetoothDevice device);

        private event EventHandler<BluetoothNeedsRebootEventArgs> needsReboot;

        /// <summary>
        /// Event raised when the state of changing the active bluetooth device means that we may need to reboot
        /// </summary>
        public event EventHandler<BluetoothNeedsRebootEventArgs> NeedsReboot
        {
            add { needsReboot += value; }
            remove { needsReboot -= value; }
        }

        /// <summary>
        /// Type of the device
        /// </summary>
        private readonly string deviceType;

        /// <summary>
        /// Command to start device discovery
        /// </summary>
        private string discoveryCommand;

        /// <summary>
        /// Arguments to pass to the <see cref="discoveryCommand"/> to start discovery
        /// </summary>
        private string discoveryArguments;

        /// <summary>
        /// Backer for the <see cref="CanScanDevices"/> property
        /// </summary>
        private bool canScanDevices;

        protected BaseBluetoothDeviceManager(string deviceType)
        {
            this.deviceType = deviceType;
            CanScanDevices = true;
        }

        public int TotalCount
        {
            get
            {
                RegistryKey mainKey = GetRegistryKey();
                int count = mainKey.GetSubKeyNames().Length;
                mainKey.Close();

                return count;
            }
        }


        public int ActiveCount
        {
            get
            {
                int count = 0;

                RegistryKey mainKey = GetRegistryKey();

                foreach (string subKeyName in mainKey.GetSubKeyNames())
                {
                    RegistryKey key = mainKey.OpenSubKey(subKeyName);
                    if (bool.Parse(key.GetValue(ValueName_IsActive).ToString()))
                    {
                        count++;
                    }
                    key.Close();
                }

                mainKey.Close();

                return count;
            }
        }

        private void AddToRegistry(IBluetoothDevice device)
        {
            if (TotalCount >= MaxDeviceCount)
            {
                DeleteOldest();
            }

            RegistryKey mainKey = GetRegistryKey();
            try
            {
                string subKeyName = GetSubKeyName(device.Name, device.Address);
                RegistryKey subKey = mainKey.CreateSubKey(subKeyName);

                subKey.SetValue(ValueName_Name, device.Name);
                subKey.SetValue(ValueName_Address, device.Address);
                subKey.SetValue(ValueName_Pin, device.Pin);
                subKey.SetValue(ValueName_IsActive, device.IsActive.ToString());
                subKey.SetValue(ValueName_PairedAt, device.PairedAt);

                subKey.Close();
            }
            finally
            {
                mainKey.Close();
            }
        }

        public IBluetoothDevice AddNew(string name, string address, string pin, DateTime pairedAt)
        {
            BluetoothDevice device = new BluetoothDevice(name, address, pin, false, pairedAt);
            AddToRegistry(device);
            return device;
        }

        public List<IBluetoothDevice> GetAll()
        {
            RegistryKey mainKey = GetRegistryKey();

            List<IBluetoothDevice> Devices = new List<IBluetoothDevice>();

            foreach (string subKeyName in mainKey.GetSubKeyNames())
            {
                BluetoothDevice Device = LoadDevice(mainKey, subKeyName);
                Devices.Add(Device);
            }

            mainKey.Close();

            return Devices;
        }

        /// <summary>
        /// Gets a string value
        /// </summary>
        /// <param name="key">Key with subkeys to read from</param>
        /// <param name="fieldName">Name of the field to read from the key</param>
        /// <returns>The value read from the registry, or empty string</returns>
        protected string GetValue(RegistryKey key, string fieldName)
        {
            return (key.GetValue(fieldName) ?? string.Empty).ToString();
        }

        /// <summary>
        /// Gets a bool value
        /// </summary>
        /// <param name="key">Key with subkeys to read from</param>
        /// <param name="fieldName">Name of the field to read from the key</param>
        /// <returns>The value read from the registry, or false</returns>
        protected bool GetBoolValue(RegistryKey key, string fieldName)
        {
            string value = GetValue(key, fieldName);
            try
            {
                return bool.Parse(value);
            }
            catch (FormatException)
            {
                return false;
            }
        }

        /// <summary>
        /// Gets a DateTime value
        /// </summary>
        /// <param name="key">Key with subkeys to read from</param>
        /// <param name="fieldName">Name of the field to read from the key</param>
        /// <returns>The value read from the registry, or <see cref="DateTime.MinValue"/></returns>
        protected DateTime GetDateValue(RegistryKey key, string fieldName)
        {
            string value = GetValue(key, fieldName);
            try
            {
                return DateTime.Parse(value);
            }
            catch (FormatException)
            {
                return DateTime.MinValue;
            }
        }

        protected virtual BluetoothDevice LoadDevice(RegistryKey mainKey, string subKeyName)
        {
            RegistryKey subKey = mainKey.OpenSubKey(subKeyName);
            try
            {
                string name = GetValue(subKey, ValueName_Name);
                string address = GetValue(subKey, ValueName_Address);
                string pin = GetValue(subKey, ValueName_Pin);
                bool isActive = GetBoolValue(subKey, ValueName_IsActive);
                DateTime pairedAt = GetDateValue(subKey, ValueName_PairedAt);

                return new BluetoothDevice(name, address, pin, isActive, pairedAt);
            }
            finally
            {
                subKey.Close();
            }
        }

        public IBluetoothDevice GetActive()
        {
            RegistryKey mainKey = GetRegistryKey();

            BluetoothDevice device = null;

            foreach (string subKeyName in mainKey.GetSubKeyNames())
            {
                RegistryKey key = mainKey.OpenSubKey(subKeyName);
                if (bool.Parse(key.GetValue(ValueName_IsActive).ToString()))
                {
                    device = LoadDevice(mainKey, subKeyName);
                }
                key.Close();
            }

            mainKey.Close();

            return device;
        }

        public virtual bool SetActive(IBluetoothDevice device)
        {
            bool result = ActivateSpecific(device);
            if (result)
            {
                DeactivateAll();

                device.IsActive = true;

                RegistryKey mainKey = GetRegistryKey();

                string subKeyName = GetSubKeyName(device.Name, device.Address);

                RegistryKey subKey = mainKey.CreateSubKey(subKeyName);
                subKey.SetValue(ValueName_IsActive, device.IsActive.ToString());
                subKey.Close();

                mainKey.Close();
            }
            return result;
        }

        protected virtual bool ActivateSpecific(IBluetoothDevice device)
        {
            return true;
        }

        public bool IsAddressValid(string address)
        {
            BluetoothAddress tempAddress;
            return BluetoothAddress.TryParse(address, out tempAddress);
        }


        public void Delete(IBluetoothDevice device)
        {
            if (DeleteSpecific(device))
            {
                DeleteFromRegistry(device);
            }
        }

        private void DeleteFromRegistry(IBluetoothDevice device)
        {
            RegistryKey mainKey = Registry.LocalMachine.OpenSubKey(FullRegistryKey, true);

            string subKeyName = GetSubKeyName(device.Name, device.Address);

            mainKey.DeleteSubKey(subKeyName);

            mainKey.Close();
        }

        protected virtual bool DeleteSpecific(IBluetoothDevice device)
        {
            return true;
        }

        public void DeleteOldest()
        {
            List<IBluetoothDevice> devices = GetAll();
            if (devices.Count > 0)
            {
                devices.Sort(new DeviceDateComparer());
                Delete(devices[0]);
            }
        }

        /// <summary>
        /// Key including the device type
        /// </summary>
        private string FullRegistryKey
        {
            get
            {
                return string.Format(@"{0}\{1}", RegistryKey_Base, deviceType);
            }
        }

        private string GetSubKeyName(string name, string address)
        {
            return string.Format("{0}|{1}", name, address);
        }

        protected RegistryKey GetRegistryKey()
        {
            return Registry.LocalMachine.CreateSubKey(FullRegistryKey);
        }

        private void DeactivateAll()
        {
            RegistryKey mainKey = GetRegistryKey();

            foreach (string subKeyName in mainKey.GetSubKeyNames())
            {
                BluetoothDevice device = LoadDevice(mainKey, subKeyName);
                if (device.IsActive)
                {
                    DeactivateSpecific(device);

                    RegistryKey subKey = mainKey.CreateSubKey(subKeyName);
                    subKey.SetValue(ValueName_IsActive, false.ToString());
                    subKey.Close();
                }
            }

            mainKey.Close();
        }

        protected virtual void DeactivateSpecific(IBluetoothDevice device) { }

        protected void RaiseNeedsReboot(bool reboot)
        {
            if (needsReboot != null)
            {
                needsReboot(this, new BluetoothNeedsRebootEventArgs(reboot));
            }
        }

        public bool CanScanDevices
        {
            get { return canScanDevices; }
            set { canScanDevices = value; }
        }

        /// <summary>
        /// Sets the discovery procedure for the implementing class
        /// </summary>
        /// <param name="discoveryCommand">The command to run to get discovery confirmation</param>
        /// <param name="discoveryArguments">The command line arguments</param>
        protected void SetDiscovery(string discoveryCommand, string discoveryArguments)
        {
            this.discoveryCommand = discoveryCommand;
            this.discoveryArguments = discoveryArguments;
        }

        public bool CanDiscoverDevices
        {
            get { return !string.IsNullOrEmpty(discoveryCommand); }
        }

        /// <summary>
        /// Starts the bluetooth discovery procedure on the device
        /// </summary>
        /// <returns>The number of added and removed devices from the static list</returns>
        public virtual int DiscoverDevices()
        {
            try
            {
                ProcessStartInfo command = new ProcessStartInfo(discoveryCommand, discoveryArguments)
                {
                    UseShellExecute = true,
                };

                using (Process discoverProcess = Process.Start(command))
                {
                    discoverProcess.WaitForExit();
                }

                return SynchroniseIM2WithDiscoveredDevices();
            }
            catch (Win32Exception e)
            {
                Log.ErrorFormat("Failed to start bluetooth discovery program \"{0}\" {1}", discoveryCommand, discoveryArguments);
                Log.Error(e);
                throw;
            }
        }

        /// <summary>
        /// Should get devices from the static list in IM2
        /// </summary>
        private int SynchroniseIM2WithDiscoveredDevices()
        {
            List<IBluetoothDevice> pairedDevices = GetAll();
            IList<IBluetoothDevice> allDevices = GetDiscoveredDevices();

            int removed = 0;
            foreach (IBluetoothDevice dev in pairedDevices)
            {
                if (!allDevices.Contains(dev))
                {
                    DeleteFromRegistry(dev);
                    ++removed;
                }
            }

            int added = 0;
            foreach (IBluetoothDevice dev in allDevices)
            {
                if (!pairedDevices.Contains(dev))
                {
                    AddToRegistry(dev);
                    ++added;
                }
            }

            if (added > 0)
            {
                HandleNewDevicesSpecific(removed, added);
            }

            return added;
        }

        /// <summary>
        /// Overrideable method for handing logic when new devices are detected
        /// </summary>
        /// <param name="deletedDevices">Number of removed devices</param>
        /// <param name="newDevices">Number of new devices</param>
        protected virtual void HandleNewDevicesSpecific(int deletedDevices, int newDevices) { }

        /// <summary>
        /// Gets the registry with the full list of devices
        /// </summary>
        /// <returns>The list or null if there are no devices discoverable</returns>
        protected virtual IList<IBluetoothDevice> GetDiscoveredDevices()
        {
            return GetAll();
        }

        private class DeviceDateComparer : IComparer<IBluetoothDevice>
        {
            public int Compare(IBluetoothDevice x, IBluetoothDevice y)
            {
                return x.PairedAt.CompareTo(y.PairedAt);
            }
        }
    }
}
