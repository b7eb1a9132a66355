using System;

namespace Evvinia.CEApp.HHT
{
    /// <summary>
    /// Interface to access bluetooth device identity
    /// </summary>
    public interface IBluetoothDevice
    {
        /// <summary>
        /// Device name as determined from active synchronisation.  Can be left empty, indicating not yet
        /// determined, and set active by address alone.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Device address.  Must be a valid bluetooth address as determined by the Validators.
        /// </summary>
        string Address { get; }

        /// <summary>
        /// Pairing pin.  May be empty but on most devices will default to '0000'
        /// </summary>
        string Pin { get; }

        /// <summary>
        /// Time this connection was paired
        /// </summary>
        DateTime PairedAt { get; }

        /// <summary>
        /// Indicates whether this is the active device.  Can be set active or reset inactive, but there is at most one active instance, and one instance is considered active
        /// after it has been set active and not subsequently unset. 
        /// </summary>
        bool IsActive { get; set; }

        /// <summary>
        /// Returns an address that has been corrected as necessary to its formatted representation
        /// </summary>
        string FormattedAddress { get; }
    }
}
