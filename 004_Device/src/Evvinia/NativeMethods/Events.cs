/*
 * Keeps named and unnamed events behind handles that are only keys. Each handle counts up in steps
 * of four and maps through byHandle to one NamedEvent holding a process-local EventWaitHandle,
 * while byName maps each live name to the same entry. CreateEvent and OpenEvent hand out handles;
 * SetEvent, ResetEvent and WaitForSingleObject look up the wait handle; Close drops a reference.
 * Both tables share the lock on byName. Opening a power manager user activity name starts
 * UserActivity first, which creates those two events so the lookup finds them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Evvinia.NativeMethods
{
    /// <summary>
    /// Named kernel events. A name created here is also claimed for the device, that is the installation of the
    /// program (a locked file in a folder of the temporary folder named after the program's folder), so that a second
    /// process of the same installation creating it learns that it exists already (ERROR_ALREADY_EXISTS).
    /// The power manager's user activity events are set from the program's own input.
    /// </summary>
    public static class Events
    {
        /// <summary>
        /// Results of WaitForSingleObject; WAIT_FAILED is its answer for a handle it does not know.
        /// </summary>
        public const int WAIT_OBJECT_0 = 0;
        public const int WAIT_TIMEOUT = 0x102;
        public const int WAIT_FAILED = -1;
        private const int ERROR_ALREADY_EXISTS = 183;

        private const string UserActivityActive = "PowerManager/UserActivity_Active";
        private const string UserActivityInactive = "PowerManager/UserActivity_Inactive";

        private class NamedEvent
        {
            public string Name;
            public EventWaitHandle Handle;
            public FileStream Claim;
            /// <summary>
            /// Handles open on this entry; Close frees the entry when the count reaches zero.
            /// </summary>
            public int References;
        }

        private static readonly Dictionary<string, NamedEvent> byName = new Dictionary<string, NamedEvent>();
        private static readonly Dictionary<IntPtr, NamedEvent> byHandle = new Dictionary<IntPtr, NamedEvent>();
        /// <summary>
        /// The first handle is 0x1001 * 4 and each later one is four higher.
        /// </summary>
        private static int lastHandle = 0x1000;

        [DllImport("coredll.dll", EntryPoint = "SetLastError", SetLastError = true)]
        private static extern void SetLastErrorNative(int errorCode);

        /// <summary>
        /// Swallows any exception from the native call, so CreateEvent still returns its handle;
        /// callers read the outcome through the last error.
        /// </summary>
        private static void SetLastError(int errorCode)
        {
            try
            {
                SetLastErrorNative(errorCode);
            }
            catch (Exception)
            {
            }
        }

        private static IntPtr NewHandle(NamedEvent namedEvent)
        {
            IntPtr handle = new IntPtr(Interlocked.Increment(ref lastHandle) * 4);
            // Each handle adds a reference, so a name opened twice needs two Close calls before it
            // is freed.
            namedEvent.References++;
            byHandle[handle] = namedEvent;
            return handle;
        }

        private static FileStream ClaimName(string name, out bool claimedElsewhere)
        {
            claimedElsewhere = false;
            try
            {
                // The folder name comes from the program folder, with separators and the volume
                // separator turned into '_'; e.g. "/opt/app/" gives "_opt_app", so each
                // installation gets its own folder.
                string device = AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar).Replace(Path.DirectorySeparatorChar, '_').Replace(Path.VolumeSeparatorChar, '_');
                string folder = Path.Combine(Path.Combine(Path.GetTempPath(), "im2-events"), device);
                Directory.CreateDirectory(folder);
                // Event names may hold characters a file name can't, e.g.
                // "PowerManager/UserActivity_Active" becomes "PowerManager_UserActivity_Active".
                foreach (char c in Path.GetInvalidFileNameChars())
                {
                    name = name.Replace(c, '_');
                }
                FileStream claim = new FileStream(Path.Combine(folder, name), FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
                try
                {
                    // The lock on the first byte lasts as long as the stream stays open. A lock
                    // held by another process throws IOException, which marks the name as claimed
                    // elsewhere.
                    claim.Lock(0, 1);
                    return claim;
                }
                catch (IOException)
                {
                    claim.Dispose();
                    claimedElsewhere = true;
                }
            }
            catch (Exception)
            {
            }
            // Any other failure, such as a temporary folder that can't be written, gives no claim
            // and no report of another owner.
            return null;
        }

        public static IntPtr CreateEvent(IntPtr eventAttributes, bool manualReset, bool initialState, string name)
        {
            lock (byName)
            {
                NamedEvent namedEvent;
                // A name already open in this process gives another handle to the same event; the
                // reset mode and initial state passed now are ignored.
                if (name != null && byName.TryGetValue(name, out namedEvent))
                {
                    IntPtr existing = NewHandle(namedEvent);
                    SetLastError(ERROR_ALREADY_EXISTS);
                    return existing;
                }

                bool claimedElsewhere = false;
                // The wait handle is unnamed and so local to this process. Another process shows
                // only through the claim file, which sets ERROR_ALREADY_EXISTS without sharing the
                // event.
                namedEvent = new NamedEvent
                {
                    Name = name,
                    Handle = new EventWaitHandle(initialState, manualReset ? EventResetMode.ManualReset : EventResetMode.AutoReset),
                    Claim = name == null ? null : ClaimName(name, out claimedElsewhere)
                };
                // Unnamed events are kept only by handle, so no later CreateEvent or OpenEvent can
                // reach them.
                if (name != null)
                {
                    byName[name] = namedEvent;
                }

                IntPtr handle = NewHandle(namedEvent);
                // The last error is set on every path, and cleared to 0 for a fresh name, so
                // callers can test it right after the call.
                SetLastError(claimedElsewhere ? ERROR_ALREADY_EXISTS : 0);
                return handle;
            }
        }

        /// <summary>
        /// Opens an event that exists already; Zero when there is none of that name.
        /// </summary>
        public static IntPtr OpenEvent(int desiredAccess, bool inheritHandle, string name)
        {
            // Start runs before the lookup and creates both power manager events, so the open
            // below finds them even on the first call.
            if (name == UserActivityActive || name == UserActivityInactive)
            {
                UserActivity.Start();
            }

            lock (byName)
            {
                NamedEvent namedEvent;
                // Unlike CreateEvent this never makes an event: an unknown or null name gives
                // Zero.
                return name != null && byName.TryGetValue(name, out namedEvent) ? NewHandle(namedEvent) : IntPtr.Zero;
            }
        }

        private static EventWaitHandle Find(IntPtr handle)
        {
            lock (byName)
            {
                NamedEvent namedEvent;
                return byHandle.TryGetValue(handle, out namedEvent) ? namedEvent.Handle : null;
            }
        }

        public static bool SetEvent(IntPtr handle)
        {
            EventWaitHandle waitHandle = Find(handle);
            return waitHandle != null && waitHandle.Set();
        }

        public static bool ResetEvent(IntPtr handle)
        {
            EventWaitHandle waitHandle = Find(handle);
            return waitHandle != null && waitHandle.Reset();
        }

        public static int WaitForSingleObject(IntPtr handle, int milliseconds)
        {
            EventWaitHandle waitHandle = Find(handle);
            if (waitHandle == null)
            {
                return WAIT_FAILED;
            }
            // A negative time, such as INFINITE (-1 as an int), waits without limit. The wait runs
            // outside the lock, so other threads can set the event meanwhile.
            return waitHandle.WaitOne(milliseconds < 0 ? Timeout.Infinite : milliseconds, false) ? WAIT_OBJECT_0 : WAIT_TIMEOUT;
        }

        internal static bool Close(IntPtr handle)
        {
            lock (byName)
            {
                NamedEvent namedEvent;
                // An unknown or already closed handle returns false and changes nothing.
                if (!byHandle.TryGetValue(handle, out namedEvent))
                {
                    return false;
                }

                byHandle.Remove(handle);
                // An entry is freed only at its last reference and only for a name outside
                // PowerManager/; UserActivity keeps using the two power manager wait handles for
                // as long as the process runs.
                if (--namedEvent.References == 0 && namedEvent.Name != null && namedEvent.Name.StartsWith("PowerManager/") == false)
                {
                    byName.Remove(namedEvent.Name);
                    if (namedEvent.Claim != null)
                    {
                        // Disposing the claim releases the file lock, so another process creating
                        // the name afterwards no longer sees it as existing.
                        namedEvent.Claim.Dispose();
                    }
                    namedEvent.Handle.Close();
                }
                return true;
            }
        }

        /// <summary>
        /// The power manager's view of the user: active while keys are pressed or the screen is tapped, inactive
        /// once nothing has happened for the user idle time (HKLM\System\CurrentControlSet\Control\Power\Timeouts,
        /// ACUserIdle, in seconds).
        /// </summary>
        private class UserActivity : IMessageFilter
        {
            /// <summary>
            /// Start sets this once and nothing clears it, so the filter and timer stay for the
            /// rest of the process.
            /// </summary>
            private static UserActivity instance;
            private readonly EventWaitHandle active;
            private readonly EventWaitHandle inactive;
            private readonly int idleMilliseconds;
            /// <summary>
            /// Tick count of the last key or pointer message; PreFilterMessage writes it from the
            /// message loop and CheckIdle reads it on the timer thread.
            /// </summary>
            private int lastInput;
            /// <summary>
            /// Held in a field so the timer stays referenced and is not collected.
            /// </summary>
            private System.Threading.Timer idleTimer;

            private UserActivity(EventWaitHandle active, EventWaitHandle inactive)
            {
                this.active = active;
                this.inactive = inactive;
                // Ten seconds unless the registry holds a positive int, e.g. ACUserIdle 60 gives
                // 60000 ms; a failed read keeps the default.
                int idleSeconds = 10;
                try
                {
                    object value = Registry.GetValue(@"HKEY_LOCAL_MACHINE\System\CurrentControlSet\Control\Power\Timeouts", "ACUserIdle", null);
                    if (value is int && (int)value > 0) idleSeconds = (int)value;
                }
                catch (Exception)
                {
                }
                idleMilliseconds = idleSeconds * 1000;
                lastInput = System.Environment.TickCount;
            }

            public static void Start()
            {
                lock (byName)
                {
                    // Only the first call builds the instance; later calls return at once.
                    // CreateEvent takes the lock again on this thread, which a Monitor allows.
                    if (instance != null) return;
                    // Both events are manual reset; active starts set and inactive clear, so
                    // waiters see the user as active until the idle time passes.
                    IntPtr activeHandle = CreateEvent(IntPtr.Zero, true, true, UserActivityActive);
                    IntPtr inactiveHandle = CreateEvent(IntPtr.Zero, true, false, UserActivityInactive);
                    instance = new UserActivity(Find(activeHandle), Find(inactiveHandle));
                }
                // AddMessageFilter hooks only the message loop of the thread calling Start, so
                // input on other UI threads does not count.
                Application.AddMessageFilter(instance);
                // The check runs once a second, starting after one second, so inactive is
                // signalled up to a second after the idle time passes.
                instance.idleTimer = new System.Threading.Timer(instance.CheckIdle, null, 1000, 1000);
            }

            private void CheckIdle(object state)
            {
                // Unchecked subtraction keeps the elapsed time right across the wrap of TickCount:
                // lastInput int.MaxValue - 499 and now int.MinValue + 9500 give 10000, which with
                // the 10 s default marks the user inactive.
                if (unchecked(System.Environment.TickCount - lastInput) >= idleMilliseconds)
                {
                    active.Reset();
                    inactive.Set();
                }
            }

            public bool PreFilterMessage(ref Message m)
            {
                // WM_KEYDOWN .. WM_SYSKEYUP, WM_MOUSEMOVE .. WM_MOUSEWHEEL
                if ((m.Msg >= 0x0100 && m.Msg <= 0x0105) || (m.Msg >= 0x0200 && m.Msg <= 0x020A))
                {
                    lastInput = System.Environment.TickCount;
                    inactive.Reset();
                    active.Set();
                }
                // Returning false lets every message go on to its control; the filter only
                // watches.
                return false;
            }
        }
    }
}
