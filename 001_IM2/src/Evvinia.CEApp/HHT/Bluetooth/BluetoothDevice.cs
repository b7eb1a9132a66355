/*
 * Immutable record of a paired Bluetooth device; only IsActive can change after construction. Two
 * devices are equal when their names and addresses match.
 */
using System;
using Evvinia.CEApp.HHT;

namespace Evvinia.HHT.Bluetooth
{
    public class BluetoothDevice : IBluetoothDevice
    {
        public string Name { get; private set; }

        public string Address { get; private set; }

        public string Pin { get; private set; }

        public DateTime PairedAt { get; private set; }

        public bool IsActive { get; set; }


        public BluetoothDevice(string name, string address, string pin, bool isActive, DateTime pairedAt)
        {
            Name = name;
            Address = address;
            Pin = pin;
            IsActive = isActive;
            PairedAt = pairedAt;
        }

        public string FormattedAddress
        {
            get
            {
                // A 12-character address is split into six colon-separated pairs, so
                // "0011223344AA" is shown as "ID: 00:11:22:33:44:AA". Any other length is shown
                // unchanged after "ID: ".
                if (Address.Length == 12)
                {
                    return string.Format("ID: {0}:{1}:{2}:{3}:{4}:{5}",
                                         Address.Substring(0, 2), Address.Substring(2, 2), Address.Substring(4, 2),
                                         Address.Substring(6, 2), Address.Substring(8, 2), Address.Substring(10, 2));

                }
                return "ID: " + Address;
            }
        }

        #region Equality

        /// <summary>
        /// It uses the same two fields that Equals compares, so equal devices give equal hash
        /// codes. Pin, IsActive and PairedAt are ignored.
        /// </summary>
        public override int GetHashCode()
        {
            return Name.GetHashCode()*13 + Address.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            // Any IBluetoothDevice implementation can compare equal, not only this class.
            var other = obj as IBluetoothDevice;
            if(other == null) return false;
            return other.Name.Equals(Name) && other.Address.Equals(Address);
        }

        #endregion
    }
}
