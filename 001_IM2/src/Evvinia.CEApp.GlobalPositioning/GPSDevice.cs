/*
 * Wraps a native GPS driver handle in a SafeHandle so the runtime closes it, and exposes reads of
 * the current position and of the time the driver last received data. Open creates the handle, and
 * Receiver calls GetPosition and GetDeviceReadTimeUTC on its worker thread. Close, through
 * ReleaseHandle, ends the session.
 */
namespace Evvinia.GlobalPositioning
{
    using System;
    using System.Runtime.InteropServices;
    using Evvinia.NativeMethods;

    internal class GpsDevice : SafeHandle
    {
        internal GpsDevice(IntPtr handle) : base(IntPtr.Zero, true)
        {
            SetHandle(handle);
        }

        public static GpsDevice Open(IntPtr newLocationDataEventHandle)
        {
            GpsDevice retVal = new GpsDevice(GPS.OpenDevice(newLocationDataEventHandle, IntPtr.Zero, null, 0));
            // ThrowExceptionForHR throws only for failure HRESULTs (negative values); for any
            // other last-error value the method falls through and returns null, which StartPolling
            // checks for.
            if (!retVal.IsInvalid) { return retVal; }

            int hr = Marshal.GetLastWin32Error();
            Marshal.ThrowExceptionForHR(hr);
            return null;
        }

        public override bool IsInvalid
        {
            get { return handle == IntPtr.Zero; }
        }

        protected override bool ReleaseHandle()
        {
            // CloseDevice returns 0 on success; the handle is zeroed either way so IsInvalid
            // reports it as closed.
            bool retVal = 0 == GPS.CloseDevice(handle);
            handle = IntPtr.Zero;
            return retVal;
        }

        public DateTime GetDeviceReadTimeUTC()
        {
            // Version and byte size are set on the structure before it is passed by reference; a
            // nonzero result yields DateTime.MinValue, which Receiver treats as stale data.
            GPS.GpsDevice device = new GPS.GpsDevice() { dwVersion = 1 };
            device.dwSize = (uint)Marshal.SizeOf(typeof(GPS.GpsDevice));

            int result = GPS.GPSGetDeviceState(ref device);

            if (result == 0)
            {
                Time.SYSTEMTIME localTime = new Time.SYSTEMTIME();
                Time.FileTimeToSystemTime(ref device.ftLastDataReceived, ref localTime);
                return localTime.ToDateTime(DateTimeKind.Utc);
            }
            return DateTime.MinValue;
        }

        public int GetPosition(ref GPS.POSITION pos, int maximumAge)
        {
            pos.dwVersion = 1;
            pos.dwSize = Marshal.SizeOf(typeof(GPS.POSITION));

            return GPS.GetPosition(this.handle, ref pos, maximumAge, 0);
        }

        IntPtr LocalAlloc(int byteCount)
        {
            IntPtr ret = Win32.LocalAlloc(Win32.LMEM_ZEROINIT, byteCount);
            if (IntPtr.Zero == ret)
                throw new OutOfMemoryException();
            return ret;
        }

        void LocalFree(IntPtr hMem)
        {
            IntPtr ret = Win32.LocalFree(hMem);
            // LocalFree returns null on success, so any other value is reported as an
            // ArgumentException.
            if (IntPtr.Zero != ret)
                throw new ArgumentException();
        }
    }

    class Win32
    {
        public const int LMEM_ZEROINIT = 0x0040;
        [DllImport("coredll.dll", EntryPoint = "#33", SetLastError = true)] //LocalAlloc
        public static extern IntPtr LocalAlloc(int flags, int byteCount);

        [DllImport("coredll.dll", EntryPoint = "#36", SetLastError = true)] //LocalFree
        public static extern IntPtr LocalFree(IntPtr hMem);
    }
}
