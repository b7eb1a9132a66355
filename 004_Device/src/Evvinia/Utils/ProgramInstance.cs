/*
 * Detects another running copy by creating a named event and checking whether that name already
 * existed.
 */
using System;
using System.Runtime.InteropServices;
using Evvinia.NativeMethods;

namespace Evvinia.Utils
{

    public class ProgramInstance
    {
        public static bool IsOtherInstanceRunning(string uniqueName)
        {
            IntPtr i = Events.CreateEvent(IntPtr.Zero, true, false, uniqueName);
            // The error code has to be read straight after CreateEvent, before any other call
            // overwrites it.
            int last = Marshal.GetLastWin32Error();
            if (i == IntPtr.Zero)
            {
                Marshal.ThrowExceptionForHR(last);
            }
            return last == 183;//183 = ERROR_ALREADY_EXISTS
        }
    }

}
