/*
 * Watches the platform's power-manager user-activity events on a background thread and counts idle
 * seconds, firing registered timeout callbacks at most once per idle period. Start raises the
 * battery power-off registry value above the longest timeout, opens both named events and launches
 * the monitor thread. The thread blocks until the inactive event is signalled, then waits on the
 * active event in one-second slices. Each slice that times out, while there is no phone call, no
 * SatNav and Enabled is set, adds one to the counter and runs callbacks whose timeout has been
 * passed. When activity returns, the counter and every callback's Enabled flag are reset.
 */
using System;
using System.Collections.Generic;
using System.Threading;

using Evvinia.NativeMethods;
using Microsoft.Win32;

namespace Evvinia.CEApp
{
    /// <summary>
    /// One-shot callback that is armed at construction: InternalInvoke runs Invoke only while
    /// Enabled and disarms first, so it fires once until Reset re-arms it.
    /// </summary>
    public abstract class InactivityFunction
    {
        public InactivityFunction(int timeout)
        {
            InactivityTimeout = timeout;
            Enabled = true;
        }
        public int InactivityTimeout { get; private set; }
        public bool Enabled { get; private set; }

        /// <summary>
        /// Clearing Enabled before Invoke means later polls in the same idle period skip this
        /// function even though the counter keeps growing past its timeout.
        /// </summary>
        public void InternalInvoke()
        {
            if (Enabled)
            {
                Enabled = false;
                Invoke();
            }
        }
        public void Reset()
        {
            Enabled = true;
        }
        public abstract void Invoke();
    }

    /// <summary>
    /// This class implements the waiting of the Kernel for the 
    /// inactivity events. When it returns, it will try to save 
    /// the DataSet, reset and unlock the database.
    /// </summary>
    public class Inactivity : IInactivity
    {
        private const Int32 EVENT_ALL_ACCESS = 0x1F0003;
        private const string ActiveName = "PowerManager/UserActivity_Active";
        private const string InactiveName = "PowerManager/UserActivity_Inactive";

        private IntPtr activeEvent;
        private IntPtr inactiveEvent;

        private readonly List<InactivityFunction> inactivityFunctions = new List<InactivityFunction>();
        
        /// <summary>
        /// Largest timeout seen from the constructor, AddTimeout and RegisterFunction; only Start
        /// reads it, so timeouts added after Start do not change the registry value.
        /// </summary>
        private int maxInactivityTimeout;
        /// <summary>
        /// Count of timed-out one-second waits in the current idle period; written by the monitor
        /// thread and by ResetInactivityTimer.
        /// </summary>
        private int currentInactivityTime = 0;

        private RegistryKey phoneDataKey;

        public bool InSatNav { get; set; }
        public bool InPhoneCall { get; set; }
        public bool Enabled { get; set; }

        public Inactivity(int baseInactivityTimeout)
        {
            maxInactivityTimeout = baseInactivityTimeout;
        }

        public void AddTimeout(int inactivityTimeout)
        {
            // Only ever raises the maximum, e.g. a maximum of 300 with AddTimeout(120) stays 300.
            maxInactivityTimeout = Math.Max(inactivityTimeout, maxInactivityTimeout);
        }

        public void RegisterFunction(InactivityFunction function)
        {
            // A null function is ignored without error.
            if(function != null)
            {
                maxInactivityTimeout = Math.Max(function.InactivityTimeout, maxInactivityTimeout);
                inactivityFunctions.Add(function);
            }
        }

