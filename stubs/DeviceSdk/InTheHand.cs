// Stand-in for InTheHand.Net (32feet.NET): Bluetooth addresses, device information, client connections and pairing.
// Addresses parse and nothing is discovered; the one device in reach is the label printer (ZebraPrinter.cs) on its serial
// port service: a connection to it is a link to that printer, other connections fail with a SocketException.
using System;
using System.Globalization;
using System.Net.Sockets;

namespace InTheHand.Net
{
    public sealed class BluetoothAddress : IEquatable<BluetoothAddress>
    {
        private readonly long value;

        private BluetoothAddress(long value)
        {
            this.value = value;
        }

        /// <summary>
        /// Reads an address of 12 hexadecimal digits, optionally separated by ':' or '-' (00:11:22:33:44:55).
        /// </summary>
        public static bool TryParse(string text, out BluetoothAddress address)
        {
            address = null;
            if (text == null) return false;

            string digits = text.Trim();
            if (digits.Length == 17)
            {
                char separator = digits[2];
                if (separator != ':' && separator != '-') return false;
                for (int i = 2; i < 17; i += 3)
                {
                    if (digits[i] != separator) return false;
                }
                digits = digits.Replace(separator.ToString(), "");
            }

            long value;
            if (digits.Length != 12 || !long.TryParse(digits, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out value))
            {
                return false;
            }
            address = new BluetoothAddress(value);
            return true;
        }

        public static BluetoothAddress Parse(string text)
        {
            BluetoothAddress address;
            if (text == null) throw new ArgumentNullException("text");
            if (!TryParse(text, out address)) throw new FormatException("Not a Bluetooth address: " + text);
            return address;
        }

        public override string ToString()
        {
            return value.ToString("X12", CultureInfo.InvariantCulture);
        }

        public bool Equals(BluetoothAddress other)
        {
            return other != null && other.value == value;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as BluetoothAddress);
        }

        public override int GetHashCode()
        {
            return value.GetHashCode();
        }
    }
}

namespace InTheHand.Net.Bluetooth
{
    public enum DeviceClass
    {
        Miscellaneous = 0,
        WearableHeadset = 0x000404,
        HandsFree = 0x000408,
        HeadPhones = 0x000418
    }

    public class ClassOfDevice
    {
        internal ClassOfDevice(DeviceClass device)
        {
            Device = device;
        }

        public DeviceClass Device { get; private set; }
    }

    public static class BluetoothService
    {
        public static readonly Guid SerialPort = new Guid("00001101-0000-1000-8000-00805F9B34FB");
        public static readonly Guid Headset = new Guid("00001108-0000-1000-8000-00805F9B34FB");
        public static readonly Guid HeadsetAudioGateway = new Guid("00001112-0000-1000-8000-00805F9B34FB");
        public static readonly Guid Handsfree = new Guid("0000111E-0000-1000-8000-00805F9B34FB");
        public static readonly Guid HandsfreeAudioGateway = new Guid("0000111F-0000-1000-8000-00805F9B34FB");
    }

    public static class BluetoothSecurity
    {
        /// <summary>Forgets the PIN of a paired device; nothing is paired here.</summary>
        public static bool RevokePin(BluetoothAddress device)
        {
            return false;
        }

        /// <summary>Removes a device from the paired devices; nothing is paired here.</summary>
        public static bool RemoveDevice(BluetoothAddress device)
        {
            return false;
        }
    }
}

namespace InTheHand.Net.Sockets
{
    using InTheHand.Net.Bluetooth;

    public class BluetoothDeviceInfo
    {
        public BluetoothDeviceInfo(BluetoothAddress address)
        {
            if (address == null) throw new ArgumentNullException("address");
            DeviceAddress = address;
            DeviceName = address.ToString();
            InstalledServices = new Guid[0];
            ClassOfDevice = new ClassOfDevice(DeviceClass.Miscellaneous);
        }

        public BluetoothAddress DeviceAddress { get; private set; }

        /// <summary>The name the device reports; its address while it has not answered (always, here).</summary>
        public string DeviceName { get; private set; }

        public Guid[] InstalledServices { get; private set; }

        public ClassOfDevice ClassOfDevice { get; private set; }

        /// <summary>Asks the device for its name and services; no radio, no answer.</summary>
        public void Update()
        {
        }

        /// <summary>
        /// This stub does nothing here, whereas 32feet.NET drops the cached device information so
        /// it is queried again.
        /// </summary>
        public void Refresh()
        {
        }
    }

    public class BluetoothClient : IDisposable
    {
        private Socket link;
        private NetworkStream stream;

        public bool Connected
        {
            get { return link != null && link.Connected; }
        }

        public BluetoothDeviceInfo[] DiscoverDevices()
        {
            // This stub always returns an empty array, whereas 32feet.NET runs a device inquiry.
            // Any search over the result by address or class of device finds nothing.
            return new BluetoothDeviceInfo[0];
        }

        public void Connect(BluetoothAddress address, Guid service)
        {
            if (address == null) throw new ArgumentNullException("address");
            if (!address.Equals(ZebraPrinter.Address) || service != BluetoothService.SerialPort)
                throw new SocketException((int)SocketError.HostUnreachable);
            link = ZebraPrinter.Connect();
        }

        public NetworkStream GetStream()
        {
            if (!Connected) throw new InvalidOperationException("The client is not connected");
            return stream ?? (stream = new NetworkStream(link, true));
        }

        public void Dispose()
        {
            if (stream != null) stream.Dispose();
            else if (link != null) link.Close();
            link = null;
            stream = null;
        }
    }
}
