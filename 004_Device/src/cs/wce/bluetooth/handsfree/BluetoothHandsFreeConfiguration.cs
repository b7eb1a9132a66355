/*
 * Holds the Bluetooth address and PIN for one handsfree device; the address string is parsed by
 * BluetoothAddress.Parse in the constructor.
 */
using InTheHand.Net;

namespace Evvinia.Bluetooth.Handsfree
{
    public class BluetoothHandsFreeConfiguration
    {
        public BluetoothAddress Address { get; private set; }
        public string Pin { get; private set; }

        public BluetoothHandsFreeConfiguration(string address, string pin)
        {
            this.Address = BluetoothAddress.Parse(address);
            this.Pin = pin;
        }

         
        /// <summary>
        /// Handsfree is 0, and the other members follow as 1 to 3 in declaration order.
        /// </summary>
        public enum ServiceType
        {
            Handsfree = 0,
            HandsfreeAudioGateway,
            Headset,
            HeadsetAudioGateway
        }
    }
}
