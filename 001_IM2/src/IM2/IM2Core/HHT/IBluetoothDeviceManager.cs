using System;
using System.Collections.Generic;

namespace Evvinia.CEApp.HHT
{
    /// <summary>
    /// Interface to access bluetooth device collection
    /// </summary>
    public interface IBluetoothDeviceManager : IBluetoothDeviceCounter
    {
        /// <summary>
        /// Returns true if the specified address is valid
        /// </summary>
        /// <param name="address">Address to check</param>
        /// <returns>True if valid.</returns>
        bool IsAddressValid(string address);

        /// <summary>
        /// Indicates that a reboot is appropriate after operation of one of the methods.
        /// </summary>
        event EventHandler<BluetoothNeedsRebootEventArgs> NeedsReboot;

        /// <summary>
        /// Maximum number of devices for this implementation.
        /// </summary>
        int MaxDeviceCount { get; }

        /// <summary>
        /// Create a new instance of a device connection.  Collection manager may impose a
        /// maximum limit to the instances, and so when called, at least one instance will be created,
        /// and is returned, otherwise an the method will throw an InvaliditemsException reporting
        /// the maximum limit.  The first device created will automatically be set active, but if there is already an active device, it will be defocused.
        /// </summary>
        /// <param name="name">A name to display as a reminder on screen</param>
        /// <param name="address">The address of the device</param>
        /// <param name="pin">The pairing pin</param>
        /// <param name="pairedAt">The time this was setup</param>
        /// <returns>The instance created.</returns>
        IBluetoothDevice AddNew(string name, string address, string pin, DateTime pairedAt);

        /// <summary>
        /// Return all bluetooth devices
        /// </summary>
        /// <returns>List of all the devices</returns>
        List<IBluetoothDevice> GetAll();

        /// <summary>
        /// Delete existing device bluetooth setting.  The device may remain paired, requiring
        /// a further device delete.  The device must exist in the collection or it will be ignored (not throw 
        /// an exception).
        /// </summary>
        /// <param name="device">Device connection to delete</param>
        void Delete(IBluetoothDevice device);

        /// <summary>
        /// Delete the oldest device setting. 
        /// </summary>
        void DeleteOldest();

        /// <summary>
        /// Return the instance that is active or null if there is no active instance.
        /// </summary>
        /// <returns>IBluetoothDevice instance, or null if none are active.</returns>
        IBluetoothDevice GetActive();

        /// <summary>
        /// Mark the device as the active one. This will defocus all other instances.
        /// </summary>
        /// <param name="device">Device to be activated</param>
        /// <returns>True if it was possible to activate this device and the current device was not already active, false if the request 
        /// could not be fulfilled (device did not exist or was already active).</returns>
        bool SetActive(IBluetoothDevice device);

        /// <summary>
        /// Test connection
        /// </summary>
        /// <param name="address">The address to test</param>
        /// <param name="pin">Pin to test</param>
        /// <param name="name">If discovered during phase of test, the device name is returned</param>
        /// <returns>False on failure to discover instance</returns>
        bool TestConnection(string address, string pin, out string name);

        /// <summary>
        /// Test an already paired but possibly unconnected device
        /// </summary>
        /// <param name="device"></param>
        /// <returns>False on failure to discover device</returns>
        bool TestPairedDevice(IBluetoothDevice device);

        /// <summary>
        /// Returns true if the discovery methods will be available
        /// </summary>
        bool CanScanDevices { get; }

        /// <summary>
        /// Returns true if the discovery methods is available and
        /// can be run without user interaction.
        /// </summary>
        bool CanDiscoverDevices { get; }

        /// <summary>
        /// Invoke SPP device discovery.  This can be a lengthy operation and should be run in a background thread,
        /// but many bluetooth interface implementations do not support asynchronous operation.
        /// </summary>
        /// <returns>The number of discovered devices.</returns>
        int DiscoverDevices();
    }
}
