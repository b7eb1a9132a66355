// Stand-in for Microsoft.WindowsMobile (the namespace) and Microsoft.WindowsMobile.Status: the system state
// (battery, cradle, connections, phone radio, calls) as this machine has it: mains powered, no cradle, no phone radio;
// the calls are those Microsoft.WindowsMobile.Telephony.Phone places.
using System;
using System.Collections.Generic;
using System.IO;

namespace Microsoft.WindowsMobile
{
    internal static class PlatformInfo
    {
        /// <summary>The value in a file of /sys, or null.</summary>
        public static string Read(string file)
        {
            try
            {
                return File.Exists(file) ? File.ReadAllText(file).Trim() : null;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}

namespace Microsoft.WindowsMobile.Status
{
    [Flags]
    public enum BatteryState
    {
        Normal = 0,
        NotPresent = 1,
        Charging = 2,
        Low = 4,
        Critical = 8
    }

    public enum SystemProperty
    {
    }

    public class ChangeEventArgs : EventArgs
    {
        public ChangeEventArgs(object newValue)
        {
            NewValue = newValue;
        }

        public object NewValue { get; private set; }
    }

    public delegate void ChangeEventHandler(object sender, ChangeEventArgs args);

    public class SystemState : IDisposable
    {
        private static readonly List<SystemState> watching = new List<SystemState>();
        private static int activeCalls;

        public SystemState(SystemProperty property)
        {
            Property = property;
            watching.Add(this);
        }

        /// <summary>
        /// Raised when the value of the property changes, until disposed. The properties watched here are the phone
        /// dialler's call states, which change as a call is placed and ends.
        /// </summary>
        public event ChangeEventHandler Changed;

        public SystemProperty Property { get; private set; }

        /// <summary>
        /// The main battery of this machine (/sys/class/power_supply); a machine on mains power without a battery
        /// counts as charging, as a device in its cradle.
        /// </summary>
        public static BatteryState PowerBatteryState
        {
            get
            {
                const string supplies = "/sys/class/power_supply";
                if (Directory.Exists(supplies))
                {
                    foreach (string supply in Directory.GetDirectories(supplies))
                    {
                        if (PlatformInfo.Read(Path.Combine(supply, "type")) != "Battery") continue;

                        string status = PlatformInfo.Read(Path.Combine(supply, "status"));
                        int capacity;
                        int.TryParse(PlatformInfo.Read(Path.Combine(supply, "capacity")), out capacity);
                        BatteryState state = status == "Charging" || status == "Full" ? BatteryState.Charging : BatteryState.Normal;
                        if (capacity <= 5) state |= BatteryState.Critical;
                        else if (capacity <= 20) state |= BatteryState.Low;
                        return state;
                    }
                }
                return BatteryState.Charging;
            }
        }

        public static bool CradlePresent
        {
            get { return false; }
        }

        /// <summary>
        /// Connections opened by the device's connection manager (GPRS, Wi-Fi, ActiveSync). This machine's own network
        /// is always there and is none of them.
        /// </summary>
        public static int ConnectionsCount
        {
            get { return 0; }
        }

        public static bool PhoneRadioPresent
        {
            get { return false; }
        }

        public static bool PhoneRadioOff
        {
            get { return true; }
        }

        /// <summary>The calls in progress; each change is told to those watching.</summary>
        public static int PhoneActiveCallCount
        {
            get { return activeCalls; }
            internal set
            {
                activeCalls = value;
                foreach (SystemState state in watching.ToArray())
                    if (state.Changed != null) state.Changed(state, new ChangeEventArgs(value));
            }
        }

        public void Dispose()
        {
            watching.Remove(this);
            Changed = null;
        }
    }
}
