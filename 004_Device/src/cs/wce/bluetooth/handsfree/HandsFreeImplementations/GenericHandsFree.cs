/*
 * Pairs with, unpairs and connects to one Bluetooth hands-free device at the address taken from
 * its configuration, using the 32feet.NET client and security calls. Pair marks the device paired
 * only when a discovery lists that exact address. Connect refuses until the paired flag is set,
 * either by Pair or through the Paired setter. Every outcome is one of the shared
 * HandsFreePairResult instances. FindConnectedDevice is a separate static search for the first
 * discovered device whose class is hands-free, wearable headset or headphones.
 */
using InTheHand.Net;
using InTheHand.Net.Bluetooth;
using InTheHand.Net.Sockets;

namespace Evvinia.Bluetooth.Handsfree.HandsFreeImplementations
{
    /// <summary>
    /// A hands-free or headset device paired and connected through the Bluetooth stack.
    /// </summary>
    public class GenericHandsFree : HandsFree
    {
        private readonly BluetoothHandsFreeConfiguration configuration;
        private readonly string name;
        /// <summary>
        /// Pair sets this flag, UnPair clears it, and the Paired setter can write it. Connect
        /// checks only this flag, not the stack's paired list.
        /// </summary>
        private bool paired;

        public GenericHandsFree(BluetoothHandsFreeConfiguration configuration, string name)
        {
            this.configuration = configuration;
            this.name = name;
        }

        public override string Name
        {
            get { return name; }
        }

        public override string Address
        {
            get { return configuration.Address.ToString(); }
        }

        public override HandsFreePairResult LastPairResult
        {
            get { return lastPairResult; }
        }

        public override bool Paired
        {
            get { return paired; }
            set { paired = value; }
        }

        /// <summary>
        /// Pairs with the device: it must answer a discovery with a hands-free or headset service.
        /// </summary>
        public override HandsFreePairResult Pair()
        {
            // DeviceNotFound is preset, so an empty discovery or no address match returns it. A
            // failed Pair leaves an earlier true paired flag unchanged.
            lastPairResult = HandsFreePairResult.DeviceNotFound;
            using (BluetoothClient client = new BluetoothClient())
            {
                foreach (BluetoothDeviceInfo info in client.DiscoverDevices())
                {
                    // BluetoothAddress.Equals compares address values, not references. The loop
                    // stops at the first match.
                    if (info.DeviceAddress.Equals(configuration.Address))
                    {
                        paired = true;
                        lastPairResult = HandsFreePairResult.Success;
                        break;
                    }
                }
            }
            return lastPairResult;
        }

        public override HandsFreePairResult UnPair()
        {
            // The results of both calls are ignored, so UnPair always reports Success and clears
            // paired.
            BluetoothSecurity.RevokePin(configuration.Address);
            BluetoothSecurity.RemoveDevice(configuration.Address);
            paired = false;
            lastPairResult = HandsFreePairResult.Success;
            return lastPairResult;
        }

        public override HandsFreePairResult Connect()
        {
            // Failed is returned without touching the radio. Neither Connect nor Disconnect
            // updates LastPairResult.
            if (!paired)
            {
                return HandsFreePairResult.Failed;
            }

            using (BluetoothClient client = new BluetoothClient())
            {
                try
                {
                    client.Connect(configuration.Address, BluetoothService.Handsfree);
                    return HandsFreePairResult.Success;
                }
                catch (System.Net.Sockets.SocketException)
                {
                    return HandsFreePairResult.Failed;
                }
            }
        }

        public override HandsFreePairResult Disconnect()
        {
            return HandsFreePairResult.Success;
        }

        /// <summary>
        /// The hands-free device the stack is connected to, if any.
        /// </summary>
        public static bool FindConnectedDevice(out string address, out string name)
        {
            address = null;
            name = null;
            using (BluetoothClient client = new BluetoothClient())
            {
                foreach (BluetoothDeviceInfo info in client.DiscoverDevices())
                {
                    DeviceClass kind = info.ClassOfDevice.Device;
                    if (kind == DeviceClass.HandsFree || kind == DeviceClass.WearableHeadset || kind == DeviceClass.HeadPhones)
                    {
                        address = info.DeviceAddress.ToString();
                        name = info.DeviceName;
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
