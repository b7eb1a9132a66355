// Stand-in for the Motorola (Symbol) EMDK for .NET: Symbol.Generic, Symbol.Notification (vibrator, beeper, LEDs),
// Symbol.Imaging (camera imagers) and Symbol.ResourceCoordination (terminal information). This machine is no Motorola
// terminal: it has no notification devices and no imagers, and its terminal information is empty.
using System;
using System.IO;
using System.Windows.Forms;

namespace Symbol.Generic
{
    /// <summary>
    /// The devices of one kind that a Motorola terminal reports; none on this machine.
    /// </summary>
    internal static class DeviceList
    {
        public static T[] None<T>()
        {
            return new T[0];
        }
    }
}

namespace Symbol.Notification
{
    public enum NotifyType
    {
        Vibrator,
        Beeper,
        LED
    }

    public enum NotifyState
    {
        Off,
        On,
        Flash
    }

    public class Device
    {
        /// <summary>
        /// AvailableDevices is always an empty array in this stub, where the EMDK lists the
        /// vibrators, beepers and LEDs that the terminal has.
        /// </summary>
        private static readonly Device[] available = Symbol.Generic.DeviceList.None<Device>();

        public static Device[] AvailableDevices
        {
            get { return available; }
        }

        public NotifyType ObjectType { get; private set; }
    }

    public abstract class NotifyObject : IDisposable
    {
        private readonly Device device;

        protected NotifyObject(Device device)
        {
            if (device == null) throw new ArgumentNullException("device");
            this.device = device;
        }

        public NotifyState State { get; set; }

        public int Duration { get; set; }

        public void Dispose()
        {
            State = NotifyState.Off;
        }
    }

    public class Vibrator : NotifyObject
    {
        public Vibrator(Device device) : base(device)
        {
        }
    }

    public class Beeper : NotifyObject
    {
        public Beeper(Device device) : base(device)
        {
        }

        public int Frequency { get; set; }

        public int Volume { get; set; }
    }

    public class LED : NotifyObject
    {
        public LED(Device device) : base(device)
        {
        }

        public int CycleCount { get; set; }

        public int OnDuration { get; set; }

        public int OffDuration { get; set; }
    }
}

namespace Symbol.Imaging
{
    public enum CapIDs
    {
        CapImageWidth,
        CapImageHeight,
        CapLampHardware,
        CapColorFormat
    }

    public enum ColorFormats
    {
        RGB16_555,
        RGB16_565,
        RGB24,
        RGB32
    }

    public class Device
    {
        /// <summary>
        /// Here too the list is always empty, where the EMDK lists the terminal's imagers.
        /// </summary>
        private static readonly Device[] available = Symbol.Generic.DeviceList.None<Device>();

        public static Device[] AvailableDevices
        {
            get { return available; }
        }
    }

    public class CapabilityInfo
    {
        public int DefaultValue { get; internal set; }

        public bool IsSupported { get; internal set; }
    }

    public class Capabilities
    {
        public CapabilityInfo this[CapIDs id]
        {
            get { throw new InvalidOperationException("The imager is not present"); }
        }
    }

    public class AcquisitionParameters
    {
        public bool LampOn { get; set; }
    }

    public class Viewfinder
    {
        public void Start(Control control)
        {
            throw new InvalidOperationException("The imager is not present");
        }

        public void Stop()
        {
        }
    }

    public class Imager : IDisposable
    {
        public Imager(Device device)
        {
            if (device == null) throw new ArgumentNullException("device");
            Viewfinder = new Viewfinder();
            Capabilities = new Capabilities();
            AcqParams = new AcquisitionParameters();
        }

        public Viewfinder Viewfinder { get; private set; }

        public Capabilities Capabilities { get; private set; }

        public AcquisitionParameters AcqParams { get; private set; }

        /// <summary>
        /// Starting the acquisition, the viewfinder, reading a capability or getting an image
        /// always throws in this stub, where the EMDK drives the imager.
        /// </summary>
        public void StartAcquisition()
        {
            throw new InvalidOperationException("The imager is not present");
        }

        public void StopAcquisition()
        {
        }

        public MemoryStream GetImage()
        {
            throw new InvalidOperationException("The imager is not present");
        }

        public void Dispose()
        {
        }
    }
}

namespace Symbol.ResourceCoordination
{
    public class ConfigData
    {
        public int KEYBOARD { get; internal set; }
    }

    /// <summary>
    /// Identity of a Motorola terminal; this machine is none, so there is no serial number.
    /// </summary>
    public class TerminalInfo
    {
        public TerminalInfo()
        {
            ConfigData = new ConfigData();
        }

        public string ESN
        {
            // ESN always gives null in this stub; on a Motorola terminal it gives the terminal's
            // electronic serial number.
            get { return null; }
        }

        public ConfigData ConfigData { get; private set; }
    }
}
