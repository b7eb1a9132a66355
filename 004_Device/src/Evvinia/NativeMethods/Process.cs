using System;

namespace Evvinia.NativeMethods
{
    public static class Process
    {
        private const int EWX_LOGOFF = 0x00;
        private const int EWX_POWEROFF = 0x08;
        private const int EWX_REBOOT = 0x02;
        private const int EWX_SHUTDOWN = 0x01;
        private const uint IOCTL_HAL_REBOOT = 0x0101003C;

        /// <summary>
        /// Restarts (EWX_REBOOT) or switches off (EWX_SHUTDOWN, EWX_POWEROFF) the device: here the process ends with
        /// the matching exit code.
        /// </summary>
        public static bool ExitWindowsEx(int flags, int reserved)
        {
            if ((flags & EWX_REBOOT) != 0)
            {
                Host.Reboot();
            }
            else if ((flags & (EWX_SHUTDOWN | EWX_POWEROFF)) != 0)
            {
                Host.PowerOff();
            }
            return false;
        }

        public static bool KernelIoControl(uint ioControlCode, IntPtr inBuffer, int inBufferSize, IntPtr outBuffer, int outBufferSize, IntPtr bytesReturned)
        {
            if (ioControlCode == IOCTL_HAL_REBOOT)
            {
                Host.Reboot();
            }
            return false;
        }

        public static bool CloseHandle(IntPtr handle)
        {
            return Events.Close(handle);
        }

        /// <summary>
        /// Loads a native library of the device ahead of its use; the device's libraries are not on this machine.
        /// </summary>
        public static IntPtr LoadLibrary(string fileName)
        {
            return IntPtr.Zero;
        }

        public static bool FreeLibrary(IntPtr module)
        {
            return module != IntPtr.Zero;
        }

        /// <summary>
        /// OEM firmware version of Motorola devices; this machine has no such firmware.
        /// </summary>
        public static void CAD_GetOemVersionNumber(out int major, out int minor)
        {
            major = 0;
            minor = 0;
        }

        public static void CAD_GetOemBuildNumber(out int build)
        {
            build = 0;
        }
    }
}
