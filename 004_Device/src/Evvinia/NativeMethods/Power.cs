/*
 * Stands in for the device's power calls on this machine. GetSystemPowerStatusSafe reads the power
 * supplies listed under /sys/class/power_supply through ReadLine and fills the caller's
 * SYSTEM_POWER_STATUS_EX2. SetSystemPowerState turns off and reset requests into Host.PowerOff or
 * Host.Reboot, which end the process. KeepBacklightOn does nothing. No state is kept between
 * calls.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace Evvinia.NativeMethods
{
    public static class Power
    {
        /// <summary>
        /// SetSystemPowerState tests these bits against stateFlags: OFF or CRITICAL powers off, and
        /// RESET or BOOT reboots.
        /// </summary>
        private const int POWER_STATE_ON = 0x00010000;
        private const int POWER_STATE_OFF = 0x00020000;
        private const int POWER_STATE_CRITICAL = 0x00040000;
        private const int POWER_STATE_BOOT = 0x00080000;
        private const int POWER_STATE_IDLE = 0x00100000;
        private const int POWER_STATE_SUSPEND = 0x00200000;
        private const int POWER_STATE_RESET = 0x00800000;

        /// <summary>
        /// These values go into ACLineStatus and BatteryFlag, and the flags are ORed together; for
        /// example HIGH | CHARGING gives 0x09.
        /// </summary>
        private const byte AC_LINE_OFFLINE = 0;
        private const byte AC_LINE_ONLINE = 1;
        private const byte BATTERY_FLAG_HIGH = 0x01;
        private const byte BATTERY_FLAG_LOW = 0x02;
        private const byte BATTERY_FLAG_CRITICAL = 0x04;
        private const byte BATTERY_FLAG_CHARGING = 0x08;
        private const byte BATTERY_FLAG_NO_BATTERY = 0x80;

        public enum POWER_FORCE
        {
            POWER_FORCE = 0x00001000
        }

        /// <summary>
        /// The sequential layout lets Marshal.SizeOf give the size that GetSystemPowerStatusSafe
        /// returns. Fields the method does not set keep the values the caller passed in by ref.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct SYSTEM_POWER_STATUS_EX2
        {
            public byte ACLineStatus;
            public byte BatteryFlag;
            public byte BatteryLifePercent;
            public byte Reserved1;
            public int BatteryLifeTime;
            public int BatteryFullLifeTime;
            public byte Reserved2;
            public byte BackupBatteryFlag;
            public byte BackupBatteryLifePercent;
            public byte Reserved3;
            public int BackupBatteryLifeTime;
            public int BackupBatteryFullLifeTime;
            public int BatteryVoltage;
            public int BatteryCurrent;
            public int BatteryAverageCurrent;
            public int BatteryAverageInterval;
            public int BatterymAHourConsumed;
            public int BatteryTemperature;
            public int BackupBatteryVoltage;
            public byte BatteryChemistry;
        }

        /// <summary>
        /// Keeps the screen lit (resets the idle timer); this machine's screen does not dim.
        /// </summary>
        public static void KeepBacklightOn()
        {
        }

        /// <summary>
        /// Power status of this machine (/sys/class/power_supply): its battery if it has one, else mains power with a
        /// full "battery", as a device standing in its cradle. Returns the size of the data filled in.
        /// </summary>
        public static int GetSystemPowerStatusSafe(ref SYSTEM_POWER_STATUS_EX2 status, int length, bool update)
        {
            // These are the defaults when there is no power_supply directory: on mains with no
            // battery known (percent -1), which is later reported as a full, charging battery.
            bool onMains = true;
            int percent = -1;
            bool charging = false;
            // An exception from the file system keeps whatever was read before it, and the
            // defaults stand for the rest.
            try
            {
                const string supplies = "/sys/class/power_supply";
                if (Directory.Exists(supplies))
                {
                    bool mainsSeen = false, mainsOnline = false;
                    // Once a battery's capacity parses, percent is no longer negative, so later
                    // batteries are skipped. A battery whose capacity fails to parse still sets
                    // charging, and the next battery is tried.
                    foreach (string supply in Directory.GetDirectories(supplies))
                    {
                        string type = ReadLine(Path.Combine(supply, "type"));
                        if (type == "Mains")
                        {
                            mainsSeen = true;
                            // With |= one online mains supply is enough, even when several are
                            // listed.
                            mainsOnline |= ReadLine(Path.Combine(supply, "online")) == "1";
                        }
                        else if (type == "Battery" && percent < 0)
                        {
                            int capacity;
                            if (int.TryParse(ReadLine(Path.Combine(supply, "capacity")), out capacity)) percent = capacity;
                            string batteryStatus = ReadLine(Path.Combine(supply, "status"));
                            // "Full" counts as charging, so a topped-up battery on mains still
                            // shows the charging flag.
                            charging = batteryStatus == "Charging" || batteryStatus == "Full";
                        }
                    }
                    // When no Mains supply is listed at all, the machine is taken to be on mains.
                    onMains = !mainsSeen || mainsOnline;
                }
            }
            catch (Exception)
            {
            }

            status.ACLineStatus = onMains ? AC_LINE_ONLINE : AC_LINE_OFFLINE;
            if (percent < 0)
            {
                status.BatteryLifePercent = 100;
                status.BatteryFlag = BATTERY_FLAG_HIGH | BATTERY_FLAG_CHARGING;
            }
            else
            {
                // A capacity above 100 is clamped so that it fits the percent byte.
                status.BatteryLifePercent = (byte)Math.Min(percent, 100);
                // Above 20 percent is HIGH, 6 to 20 is LOW, and 5 or less is CRITICAL. For
                // example, 15 percent while discharging gives 0x02, and 3 percent while charging
                // gives CRITICAL | CHARGING = 0x0C.
                status.BatteryFlag = (byte)((percent > 20 ? BATTERY_FLAG_HIGH : percent > 5 ? BATTERY_FLAG_LOW : BATTERY_FLAG_CRITICAL)
                                            | (charging ? BATTERY_FLAG_CHARGING : 0));
            }
            // Remaining times are reported as -1 (unknown). The backup battery is reported absent,
            // with a percent of 255.
            status.BatteryLifeTime = -1;
            status.BatteryFullLifeTime = -1;
            status.BackupBatteryFlag = BATTERY_FLAG_NO_BATTERY;
            status.BackupBatteryLifePercent = 255;
            status.BackupBatteryLifeTime = -1;
            status.BackupBatteryFullLifeTime = -1;
            // length only limits the number returned; the fields above are written whatever length
            // is.
            return Math.Min(length, Marshal.SizeOf(typeof(SYSTEM_POWER_STATUS_EX2)));
        }

        /// <summary>
        /// It returns null when the file is absent. Null matches no type name and fails
        /// int.TryParse.
        /// </summary>
        private static string ReadLine(string file)
        {
            return File.Exists(file) ? File.ReadAllText(file).Trim() : null;
        }

        /// <summary>
        /// Changes the power state of the device: off and reset end the program (with the exit code of a switched off
        /// or restarted device); suspend and idle leave this machine running, as the device does once it wakes up.
        /// Returns 0 (ERROR_SUCCESS).
        /// </summary>
        public static int SetSystemPowerState(string systemState, int stateFlags, int options)
        {
            // OFF and CRITICAL are checked first, so flags that carry both OFF and RESET power
            // off. Both Host calls end the process, so 0 is returned only for other states.
            if ((stateFlags & (POWER_STATE_OFF | POWER_STATE_CRITICAL)) != 0)
            {
                Host.PowerOff();
            }
            else if ((stateFlags & (POWER_STATE_RESET | POWER_STATE_BOOT)) != 0)
            {
                Host.Reboot();
            }
            return 0;
        }
    }
}
