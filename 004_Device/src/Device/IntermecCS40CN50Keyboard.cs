/*
 * Moves the keypad between its normal and orange shift planes to match a requested alpha or
 * numeric mode. The constructor uses the layout id read by the base class to decide whether the
 * keypad is Qwerty, which fixes which plane counts as alpha. SetPreferredKeyboardMode opens the
 * keypad driver and reads the current plane with a device control call. When that plane differs
 * from the preferred one, it sends synthetic shift-key presses through further control calls. The
 * handle is opened and closed within each call, and nothing changes if it cannot be opened or the
 * first read fails.
 */
using System;
using Evvinia.DeviceFactory.Interfaces;
using Evvinia.NativeMethods;


namespace Evvinia.Device.Device
{
    public class IntermecCS40CN50Keyboard : IntermecKeyboard
    {
        /// <summary>
        /// Values follow declaration order, 0, 1 and 2, which is how the plane number returned by
        /// the driver is cast below.
        /// </summary>
        private enum ShiftPlanes
        {
            Normal,
            Orange,
            Green
        }

        private const string KEYPAD_DEVICE_NAME = "KBD1:";
        private const uint FILE_DEVICE_UNKNOWN = 0x22;
        private const uint FILE_ANY_ACCESS = 0;
        private const uint METHOD_BUFFERED = 0;
        /// <summary>
        /// Each code is built as type &lt;&lt; 16 | access &lt;&lt; 14 | function &lt;&lt; 2 |
        /// method. For example, 0x22 &lt;&lt; 16 plus 0x100 &lt;&lt; 2 gives 0x220400; the key-up
        /// code is 0x220404 and the plane query is 0x222008.
        /// </summary>
        private const uint IOCTL_SET_VK_KEYDOWN = ((FILE_DEVICE_UNKNOWN) << 16) | ((FILE_ANY_ACCESS) << 14) | ((0x100) << 2) | (METHOD_BUFFERED);
        private const uint IOCTL_SET_VK_KEYUP = ((FILE_DEVICE_UNKNOWN) << 16) | ((FILE_ANY_ACCESS) << 14) | ((0x101) << 2) | (METHOD_BUFFERED);
        private const uint IOCTL_KPD_GET_INPUT_PLANE = ((FILE_DEVICE_UNKNOWN) << 16) | ((FILE_ANY_ACCESS) << 14) | ((0x802) << 2) | (METHOD_BUFFERED);
        private const byte OrangeVKey = 0x99;
        private const byte GreenVKey = 0x9A;

        readonly bool isQwerty;

        public IntermecCS40CN50Keyboard()
        {
            // The base class field initializer has already read layoutId by the time this body
            // runs, so the comparison sees the active layout.
            isQwerty = (layoutId == @"CS40\0003" || layoutId == @"CN50\0001" || layoutId == @"CN50\0003");
        }

        public override String ToString()
        {
            return "IntermecCS40CN50Keyboard";
        }

        public override void SetPreferredKeyboardMode(PreferredKeyboardMode mode)
        {
            ShiftPlanes preferredShiftPlane;

            // On Qwertys, alpha is the normal plane.
            // On Numerics/Function keypads, alpha is the shifted plane.
            if (isQwerty)
            {
                preferredShiftPlane = mode == PreferredKeyboardMode.Alpha ? ShiftPlanes.Normal : ShiftPlanes.Orange;
            }
            else
            {
                preferredShiftPlane = mode == PreferredKeyboardMode.Alpha ? ShiftPlanes.Orange : ShiftPlanes.Normal;
            }

            IntPtr hKeypad = IO.CreateFile(KEYPAD_DEVICE_NAME, 0, 0, IntPtr.Zero, 0, 0, IntPtr.Zero);

            // CreateFile reports failure as -1, in which case nothing is sent.
            if (hKeypad != new IntPtr(-1))
            {
                uint currentinputPlane = 0xFFFFFFFF;
                int dwBytesReturned = 0;

                if (IO.DeviceIoControl(hKeypad, IOCTL_KPD_GET_INPUT_PLANE, IntPtr.Zero,
                                hKeypad != new IntPtr(-1) ? 0 : 0, ref currentinputPlane, sizeof(uint),
                                ref dwBytesReturned, IntPtr.Zero) != 0)
                {
                    ShiftPlanes currentPlane = (ShiftPlanes)currentinputPlane;

                    if (currentPlane != preferredShiftPlane)
                    {
                        if (preferredShiftPlane == ShiftPlanes.Normal)
                        {
                            // Pressing the key of the current shift plane leaves that plane. The
                            // plane is then re-read, and the loop stops once it is Normal, after a
                            // failed read, or after two attempts. For example, from Green the
                            // Green key is sent, and if the plane is still not Normal it is sent
                            // once more.
                            byte shiftKey = currentPlane == ShiftPlanes.Green ? GreenVKey : OrangeVKey;
                            int retValue = 0;
                            int tryCounter = 0;
                            do
                            {
                                IO.DeviceIoControl(hKeypad, IOCTL_SET_VK_KEYDOWN, ref shiftKey, 1, IntPtr.Zero, 0, ref dwBytesReturned, IntPtr.Zero);
                                IO.DeviceIoControl(hKeypad, IOCTL_SET_VK_KEYUP, ref shiftKey, 1, IntPtr.Zero, 0, ref dwBytesReturned, IntPtr.Zero);
                                retValue = IO.DeviceIoControl(hKeypad, IOCTL_KPD_GET_INPUT_PLANE, IntPtr.Zero, 0, ref currentinputPlane, sizeof(uint), ref dwBytesReturned, IntPtr.Zero);
                                if(retValue == 0 || ++tryCounter >= 2)
                                    break;
                            } while (currentinputPlane != (uint)preferredShiftPlane);
                        }
                        else    // Going from Normal to Orange
                        {
                            // Press and release the Orange shift key to get to the Orange plane
                            if (preferredShiftPlane == ShiftPlanes.Orange)
                            {

                                // Reached whenever the preferred plane is Orange, including from
                                // Green; the plane is not re-read after these presses.
                                byte shiftKey = OrangeVKey;

                                IO.DeviceIoControl(hKeypad, IOCTL_SET_VK_KEYDOWN, ref shiftKey, 1, IntPtr.Zero, 0, ref dwBytesReturned, IntPtr.Zero);
                                IO.DeviceIoControl(hKeypad, IOCTL_SET_VK_KEYUP, ref shiftKey, 1, IntPtr.Zero, 0, ref dwBytesReturned, IntPtr.Zero);

                                // Toggle out of the orange plane so we end up back in the correct plane
                                IO.DeviceIoControl(hKeypad, IOCTL_SET_VK_KEYDOWN, ref shiftKey, 1, IntPtr.Zero, 0, ref dwBytesReturned, IntPtr.Zero);
                                IO.DeviceIoControl(hKeypad, IOCTL_SET_VK_KEYUP, ref shiftKey, 1, IntPtr.Zero, 0, ref dwBytesReturned, IntPtr.Zero);
                            }
                        }
                    }
                }

                // Reached whenever the handle was valid, whether or not the plane read or the key
                // presses succeeded.
                Process.CloseHandle(hKeypad);
            }
        }
    }
}
