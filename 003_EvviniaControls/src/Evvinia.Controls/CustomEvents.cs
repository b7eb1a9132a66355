/*
 * Pumps pending Win32 paint messages so the screen can update during long work on the UI thread.
 * Each paint message is removed with PeekMessage, translated and dispatched until the queue
 * reports none left. Other message kinds stay queued.
 */
using System;

namespace Evvinia.Controls
{
    public static class CustomEvents
    {
        public static void MyDoEvents()
        {
			Evvinia.NativeMethods.Windows.MSG msg = new Evvinia.NativeMethods.Windows.MSG();

            // PM_REMOVE takes each message off the queue, and PM_QS_PAINT limits the peek to paint
            // messages, so input stays pending.
            const uint s_queueStatusMask =
                (uint)PeekMessageParams.PM_REMOVE |
                (uint)PeekMessageParams.PM_QS_PAINT;

            bool lastLoop = true;
            // The loop ends on the first PeekMessage that finds no paint message.
            while (lastLoop)
            {
                if (Evvinia.NativeMethods.Windows.PeekMessage(ref msg, IntPtr.Zero, 0, 0, (uint)s_queueStatusMask))
				{
                    Evvinia.NativeMethods.Windows.TranslateMessage(ref msg);
                    Evvinia.NativeMethods.Windows.DispatchMessage(ref msg);
                }
                else
                {
                    lastLoop = false;
                }
            }
        }

        /// <summary>
        /// The PM_QS_* values are the matching QS_* flags shifted left 16 bits, e.g. PM_QS_PAINT =
        /// 0x20 &lt;&lt; 16 = 0x200000.
        /// </summary>
        [Flags]
		public enum PeekMessageParams : uint
		{
            PM_NOREMOVE = 0x0000,
            PM_REMOVE = 0x0001,
            PM_NOYIELD = 0x0002,
            PM_QS_INPUT = 0x070000,
            PM_QS_POSTMESSAGE = ((0x0008 | 0x0080 | 0x0100) << 16),
            PM_QS_PAINT = (0x0020 << 16),
            PM_QS_SENDMESSAGE = (0x0040 << 16),
		};

        [Flags]
        public enum QueueStatusFlags : uint
        {
            QS_KEY = 0x0001,
            QS_MOUSEMOVE = 0x0002,
            QS_MOUSEBUTTON = 0x0004,
            QS_MOUSE = (QS_MOUSEMOVE | QS_MOUSEBUTTON),
            QS_INPUT = (QS_MOUSE | QS_KEY),
            QS_POSTMESSAGE = 0x0008,
            QS_TIMER = 0x0010,
            QS_PAINT = 0x0020,
            QS_SENDMESSAGE = 0x0040,
            QS_HOTKEY = 0x0080,
            QS_REFRESH = (QS_KEY | QS_MOUSEBUTTON | QS_PAINT | QS_HOTKEY),
            QS_ALLEVENTS = (QS_INPUT | QS_POSTMESSAGE | QS_TIMER | QS_PAINT | QS_HOTKEY),
            QS_ALLINPUT = (QS_INPUT | QS_POSTMESSAGE | QS_TIMER | QS_PAINT | QS_HOTKEY | QS_SENDMESSAGE),
            QS_ALLPOSTMESSAGE = 0x0100,
            QS_RAWINPUT = 0x0400,
        }
    }
}