        public void Start()
        {
            using (RegistryKey powerKey =
                Registry.LocalMachine.OpenSubKey(@"System\CurrentControlSet\Control\Power\", true))
            {
                if (powerKey != null)
                {
                    object batteryPowerOff = powerKey.GetValue("BattPowerOff");
                    // For example, a maximum of 600 with BattPowerOff at 600 rewrites it to 900,
                    // while 1200 is left alone; the cast expects a DWORD registry value.
                    if (batteryPowerOff == null || (int) batteryPowerOff <= maxInactivityTimeout)
                    {
                        // Make sure the battery power time out is greater
                        powerKey.SetValue("BattPowerOff", (maxInactivityTimeout + 300));
                    }
                    powerKey.Close();
                }
            }

            // Monitoring starts disabled, so no idle seconds are counted until a caller sets
            // Enabled to true.
            Enabled = false;
            InSatNav = false;
            // Get the events
            activeEvent = Events.OpenEvent(
                EVENT_ALL_ACCESS, //__in  DWORD dwDesiredAccess,
                false, //__in  BOOL bInheritHandle,
                ActiveName); //__in  LPCTSTR lpName

            inactiveEvent = Events.OpenEvent(
                EVENT_ALL_ACCESS, //__in  DWORD dwDesiredAccess,
                false, //__in  BOOL bInheritHandle,
                InactiveName); //__in  LPCTSTR lpName

            // Create the thread

            Thread inactivityMonitorThread = new Thread(InactivityMonitorThreadProc);
            inactivityMonitorThread.IsBackground = true; // terminates when the application terminates.
            inactivityMonitorThread.Name = "InactivityMonitor";
            inactivityMonitorThread.Start();
            currentInactivityTime = 0;
        }

        /// <summary>
        /// True only for a positive timeout, with monitoring enabled, no phone call and the counter
        /// at or past timeout; e.g. timeout 60 gives true at counter 60 and false at 59.
        /// </summary>
        public bool ExternalInactivityCheck(int timeout)
        {
            return (timeout > 0
                    && Enabled
                    && !InPhoneCall
                    && !(currentInactivityTime < timeout));
        }

        public void ResetInactivityTimer()
        {
            // Re-arming each function lets it fire again in the next idle period.
            currentInactivityTime = 0;
            foreach(InactivityFunction f in inactivityFunctions)
                f.Reset();
        }

        private int PhoneActiveCallCount
        {
            // Returns -1 when the value is absent, which the caller's "> 0" test treats as no
            // call.
            get
            {
                object val = phoneDataKey.GetValue("Active Call Count");
                if (val != null)
                    return (int) val;
                return -1;
            }
        }

        private void InactivityMonitorThreadProc()
        {
            // Opened on the monitor thread; if the key is missing it stays null and InPhoneCall is
            // always set false.
            phoneDataKey = Registry.LocalMachine.OpenSubKey(@"System\State\Phone");

            for (;;)
            {
                // Blocks with no time limit until the inactive event is signalled; the result is
                // overwritten before use.
                Int32 waitResult = Events.WaitForSingleObject(inactiveEvent, -1);
                for (;;)
                {
                    // A result of 0 means the active event was signalled; any other result,
                    // including the one-second timeout, is handled as continued inactivity.
                    waitResult = Events.WaitForSingleObject(activeEvent, 1000);
                    // Either signalled (user activity) or timeout occured
                    if (waitResult == 0x0) // got an activity, start the inactivity()
                        break; // for(;;)
                    // Refreshed on every poll so ExternalInactivityCheck sees the current call
                    // state.
                    InPhoneCall = (phoneDataKey != null && PhoneActiveCallCount > 0);
                    if (!InPhoneCall && !InSatNav && Enabled)
                    {
                        currentInactivityTime++;
                    }
                    // Callbacks are checked on every poll even when counting is paused; with the
                    // counter unchanged no new function qualifies.
                    InvokeInactiveFunctions();
                }
                ResetInactivityTimer();
            }
        }

        private void InvokeInactiveFunctions()
        {
            foreach (var f in inactivityFunctions)
            {
                // Strict comparison: a function with timeout 30 fires on the poll where the
                // counter reaches 31.
                if (f.InactivityTimeout < currentInactivityTime && f.Enabled)
                {
                    f.InternalInvoke();
                }
            }
        }
    }    
}
