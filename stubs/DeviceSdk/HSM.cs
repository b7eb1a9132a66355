// Stand-in for the Honeywell SDK (HSM.Embedded): system information and the hardware (LEDs, vibrator) of a
// Honeywell device. This machine takes the device's place: its electronic serial number is this machine's id
// (/etc/machine-id, else the host name) and its firmware version that of the running kernel; it has no LEDs and no
// vibrator, and the other system information is not supported.
using System;
using System.IO;
using System.Text;

namespace HSM.Embedded
{
    public class Info
    {
        private const int ERROR_SUCCESS = 0;
        private const int ERROR_NOT_SUPPORTED = 50;

        public enum SYS_INFO_ENUM
        {
            SIE_ESN_STRING,
            SIE_KEYBOARD_TYPE,
            SIE_FIRMWARE_DATE,
            SIE_FIRMWARE_TIME,
            SIE_FIRMWARE_VERSION_MAJOR,
            SIE_FIRMWARE_VERSION_MINOR,
            SIE_FIRMWARE_VERSION_SUFFIX
        }

        public int RequestSysInfo(SYS_INFO_ENUM item, ref string value)
        {
            if (item != SYS_INFO_ENUM.SIE_ESN_STRING)
            {
                return ERROR_NOT_SUPPORTED;
            }
            value = SerialNumber();
            return ERROR_SUCCESS;
        }

        public int RequestSysInfo(SYS_INFO_ENUM item, ref uint value)
        {
            Version kernel = Environment.OSVersion.Version;
            switch (item)
            {
                case SYS_INFO_ENUM.SIE_FIRMWARE_VERSION_MAJOR:
                    value = (uint)kernel.Major;
                    return ERROR_SUCCESS;
                case SYS_INFO_ENUM.SIE_FIRMWARE_VERSION_MINOR:
                    value = (uint)Math.Max(kernel.Minor, 0);
                    return ERROR_SUCCESS;
                default:
                    return ERROR_NOT_SUPPORTED;
            }
        }

        /// <summary>
        /// Twelve upper-case characters that identify this machine: the start of its machine id, else of its name.
        /// </summary>
        private static string SerialNumber()
        {
            string id = null;
            foreach (string file in new[] { "/etc/machine-id", "/var/lib/dbus/machine-id" })
            {
                try
                {
                    if (File.Exists(file)) id = File.ReadAllText(file).Trim();
                }
                catch (Exception)
                {
                }
                if (!string.IsNullOrEmpty(id)) break;
            }
            if (string.IsNullOrEmpty(id))
            {
                StringBuilder hex = new StringBuilder();
                foreach (byte b in Encoding.UTF8.GetBytes(Environment.MachineName)) hex.Append(b.ToString("x2"));
                id = hex.ToString().PadRight(12, '0');
            }
            return id.Substring(0, Math.Min(12, id.Length)).ToUpperInvariant();
        }
    }
}

namespace HSM.Embedded.Hardware
{
    public class Device
    {
        public enum LedSelect
        {
            LED_VIBRATE
        }

        public enum LedState
        {
            LED_OFF,
            LED_ON,
            LED_FLASH
        }

        /// <summary>
        /// Switches an LED (or the vibrator); there are none here.
        /// </summary>
        public void SetLEDs(LedSelect led, LedState state, int onTime, int offTime)
        {
        }
    }

    public class DeviceHardwareAssembly : IDisposable
    {
        public DeviceHardwareAssembly()
        {
            Device = new Device();
        }

        public Device Device { get; private set; }

        public void Dispose()
        {
        }
    }
}
